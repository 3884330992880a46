using System;
using System.IO;

namespace GarnoNia.Tests
{
    /// <summary>
    /// Points the program's local store (the LocalStorePath setting) at a fresh temporary folder
    /// and removes the folder on Dispose. The setting is process-wide, so test classes that use it
    /// join the collection named by Collection and never run at the same time.
    /// </summary>
    public sealed class TempStore : IDisposable
    {
        public const string Collection = "local store";
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "GarnoNiaStore" + Guid.NewGuid().ToString("N"));

        public TempStore()
        {
            Properties.Settings.Default["LocalStorePath"] = Folder;
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

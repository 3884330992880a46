using System.Windows;

namespace GarnoNia
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // The server's address comes from the application setting, so a run can point at another host.
            CommonFunction.BASE_URL = GarnoNia.Properties.Settings.Default.ServerBaseUrl;
            base.OnStartup(e);
        }
    }
}

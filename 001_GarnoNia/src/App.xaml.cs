using System.Windows;

namespace GarnoNia
{
    public partial class App : Application
    {
    }
}

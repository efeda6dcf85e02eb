using System.Windows;

namespace Dial.PlugIns.Standard.Offline
{
    /// <summary>
    /// Starts the catalogue: configuration, language, logging, the catalogue databases and the main window.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
        }
    }
}

using BRALABEX.Utils;
using System.Windows;

namespace BRALABEX
{
    public partial class App : Application
    {
        /// <summary>
        /// Reads the command line, then makes the main window, which shows itself through its
        /// visibility binding (it stays hidden in silent mode).
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            CommandLineParser.Parse(e.Args);
            MainWindow = new MainWindow();
        }
    }
}

using BRALABEX.ViewModel;
using HP.OCF.StateData;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace BRALABEX.Utils
{
    public static class WebBrowsers
    {
        /// <summary>
        /// The browsers: process name and cache folder under the local application data.
        /// </summary>
        private static readonly Dictionary<string, string> Browsers = new Dictionary<string, string>
        {
            { "chrome", @"Google\Chrome\User Data\Default\Cache" },
            { "msedge", @"Microsoft\Edge\User Data\Default\Cache" },
            { "firefox", @"Mozilla\Firefox\Profiles" },
            { "iexplore", @"Microsoft\Windows\INetCache" }
        };

        /// <summary>
        /// Deletes the cache folders' contents of the installed browsers.
        /// </summary>
        public static int ExecuteWebBrowsersCleanUp(MainWindowVM obj, int percentageParameter, StateDataHandler sdHandler)
        {
            string errorDetail = "";
            foreach (string cache in Browsers.Values)
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), cache);
                if (!Directory.Exists(folder))
                    continue;
                try
                {
                    TemporaryFiles.DeleteContents(folder, true);
                }
                catch (Exception ex)
                {
                    errorDetail += "Web browsers: " + ex.Message + " ";
                }
            }
            return StepResult.Finish(obj, percentageParameter, "WebBrowsers", errorDetail.Trim());
        }

        public static bool AnyWebBrowserRunning()
        {
            return Browsers.Keys.Any(name => Process.GetProcessesByName(name).Length > 0);
        }
    }
}

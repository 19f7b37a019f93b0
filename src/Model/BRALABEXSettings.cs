using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Resources;

namespace BRALABEX.Model
{
    /// <summary>
    /// The program's settings, system details and texts. Settings are kept as name=value lines in
    /// a file of the program's data folder, so every instance and the next start read them.
    /// </summary>
    public class BRALABEXSettings
    {
        private static readonly ResourceManager Texts = new ResourceManager("BRALABEX.Resources.Strings", typeof(BRALABEXSettings).Assembly);

        /// <summary>
        /// Computer model, operating system ('|'-joined: name, then version) and computer image,
        /// filled by getSysInformation.
        /// </summary>
        public string pName = "";
        public string operatingSystem = "";
        public string computerImage = "";

        /// <summary>
        /// The program's data folder: settings, log and XML run log.
        /// </summary>
        public static string DataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BRALABEX"); }
        }

        private static string SettingsFile
        {
            get { return Path.Combine(DataFolder, "settings.txt"); }
        }

        /// <summary>
        /// The stamp of the last run, "" when there was none.
        /// </summary>
        public string LastOptimized
        {
            get { return ReadSetting("LastOptimized"); }
            set { WriteSetting("LastOptimized", value); }
        }

        internal static string ReadSetting(string name)
        {
            if (!File.Exists(SettingsFile))
                return "";
            string line = File.ReadAllLines(SettingsFile).FirstOrDefault(l => l.StartsWith(name + "="));
            return line == null ? "" : line.Substring(name.Length + 1);
        }

        internal static void WriteSetting(string name, string value)
        {
            List<string> lines = File.Exists(SettingsFile)
                ? File.ReadAllLines(SettingsFile).Where(l => !l.StartsWith(name + "=")).ToList()
                : new List<string>();
            lines.Add(name + "=" + value);
            Directory.CreateDirectory(DataFolder);
            File.WriteAllLines(SettingsFile, lines);
        }

        public void getSysInformation()
        {
            computerImage = "pack://application:,,,/Resources/computer.png";
            try
            {
                using (RegistryKey bios = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\BIOS"))
                    pName = (bios?.GetValue("SystemProductName") as string) ?? "";
                using (RegistryKey windows = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                    operatingSystem = windows?.GetValue("ProductName") + "|" + Environment.OSVersion.Version;
            }
            catch (Exception)
            {
            }
        }

        public string getResourceTranslation(string key)
        {
            return Texts.GetString(key) ?? "";
        }

        /// <summary>
        /// Opens the feedback page (the FeedbackUrl setting in App.config) in the default browser.
        /// </summary>
        public void launchFeedback()
        {
            Process.Start(ConfigurationManager.AppSettings["FeedbackUrl"]);
        }
    }
}

// Stand-in for the support framework's HP.SupportFramework.Common.Utilities (not available here).
// The usage report and the debug log are written to local files in the temp folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace HP.SupportFramework.Common.Utilities
{
    public static class CommonUtils
    {
        public static DataReporting ReportingAgent { get; set; }

        /// <summary>
        /// The maker's folder name under Program Files and in the registry paths.
        /// </summary>
        public static string GetHPPath()
        {
            return "HP";
        }

        public static string UILanguage()
        {
            return CultureInfo.CurrentUICulture.Name;
        }

        public static string CurrentLocale
        {
            get { return CultureInfo.CurrentUICulture.Name; }
        }

        public static string AppPath
        {
            get { return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location); }
        }

        public static string AppName
        {
            get { return Assembly.GetEntryAssembly().GetName().Name; }
        }

        public static string AppVersion
        {
            get { return Assembly.GetEntryAssembly().GetName().Version.ToString(); }
        }
    }

    /// <summary>
    /// Collects usage entries and sends them, here to a local report file.
    /// </summary>
    public class DataReporting
    {
        public enum InternalReportAttribute { p0 }

        private readonly List<string> _entries = new List<string>();

        public void AddTracking(int value, InternalReportAttribute attribute, string detail)
        {
            _entries.Add(attribute + "=" + value + " " + detail);
        }

        public void SendReportData(string appName, string code)
        {
            File.AppendAllText(Path.Combine(Path.GetTempPath(), appName + "_Report.txt"),
                DateTime.Now.ToString("s") + " code=" + code + " " + string.Join("; ", _entries) + Environment.NewLine);
            _entries.Clear();
        }
    }

    public static class DebugLog
    {
        public enum IndentType { None }

        public static bool IsDebug { get; set; }

        public static void LogDebugMessage(string message, IndentType indent)
        {
            if (IsDebug)
                File.AppendAllText(Path.Combine(Path.GetTempPath(), "SupportFrameworkDebug.log"), message + Environment.NewLine);
        }
    }

    public static class HPSACommon
    {
        /// <summary>
        /// The registry prefix of the 32-bit view on a 64-bit system, "" elsewhere.
        /// </summary>
        public static string Set64BitPath()
        {
            return Environment.Is64BitOperatingSystem ? "Wow6432Node\\" : "";
        }
    }
}

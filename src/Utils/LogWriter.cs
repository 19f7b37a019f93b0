using BRALABEX.Model;
using System;
using System.IO;

namespace BRALABEX.Utils
{
    /// <summary>
    /// Writes the program's log in its data folder.
    /// </summary>
    public class LogWriter
    {
        public void AddEntry(string entry)
        {
            Directory.CreateDirectory(BRALABEXSettings.DataFolder);
            File.AppendAllText(Path.Combine(BRALABEXSettings.DataFolder, "BRALABEX.log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + entry + Environment.NewLine);
        }
    }
}

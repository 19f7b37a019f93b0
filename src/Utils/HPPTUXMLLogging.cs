using BRALABEX.Model;
using HP.OCF.StateData;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace BRALABEX.Utils
{
    /// <summary>
    /// The run's XML log in the data folder: one Step element for each step's outcome.
    /// </summary>
    public static class HPPTUXMLLogging
    {
        private static string LogFile
        {
            get { return Path.Combine(BRALABEXSettings.DataFolder, "PTULog.xml"); }
        }

        public static void DeleteXMLLog()
        {
            if (File.Exists(LogFile))
                File.Delete(LogFile);
        }

        public static void CreateXMLLog()
        {
            Directory.CreateDirectory(BRALABEXSettings.DataFolder);
            new XDocument(new XElement("Steps")).Save(LogFile);
        }

        /// <summary>
        /// Records a step's outcome; errorDetail says what went wrong when it failed.
        /// </summary>
        public static void WriteStepResult(string stepName, bool success, string errorDetail)
        {
            XDocument log = XDocument.Load(LogFile);
            log.Root.Add(new XElement("Step", new XAttribute("Name", stepName), new XAttribute("Success", success), new XAttribute("Error", errorDetail)));
            log.Save(LogFile);
        }

        /// <summary>
        /// Hands each recorded outcome of the run to the state-data handler as a custom message and
        /// returns the failed steps' error detail, one a line, or "" when all succeeded.
        /// </summary>
        public static string ReadXML(int run, StateDataHandler sdHandler)
        {
            List<string> errors = new List<string>();
            foreach (XElement step in XDocument.Load(LogFile).Root.Elements("Step"))
            {
                bool success = (bool)step.Attribute("Success");
                sdHandler.AddCustomMessage("run " + run + ": " + (string)step.Attribute("Name") + (success ? " succeeded" : " failed"));
                if (!success)
                    errors.Add((string)step.Attribute("Error"));
            }
            return string.Join(Environment.NewLine, errors);
        }
    }
}

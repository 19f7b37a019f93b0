// Stand-in for the state-data service client HP.OCF.StateData (not available here). When state
// data is enabled, each post is appended as one line to StateData.log in the temp folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace HP.OCF.StateData
{
    public enum StateData_StatusResult { SUCCESS, PARTIAL_SUCCESS, NOT_EXECUTED }

    public enum StateData_ActionType { Required, Optional }

    public class StateDataHandler
    {
        private readonly string _sessionId;
        private readonly bool _isStateDataEnabled;
        private readonly string _header;
        private readonly List<string> _actions = new List<string>();
        private readonly List<string> _messages = new List<string>();

        public StateDataHandler(string sessionId, bool isStateDataEnabled, bool isVerbose, string source, string region, string lang, string appVersion, string context)
        {
            _sessionId = sessionId;
            _isStateDataEnabled = isStateDataEnabled;
            _header = "session=" + sessionId + " source=" + source + " locale=" + lang + "-" + region + " version=" + appVersion
                      + " context=" + context + (isVerbose ? " verbose" : "");
        }

        public void AddAction(int id, string name, StateData_ActionType type, object extra)
        {
            _actions.Add(id + ":" + name + ":" + type);
        }

        /// <summary>
        /// Gathers a message of the run; PostCustomMessages posts them.
        /// </summary>
        public void AddCustomMessage(string message)
        {
            _messages.Add(message);
        }

        public void PostInitialStateData()
        {
            Post("actions " + string.Join("; ", _actions));
        }

        public void PostCustomMessages(int progress)
        {
            Post("progress=" + progress + " messages " + string.Join("; ", _messages));
        }

        public void PostOverallStatusResult(StateData_StatusResult result, string message, int progress)
        {
            Post("progress=" + progress + " result=" + result + " " + message);
        }

        /// <summary>
        /// Asks the user whether the run of this session may go ahead.
        /// </summary>
        public bool ShowAgreementDialog(string title)
        {
            return MessageBox.Show("Session " + _sessionId + " asks to run " + title + " on this computer. Do you agree?",
                title, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        private void Post(string data)
        {
            if (_isStateDataEnabled)
                File.AppendAllText(Path.Combine(Path.GetTempPath(), "StateData.log"),
                    DateTime.UtcNow.ToString("s") + "Z " + _header + " " + data + Environment.NewLine);
        }
    }
}

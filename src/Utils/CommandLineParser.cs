namespace BRALABEX.Utils
{
    /// <summary>
    /// The command-line options, read by Parse before the main window is made. Names are
    /// case-insensitive; a string option not given is "".
    /// </summary>
    public static class CommandLineParser
    {
        public static bool IsSilentMode { get; private set; }
        public static string OptionalTasks { get; private set; } = "";
        public static bool IsStateDataEnabled { get; private set; }
        public static bool IsVerboseMode { get; private set; }
        public static string SessionId { get; private set; } = "";
        public static string Source { get; private set; } = "";
        public static string Context { get; private set; } = "";

        /// <summary>
        /// Reads /silent, /optionaltasks:LIST, /statedata, /verbose, /sessionid:ID, /source:NAME
        /// and /context:TEXT.
        /// </summary>
        public static void Parse(string[] args)
        {
            IsSilentMode = IsStateDataEnabled = IsVerboseMode = false;
            OptionalTasks = SessionId = Source = Context = "";

            foreach (string arg in args)
            {
                string[] nameAndValue = arg.Split(new[] { ':' }, 2);
                string value = nameAndValue.Length > 1 ? nameAndValue[1] : "";
                switch (nameAndValue[0].ToLowerInvariant())
                {
                    case "/silent": IsSilentMode = true; break;
                    case "/optionaltasks": OptionalTasks = value; break;
                    case "/statedata": IsStateDataEnabled = true; break;
                    case "/verbose": IsVerboseMode = true; break;
                    case "/sessionid": SessionId = value; break;
                    case "/source": Source = value; break;
                    case "/context": Context = value; break;
                }
            }
        }
    }
}

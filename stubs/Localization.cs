// Stand-in for the support framework's HP.SupportFramework.Localization (not available here).
using System.Collections.Generic;

namespace HP.SupportFramework.Localization
{
    /// <summary>
    /// The framework's shared texts, looked up by key in a small table.
    /// </summary>
    public class Translations
    {
        public static Translations Instance { get; } = new Translations();

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>
        {
            { "GLB_ClickToCopy", "Click to copy" }
        };

        /// <summary>
        /// Returns the text of the key, or "" for an unknown key.
        /// </summary>
        public string GetTranslationFromKey(string key)
        {
            string text;
            return _texts.TryGetValue(key, out text) ? text : "";
        }
    }
}

using System.Collections.Generic;

namespace UtilityApplication.resource.lang {

    /// <summary>
    /// Gives the text to show for each English message that the commands pass.
    /// </summary>
    static class Translate {

        public static readonly Dictionary<string, string> TranslationMessage = new Dictionary<string, string> {
            { "Failed to delete the file.", "Failed to delete the file." },
            { "Failed to set the option.", "Failed to set the option." },
        };
    }
}

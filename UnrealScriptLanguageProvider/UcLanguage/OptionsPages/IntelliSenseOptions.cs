/*
 * Declares the IntelliSense options page as a DialogPage whose public properties hold the
 * completion-list and commit settings, grouped by Category in the property grid. Each DefaultValue
 * attribute matches the value a fresh page starts with, whether the constructor sets it or its
 * type's default does.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages
{
    /// <summary>
    /// Text Editor / UnrealScript / IntelliSense page. Read by the completion lists, the colorizer
    /// and the declarations' commit handling.
    /// </summary>
    [ComVisible(true)]
    [Guid("5E0C6F32-8D2B-4C5A-9F0B-3A7C1D42B6E1")]
    public class IntelliSenseOptions : DialogPage
    {
        /// <summary>
        /// DefaultValue attributes assign nothing, so the constructor sets the four settings whose
        /// declared default is true. Without these lines they would start false, the grid would
        /// show them bold as changed, and Reset would disagree with a new page.
        /// </summary>
        public IntelliSenseOptions()
        {
            CodeSnippetsInCompletionLists = true;
            KeywordsInCompletionLists = true;
            CommitOnSpace = true;
            RecentCompletions = true;
        }

        /// <summary>
        /// Starts false from the bool default, since the constructor leaves it alone, which matches
        /// its DefaultValue.
        /// </summary>
        [
          Category("Completion Lists"),
          Description("Show the completion list after a character is typed, with keywords and code snippets."),
          DisplayName("Show completion list after a character is typed"),
          DefaultValue(false),
        ]
        public bool ShowCompletionAfterTypedChar
        {
            get;
            set;
        }

        [
          Category("Completion Lists"),
          Description("Place keywords in completion lists."),
          DisplayName("Place keywords in completion lists"),
          DefaultValue(true),
        ]
        public bool KeywordsInCompletionLists
        {
            get;
            set;
        }

        [
          Category("Completion Lists"),
          Description("Place code snippets in completion lists."),
          DisplayName("Place code snippets in completion lists"),
          DefaultValue(true),
        ]
        public bool CodeSnippetsInCompletionLists
        {
            get;
            set;
        }

        /// <summary>
        /// Null keeps the built-in commit characters; any other value replaces them (space and
        /// newline always commit).
        /// </summary>
        [
          Category("Selection In Completion List"),
          Description("Committed by typing the following characters. Leave empty to use the built-in set."),
          DisplayName("Commit characters"),
          DefaultValue(null),
        ]
        public string CommitCharacters
        {
            // Starts null, the string default, which matches DefaultValue(null).
            get;
            set;
        }

        [
          Category("Selection In Completion List"),
          Description("Committed by pressing the space bar."),
          DisplayName("Commit on space"),
          DefaultValue(true),
        ]
        public bool CommitOnSpace
        {
            get;
            set;
        }

        /// <summary>
        /// Set to true in the constructor, which matches its DefaultValue.
        /// </summary>
        [
          Category("Selection In Completion List"),
          Description("Pre-select most recently used member."),
          DisplayName("Recent completions"),
          DefaultValue(true),
        ]
        public bool RecentCompletions
        {
            get;
            set;
        }
    }
}

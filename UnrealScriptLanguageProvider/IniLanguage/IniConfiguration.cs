namespace VelraVik.UnrealScriptLanguageProvider.IniLanguage {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;

    using Antlr.Runtime;
    using Antlr.VisualStudio.Package;

    using Microsoft.VisualStudio.Package;
    using Microsoft.VisualStudio.TextManager.Interop;

    /// <summary>
    /// A class which configures all the functionality.
    /// </summary>
    public class IniConfiguration : AntlrConfiguration {
        /// <summary>
        /// One instance is shared by every configuration. Lines starting with ';' are comments, and
        /// no block comment is defined.
        /// </summary>
        private static readonly CommentInfo _commentInfo = new CommentInfo() {
            LineStart = ";",
            UseLineComments = true
        };

        /// <summary>
        /// Gets the name of the language for which this configuration applies.
        /// </summary>
        public override String Name {
            get { return "Properties"; }
        }

        /// <summary>
        /// Gets a value indicating whether parsing for projections is enabled.
        /// </summary>
        /// <remarks>
        /// This value should be overridden in order to modify the behaviour of
        /// the configuration object.
        /// </remarks>
        public override Boolean SupportsPreParsing {
            get { return true; }
        }

        public TokenColor ConfigSectionColor { get; private set; }
        public TokenColor ConfigKeyColor { get; private set; }

        public override CommentInfo CommentInfo {
            get { return IniConfiguration._commentInfo; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IniConfiguration"/> class.
        /// </summary>
        public IniConfiguration() {
            // Built in the constructor because IniColorizerScanner copies both colours when it is
            // constructed. A configuration must therefore be complete before any scanner is built
            // from it.
            this.ConfigSectionColor = CreateColor(
                "ConfigSection",
                "Config Section",
                COLORINDEX.CI_PURPLE, Color.Empty,
                COLORINDEX.CI_DARKGRAY, Color.LightGray,
                true, //// bold
                false); //// italic

            this.ConfigKeyColor = CreateColor(
                "ConfigKey",
                "Config Key",
                COLORINDEX.CI_PURPLE, COLORINDEX.CI_BLACK,
                false, //// bold
                false); //// italic

        }
    }
}

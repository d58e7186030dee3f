namespace VelraVik.UnrealScriptLanguageProvider.IniLanguage {
    using System.Diagnostics.CodeAnalysis;

    using Antlr.Runtime;
    using Antlr.VisualStudio.Package;

    using Microsoft.VisualStudio.Package;
    using Microsoft.VisualStudio.TextManager.Interop;

    /// <summary>
    /// A class which colorizes a text buffer in the ANTLR .NET VSIP shell.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class IniColorizer : AntlrColorizer {

        /// <summary>
        /// Initializes a new instance of the <see cref="IniColorizer"/> class.
        /// </summary>
        /// <param name="svc">The language service to which this belongs.</param>
        /// <param name="buffer">The text buffer to colorize.</param>
        /// <param name="scanner">The scanner to use in order to colorize the state.</param>
        public IniColorizer(AntlrLanguageService svc, IVsTextLines buffer, IScanner scanner)
            : base(svc, buffer, scanner) {
        }

        /// <summary>
        /// Gets the start state.
        /// </summary>
        /// <param name="start">Indicates the initial state to start coloring.</param>
        /// <returns>0 built in for C#, C++ and ASP.NET</returns>
        public override int GetStartState(out int start) {
            // Returns S_OK with start state 1. Bit 0x1 is the scanner's InConfigSection flag, but
            // the scanner clears that flag whenever it starts a new parse.
            start = 1;
            return Microsoft.VisualStudio.VSConstants.S_OK;
        }
    }
}

#region --- Using Directives ---

using System.ComponentModel.Composition;

using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;

#endregion

namespace Pimp.UnrealScript.BlockTagger {
    // Callback for a parser that wants to abort without finishing
    public delegate bool AbortCheck();

    // Top level interface of a parser
    public interface IParser {
        /// <summary>
        /// Returns the root block for the snapshot. The abort callback lets the caller stop a parse
        /// that is no longer wanted.
        /// </summary>
        CodeBlock Parse(ITextSnapshot snapshot, AbortCheck abort);
    }

}

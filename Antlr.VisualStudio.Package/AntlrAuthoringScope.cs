using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// The result of a parse for a language that offers no completion, quick info or navigation of
    /// its own: every query answers that there is nothing. Languages override what they support,
    /// including the class-view location (GetNavInfo) and the references of a symbol.
    /// </summary>
    public class AntlrAuthoringScope : AuthoringScope
    {
        public override string GetDataTipText(int line, int col, out TextSpan span)
        {
            span = new TextSpan();
            return null;
        }

        public override Declarations GetDeclarations(IVsTextView view, int line, int col, TokenInfo info, ParseReason reason)
        {
            return new AntlrDeclarations(Enumerable.Empty<IDeclaration>());
        }

        public override Methods GetMethods(int line, int col, string name)
        {
            return null;
        }

        public override string Goto(VSConstants.VSStd97CmdID cmd, IVsTextView textView, int line, int col, out TextSpan span)
        {
            span = new TextSpan();
            return null;
        }

        public virtual IVsNavInfo GetNavInfo(IVsTextView view, int line, int col)
        {
            return null;
        }

        public virtual References GetReferences(IVsTextView view, int line, int col)
        {
            return null;
        }
    }
}

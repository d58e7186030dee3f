using Microsoft.VisualStudio.Package;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// A scanner that is told which line it colors before it gets the line's text, and that is
    /// closed with its colorizer.
    /// </summary>
    public interface IAntlrScanner : IScanner
    {
        void SetLine(int line);

        void CloseScanner();
    }
}

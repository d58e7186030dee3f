/*
 * Lets a scanner that implements IAntlrScanner know which line it is about to scan. Each of the
 * three per-line entry points first passes the line number to the scanner and then calls the base
 * colorizer, which hands the scanner that line's text. A scanner without the interface receives
 * none of these calls. Closing the colorizer closes such a scanner before the base cleanup runs.
 */
using System;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Tells an IAntlrScanner the number of each line before the base colorizer hands it the
    /// line's text, and closes the scanner with the colorizer.
    /// </summary>
    public class AntlrColorizer : Colorizer
    {
        public AntlrColorizer(AntlrLanguageService languageService, IVsTextLines buffer, IScanner scanner)
            : base(languageService, buffer, scanner)
        {
        }

        private IAntlrScanner AntlrScanner
        {
            get { return Scanner as IAntlrScanner; }
        }

        public override int ColorizeLine(int line, int length, IntPtr ptr, int state, uint[] attrs)
        {
            // The line is set before the base call because the base scans the text during that
            // call.
            SetLine(line);
            return base.ColorizeLine(line, length, ptr, state, attrs);
        }

        public override int GetStateAtEndOfLine(int line, int length, IntPtr ptr, int state)
        {
            SetLine(line);
            return base.GetStateAtEndOfLine(line, length, ptr, state);
        }

        public override TokenInfo[] GetLineInfo(IVsTextLines buffer, int line, IVsTextColorState colorState)
        {
            SetLine(line);
            return base.GetLineInfo(buffer, line, colorState);
        }

        public override void CloseColorizer()
        {
            if (AntlrScanner != null)
                AntlrScanner.CloseScanner();
            base.CloseColorizer();
        }

        private void SetLine(int line)
        {
            if (AntlrScanner != null)
                AntlrScanner.SetLine(line);
        }
    }
}

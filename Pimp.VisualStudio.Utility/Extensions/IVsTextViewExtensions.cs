/*
 * Reads buffer text and the selection from an IVsTextView. Failures that surface as COMException
 * are written to debug output and become null, or a default TextSpan for the selection. GetText
 * without a span builds one from the buffer start to its last line index and delegates to the span
 * overload. GetLine measures the line through the buffer and reads it with the four-coordinate
 * overload. Exceptions other than COMException propagate.
 */
using System.Runtime.InteropServices;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Pimp.VisualStudio.Utility.Extensions
{
    public static class IVsTextViewExtensions
    {
        public static IVsTextLines GetBuffer(this IVsTextView view)
        {
            try
            {
                IVsTextLines buffer;
                ErrorHandler.ThrowOnFailure(view.GetBuffer(out buffer));
                return buffer;
            }
            catch (COMException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
            return null;
        }

        public static string GetLine(this IVsTextView view, int line)
        {
            int length;
            ErrorHandler.ThrowOnFailure(view.GetBuffer().GetLengthOfLine(line, out length));
            // Reads the line from column 0 up to its measured length, both ends on the same line.
            return view.GetText(line, 0, line, length);
        }

        public static string GetText(this IVsTextView view)
        {
            var span = new TextSpan();
            IVsTextLines buffer;
            if (ErrorHandler.Succeeded(view.GetBuffer(out buffer)) &&
                ErrorHandler.Succeeded(buffer.GetLastLineIndex(out span.iEndLine, out span.iEndIndex)))
            {
                return view.GetText(span);
            }
            return null;
        }        

        public static string GetText(this IVsTextView view, TextSpan span)
        {
            try
            {
                string text;
                // Only an exact S_OK returns text, so other success codes such as S_FALSE also
                // yield null.
                if (view.GetTextStream(span.iStartLine, span.iStartIndex, span.iEndLine, span.iEndIndex, out text) == VSConstants.S_OK)
                {
                    return text;
                }
            }
            catch (COMException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
            return null;
        }

        public static string GetText(this IVsTextView view, int topLine, int topColumn, int bottomLine, int bottomColumn)
        {
            try
            {
                string text;
                // Unlike the span overload, any success code returns the text; a failure thrown as
                // COMException ends in null.
                ErrorHandler.ThrowOnFailure(view.GetTextStream(topLine, topColumn, bottomLine, bottomColumn, out text));
                return text;
            }
            catch (COMException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
            return null;
        }

        public static TextSpan GetSelectionSpan(this IVsTextView view)
        {
            try
            {
                var span = new TextSpan[1];
                if (ErrorHandler.Succeeded(view.GetSelectionSpan(span)))
                {
                    return span[0];
                }
            }
            catch (COMException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
            // A default TextSpan, every field zero, is returned when the selection cannot be read.
            return new TextSpan();
        }
    }
}

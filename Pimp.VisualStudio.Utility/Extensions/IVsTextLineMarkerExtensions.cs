/*
 * Adapts IVsTextLineMarker calls to TextSpan values. GetCurrentSpan unwraps the single-element out
 * array and throws on failure, and GetLineBuffer gives null on failure. ResetSpan splits a span
 * into its four coordinates and returns the raw HRESULT to the caller.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Pimp.VisualStudio.Utility.Extensions
{
    public static class IVsTextLineMarkerExtensions
    {
        public static TextSpan GetCurrentSpan(this IVsTextLineMarker marker)
        {
            var span = new TextSpan[1];
            ErrorHandler.ThrowOnFailure(marker.GetCurrentSpan(span));
            return span[0];
        }

        public static IVsTextLines GetLineBuffer(this IVsTextLineMarker marker)
        {
            IVsTextLines buffer;
            var hr = marker.GetLineBuffer(out buffer);
            return ErrorHandler.Succeeded(hr) ? buffer : null;
        }

        public static int ResetSpan(this IVsTextLineMarker marker, TextSpan span)
        {
            return marker.ResetSpan(span.iStartLine, span.iStartIndex, span.iEndLine, span.iEndIndex);
        }
    }
}

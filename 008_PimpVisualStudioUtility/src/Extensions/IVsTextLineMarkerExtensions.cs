/*
 * Adapts a text marker's calls to plain return values, each handling failure differently: reading
 * the span throws, getting the buffer gives null, and ResetSpan returns the raw HRESULT.
 */
namespace Pimp.VisualStudio.Utility.Extensions
{
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.TextManager.Interop;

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
      if (ErrorHandler.Succeeded(marker.GetLineBuffer(out buffer)))
      {
        return buffer;
      }
      else
      {
        return null;
      }
    }

    public static int ResetSpan(this IVsTextLineMarker marker, TextSpan span)
    {
      // The span's four coordinates are passed in start line, start index, end line, end index
      // order.
      return marker.ResetSpan(span.iStartLine, span.iStartIndex, span.iEndLine, span.iEndIndex);
    }
  }
}

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace DebugBase.Extensions {
	/// <summary>
	/// Wraps IDebugDocumentPosition2 calls so a failing HRESULT throws.
	/// </summary>
	public static class IDebugDocumentPositionExtensions {
		public static string GetFileName(this IDebugDocumentPosition2 position) {
			string name;
			ErrorHandler.ThrowOnFailure(position.GetFileName(out name));
			return name;
		}

		/// <summary>
		/// The begin and end positions as a text span (0-based lines and columns).
		/// </summary>
		public static TextSpan GetRange(this IDebugDocumentPosition2 position) {
			TEXT_POSITION[] begin = new TEXT_POSITION[1];
			TEXT_POSITION[] end = new TEXT_POSITION[1];
			ErrorHandler.ThrowOnFailure(position.GetRange(begin, end));
			return new TextSpan {
				iStartLine = (int)begin[0].dwLine,
				iStartIndex = (int)begin[0].dwColumn,
				iEndLine = (int)end[0].dwLine,
				iEndIndex = (int)end[0].dwColumn
			};
		}
	}
}

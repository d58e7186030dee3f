using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase.Extensions {
	/// <summary>
	/// Wraps IDebugModule2.GetInfo so a failing HRESULT throws.
	/// </summary>
	public static class IDebugModuleExtensions {
		/// <summary>
		/// The module's URL (its file path), or null when the module has none.
		/// </summary>
		public static string GetLocation(this IDebugModule2 module) {
			MODULE_INFO[] info = new MODULE_INFO[1];
			ErrorHandler.ThrowOnFailure(module.GetInfo(enum_MODULE_INFO_FIELDS.MIF_URL, info));
			return info[0].m_bstrUrl;
		}
	}
}

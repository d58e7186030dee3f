/*
 * Turns the out-parameter call into a plain return value that callers can chain; when the HRESULT
 * fails, ThrowOnFailure throws before anything is returned.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase.Extensions {
	/// <summary>
	/// Wraps IDebugBoundBreakpoint2.GetPendingBreakpoint so a failing HRESULT throws.
	/// </summary>
	public static class IDebugBoundBreakpointExtensions {
		public static IDebugPendingBreakpoint2 GetPendingBreakpoint(this IDebugBoundBreakpoint2 breakpoint) {
			IDebugPendingBreakpoint2 pending;
			ErrorHandler.ThrowOnFailure(breakpoint.GetPendingBreakpoint(out pending));
			return pending;
		}
	}
}

/*
 * Both public getters share one private helper that asks for just the named field in a one-element
 * array, so each getter call is its own round trip to the request.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase.Extensions {
	/// <summary>
	/// Wraps IDebugBreakpointRequest2.GetRequestInfo so a failing HRESULT throws.
	/// </summary>
	public static class IDebugBreakpointRequestExtensions {
		public static BP_LOCATION GetLocation(this IDebugBreakpointRequest2 request) {
			return request.GetRequestInfo(enum_BPREQI_FIELDS.BPREQI_BPLOCATION).bpLocation;
		}

		public static IDebugProgram2 GetProgram(this IDebugBreakpointRequest2 request) {
			return request.GetRequestInfo(enum_BPREQI_FIELDS.BPREQI_PROGRAM).pProgram;
		}

		/// <summary>
		/// Only the requested field is asked for, so the struct's other members are not to be
		/// relied on.
		/// </summary>
		private static BP_REQUEST_INFO GetRequestInfo(this IDebugBreakpointRequest2 request, enum_BPREQI_FIELDS fields) {
			BP_REQUEST_INFO[] info = new BP_REQUEST_INFO[1];
			ErrorHandler.ThrowOnFailure(request.GetRequestInfo(fields, info));
			return info[0];
		}
	}
}

/*
 * Returns the name from IDebugPortRequest2.GetPortName, throwing through ErrorHandler on a failure
 * HRESULT.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase.Extensions {
	public static class IDebugPortRequestExtensions {
		public static String GetPortName(this IDebugPortRequest2 request)
		{
			String name;
			ErrorHandler.ThrowOnFailure(request.GetPortName(out name));
			return name;
		}
	}
}

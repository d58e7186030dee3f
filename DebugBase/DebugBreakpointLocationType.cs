/*
 * Packs a location kind into the high 16 bits and a DebugBreakpointType into the low 16 bits; the
 * two masks split a combined value apart.
 */
using System;

namespace DebugBase
{
	public enum DebugBreakpointLocationType {
		None = 0x00000000,
		FileLine = 0x00010000,
		FunctionOffset = 0x00020000,
		Context = 0x00030000,
		String = 0x00040000,
		Address = 0x00050000,
		Resolution = 0x00060000,

		/// <summary>
		/// CodeFileLine is 0x00010000 + 1 = 0x00010001.
		/// </summary>
		CodeFileLine = FileLine + (int)DebugBreakpointType.Code,
		CodeFunctionOffset = FunctionOffset + (int)DebugBreakpointType.Code,
		CodeContext = Context + (int)DebugBreakpointType.Code,
		CodeString = String + (int)DebugBreakpointType.Code,
		CodeAddress = Address + (int)DebugBreakpointType.Code,
		DataString = String + (int)DebugBreakpointType.Data,

		TypeMask = 0x0000FFFF,
		/// <summary>
		/// unchecked lets 0xFFFF0000 become a negative int.
		/// </summary>
		LocationTypeMask = unchecked((int)0xFFFF0000),
	}
}

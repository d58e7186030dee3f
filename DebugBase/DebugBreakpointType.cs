/*
 * These values fill the low 16 bits of DebugBreakpointLocationType's combined members.
 */
namespace DebugBase
{
	public enum DebugBreakpointType {
		None = 0x00000000,
		Code = 0x00000001,
		Data = 0x00000002,
		Special = 0x00000003,
	}
}

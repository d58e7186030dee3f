/*
 * Hardware is zero, so it is this enum's default value.
 */
namespace DebugBase
{
	public enum DebugBreakpointResolutionDataFlags
	{
		Hardware = 0,
		Emulated = 1,
	}
}

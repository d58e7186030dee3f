using System;

namespace Pimp.VisualStudio.Utility
{
    /// <summary>
    /// How a marker tracks edits; the values equal MARKERBEHAVIORFLAGS and MARKERBEHAVIORFLAGS2,
    /// since they are passed to SetBehavior and read back from GetBehavior.
    /// </summary>
    [Flags]
    public enum MarkerBehaviors
    {
        None = 0,
        LineSpan = 0x1,
        LeftEdgeLeftTrack = 0x2,
        RightEdgeRightTrack = 0x4,
        MultilineSpan = 0x8,
        DontDeleteIfZeroLength = 0x10,
        InheritForeground = 0x20,
        InheritBackground = 0x40,
        ViewSpecific = 0x80,
        TrackEditOnReload = 0x100
    }
}

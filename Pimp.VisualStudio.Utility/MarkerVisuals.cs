using System;

namespace Pimp.VisualStudio.Utility
{
    /// <summary>
    /// How a marker is drawn; the values equal MARKERVISUAL and MARKERVISUAL2, since they are
    /// passed to SetVisualStyle and read back from GetVisualStyle.
    /// </summary>
    [Flags]
    public enum MarkerVisuals
    {
        None = 0,
        Glyph = 0x1,
        ColorAlways = 0x2,
        ColorLineIfNoMargin = 0x4,
        Line = 0x8,
        TipForBody = 0x10,
        TipForGlyph = 0x20,
        SelectionMarginGlyph = 0x40,
        ForceInvisible = 0x80,
        Border = 0x100,
        GlyphHoverCursor = 0x200,
        DraggableGlyph = 0x400,
        MultilineGlyph = 0x800,
        ContextContributionForBody = 0x1000,
        ColorSpanIfZeroLength = 0x2000,
        SmartTag = 0x4000,
        Track = 0x8000,
        RoundedBorder = 0x10000,
        BoldText = 0x20000,
        DisallowBackgroundChange = 0x40000,
        DisallowForegroundChange = 0x80000,
        ForceClosestIfHidden = 0x100000,
        SelectWholeLine = 0x200000
    }
}

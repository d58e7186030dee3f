namespace Pimp.VisualStudio.Utility
{
    /// <summary>
    /// Text marker types; the values equal MARKERTYPE and MARKERTYPE2, since they are passed to
    /// CreateLineMarker and SetType. Rectangle is the boxed outline (MARKER_EXSTENCIL).
    /// </summary>
    public enum MarkerType
    {
        Invisible = 0,
        ReadOnly = 1,
        Shortcut = 2,
        Bookmark = 3,
        CompileError = 4,
        CodeSenseError = 5,
        OtherError = 6,
        RegionCollapsed = 7,
        RegionExpanded = 8,
        ListLocation = 9,
        Warning = 11,
        SpanMapping = 12,
        RegionCollapsedNoGlyph = 13,
        RegionExpandedNoGlyph = 14,
        Rectangle = 15,
        RectangleSelected = 16,
        SmartTagNonVisual = 17,
        SmartTagVisual = 18,
        TrackNonSave = 19,
        TrackSave = 20,
        BookmarkDisabled = 21,
        TrackPlaceholder = 22,
        SmartTagFactoid = 23,
        SmartTagEphemeral = 24,
        BraceMatching = 25,
        RectangleEndMarker = 26,
        CodeDefinitionWindowBackground = 27,
        CodeDefinitionWindowSelection = 28,
        HighlightPath = 29,
        BraceMatchingBold = 30,
        RefactoringBackground = 31,
        RectangleDependentField = 32,
        RefactoringField = 33,
        RefactoringDependentField = 34
    }
}

namespace VelraVik.UnrealScriptLanguageProvider.Licensing
{
    /// <summary>
    /// Indicates the license kind
    /// </summary>
    internal enum LicenseKind
    {
        /// <summary>
        /// Values are implicit from zero, so inserting a member in the middle changes the number of
        /// every member after it.
        /// </summary>
        Trial,
        NonCommercial,
        FixedSeat,
        RollingSeat,
        LimitedStudio,
        UnlimitedStudio
    }
}

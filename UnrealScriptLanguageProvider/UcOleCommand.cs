namespace VelraVik.UnrealScriptLanguageProvider
{
    /// <summary>
    /// The package's own editor commands in GuidList.guidUnrealScriptLanguageProviderCmdSet, as the
    /// view filter handles them.
    /// </summary>
    internal enum UcOleCommand
    {
        /// <summary>
        /// Go to the config (.ini) entry of the config var under the caret.
        /// </summary>
        ConfigTarget = CommandIdList.cmdidGoToVarConfig,
    }
}

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Runtime
{
    /// <summary>
    /// The HRESULTs the wrappers compare against: a DIA getter returns S_FALSE when the record has
    /// no such value.
    /// </summary>
    internal static class NativeMethods
    {
        public const int S_OK = Microsoft.VisualStudio.VSConstants.S_OK;
        public const int S_FALSE = Microsoft.VisualStudio.VSConstants.S_FALSE;
    }
}

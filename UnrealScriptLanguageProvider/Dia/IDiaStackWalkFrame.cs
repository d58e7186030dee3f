namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    /// <summary>
    /// A stack frame handed to IDiaFrameData.execute.
    /// It appears only in signatures; nothing calls its members, so none are declared.
    /// </summary>
    public interface IDiaStackWalkFrame
    {
    }
}

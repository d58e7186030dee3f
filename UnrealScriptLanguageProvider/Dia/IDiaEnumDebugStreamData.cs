namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    /// <summary>
    /// The records of one debug stream.
    /// It appears only in signatures; nothing calls its members, so none are declared.
    /// </summary>
    public interface IDiaEnumDebugStreamData
    {
    }
}

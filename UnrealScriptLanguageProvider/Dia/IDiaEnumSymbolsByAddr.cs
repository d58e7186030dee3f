namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    /// <summary>
    /// Symbols of a session in address order (IDiaSession.getSymbolsByAddr).
    /// It appears only in signatures; nothing calls its members, so none are declared.
    /// </summary>
    public interface IDiaEnumSymbolsByAddr
    {
    }
}

namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    /// <summary>
    /// How a name given to findChildren is compared.
    /// </summary>
    public enum NameSearchOptions
    {
        nsNone = 0,
        nsfCaseSensitive = 1,
        nsfCaseInsensitive = 2,
    }
}

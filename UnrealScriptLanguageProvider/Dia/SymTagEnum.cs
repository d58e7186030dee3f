namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    /// <summary>
    /// The kind of a symbol, as findChildren and the find-by-address calls take it. Only the
    /// kinds the stand-in's symbol list uses are named.
    /// </summary>
    public enum SymTagEnum
    {
        SymTagNull = 0,
        SymTagExe = 1,
        SymTagCompiland = 2,
        SymTagFunction = 5,
        SymTagData = 7,
    }
}

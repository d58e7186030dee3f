namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// The root object: loads a program database and opens sessions on it.
    /// Only the members that the wrappers and DiaExtensions call are declared; each returns an
    /// HRESULT. Here the DIA stand-in under stubs/Dia serves them.
    /// </summary>
    public interface IDiaDataSource
    {
        int loadDataFromPdb(string pdbPath);
        int get_lastError(out string pRetVal);
        int openSession(out IDiaSession ppSession);
    }
}

namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// One table of a program database (symbols, source files, line numbers...).
    /// Only the members that the wrappers and DiaExtensions call are declared; each returns an
    /// HRESULT. Here the DIA stand-in under stubs/Dia serves them.
    /// </summary>
    public interface IDiaTable
    {
        int get_name(out string pRetVal);
        int get_Count(out IntPtr pRetVal);
    }
}

namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Address translation settings of a session, queried from the session object.
    /// Only the members that the wrappers and DiaExtensions call are declared; each returns an
    /// HRESULT. Here the DIA stand-in under stubs/Dia serves them.
    /// </summary>
    public interface IDiaAddressMap
    {
        int get_addressMapEnabled(out bool pRetVal);
        int put_addressMapEnabled(bool NewVal);
        int get_relativeVirtualAddressEnabled(out bool pRetVal);
        int put_relativeVirtualAddressEnabled(bool NewVal);
        int get_imageAlign(out uint pRetVal);
        int put_imageAlign(uint NewVal);
    }
}

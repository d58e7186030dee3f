namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// An enumeration of section contributions.
    /// Only the members that the wrappers and DiaExtensions call are declared; each returns an
    /// HRESULT. Here the DIA stand-in under stubs/Dia serves them.
    /// </summary>
    public interface IDiaEnumSectionContribs
    {
        int get_Count(out IntPtr pRetVal);
        int Item(uint index, out IDiaSectionContrib symbol);
        int Next(UIntPtr celt, IDiaSectionContrib[] rgelt, out UIntPtr pceltFetched);
    }
}

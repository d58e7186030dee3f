namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// An enumeration of line-number records.
    /// Only the members that the wrappers and DiaExtensions call are declared; each returns an
    /// HRESULT. Here the DIA stand-in under stubs/Dia serves them.
    /// </summary>
    public interface IDiaEnumLineNumbers
    {
        int get_Count(out IntPtr pRetVal);
        int Item(uint index, out IDiaLineNumber symbol);
        int Next(UIntPtr celt, IDiaLineNumber[] rgelt, out UIntPtr pceltFetched);
    }
}

namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// An enumeration of source files.
    /// Only the members that the wrappers and DiaExtensions call are declared; each returns an
    /// HRESULT. Here the DIA stand-in under stubs/Dia serves them.
    /// </summary>
    public interface IDiaEnumSourceFiles
    {
        int get_Count(out IntPtr pRetVal);
        int Item(uint index, out IDiaSourceFile symbol);
        int Next(UIntPtr celt, IDiaSourceFile[] rgelt, out UIntPtr pceltFetched);
    }
}

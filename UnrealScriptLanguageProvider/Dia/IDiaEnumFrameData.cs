namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// An enumeration of frame data records.
    /// Only the members that the wrappers and DiaExtensions call are declared; each returns an
    /// HRESULT. Here the DIA stand-in under stubs/Dia serves them.
    /// </summary>
    public interface IDiaEnumFrameData
    {
        int get_Count(out IntPtr pRetVal);
        int Item(uint index, out IDiaFrameData symbol);
        int Next(UIntPtr celt, IDiaFrameData[] rgelt, out UIntPtr pceltFetched);
    }
}

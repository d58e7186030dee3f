namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// An enumeration of segments.
    /// Only the members that the wrappers and DiaExtensions call are declared; each returns an
    /// HRESULT. Here the DIA stand-in under stubs/Dia serves them.
    /// </summary>
    public interface IDiaEnumSegments
    {
        int get_Count(out IntPtr pRetVal);
        int Next(UIntPtr celt, IDiaSegment[] rgelt, out UIntPtr pceltFetched);
    }
}

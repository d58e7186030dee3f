/*
 * Exposes source text that was stored inside the debug data rather than read from disk, together
 * with its names, byte length, checksum and compression kind; the bytes themselves come from
 * get_source into a buffer the caller sizes.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// In get_source, SizeParamIndex=0 tells the marshaler that cbData is the element count of
    /// pbData, and [Out] copies the filled bytes back, while pcbData receives how many bytes the
    /// native side produced. Calling first with cbData 0 yields the needed size, for example 512,
    /// so a second call can pass a 512-byte array.
    /// </summary>
    [ComImport]
    [Guid("AE605CDC-8105-4a23-B710-3259F1E26112")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDiaInjectedSource
    {
        /// <summary>
        /// crc
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_crc(out uint pRetVal);
        /// <summary>
        /// length
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_length(out ulong pRetVal);
        /// <summary>
        /// filename
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_filename([MarshalAs(UnmanagedType.BStr)] out string pRetVal);
        /// <summary>
        /// objectFilename
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_objectFilename([MarshalAs(UnmanagedType.BStr)] out string pRetVal);
        /// <summary>
        /// virtualFilename
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_virtualFilename([MarshalAs(UnmanagedType.BStr)] out string pRetVal);
        /// <summary>
        /// sourceCompression
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_sourceCompression(out uint pRetVal);
        /// <summary>
        /// source
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_source(
                        uint cbData, 
                        out uint pcbData, 
                        [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0)] 
                        byte[] pbData);
    }
}

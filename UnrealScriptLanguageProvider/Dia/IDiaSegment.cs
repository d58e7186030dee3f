/*
 * Describes one segment of the image's address map: its frame number, offset and length, its read,
 * write and execute permissions, and where it lands as a section number, a relative address and a
 * virtual address.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// The virtual address differs from the relative one by the load address set on the session, so
    /// with a load address of 0x400000, a segment at relative address 0x1000 reports virtual
    /// address 0x401000. Each getter returns an HRESULT under PreserveSig, and the three Bool
    /// getters read a four-byte BOOL.
    /// </summary>
    [ComImport]
    [Guid("0775B784-C75B-4449-848B-B7BD3159545B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDiaSegment
    {
        /// <summary>
        /// frame
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_frame(out uint pRetVal);
        /// <summary>
        /// offset
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_offset(out uint pRetVal);
        /// <summary>
        /// length
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_length(out uint pRetVal);
        /// <summary>
        /// read
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_read([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// write
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_write([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// execute
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_execute([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// addressSection
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_addressSection(out uint pRetVal);
        /// <summary>
        /// relativeVirtualAddress
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_relativeVirtualAddress(out uint pRetVal);
        /// <summary>
        /// virtualAddress
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_virtualAddress(out ulong pRetVal);
    }
}

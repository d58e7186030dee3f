/*
 * Describes one section contribution, a contiguous range of bytes that a single compiland places
 * into an image section. The range is given by its start, in section:offset, relative or virtual
 * form, plus a byte length. A run of Bool getters reports the range's characteristics, such as
 * whether it holds code, initialized or uninitialized data, and whether it may be read, written,
 * executed, shared, paged, cached or discarded. dataCrc and relocationsCrc give checksums of the
 * contributed bytes and of their relocations. compilandId is a numeric id that
 * IDiaSession.symbolById turns back into a compiland symbol.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// A contribution with relativeVirtualAddress 0x2000 and length 0x150 occupies 0x2000 through
    /// 0x214F. An address therefore falls inside it exactly when start &lt;= address &lt; start +
    /// length, and testing &lt;= at the top end would also claim the first byte of the next
    /// contribution. get_virtualAddress is 64-bit while the relative address and length are 32-bit,
    /// so summing them as uint can wrap past 0xFFFFFFFF. Every getter returns its HRESULT as an int
    /// under PreserveSig, and each Bool getter reads a four-byte BOOL. Member order must match the
    /// native vtable, because the GUID alone does not fix slot positions.
    /// </summary>
    [ComImport]
    [Guid("0CF4B60E-35B1-4c6c-BDD8-854B9C8E3857")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDiaSectionContrib
    {
        /// <summary>
        /// compiland
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_compiland(out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol pRetVal);
        /// <summary>
        /// addressSection
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_addressSection(out uint pRetVal);
        /// <summary>
        /// addressOffset
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_addressOffset(out uint pRetVal);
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
        /// <summary>
        /// length
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_length(out uint pRetVal);
        /// <summary>
        /// notPaged
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_notPaged([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// code
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_code([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// initializedData
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_initializedData([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// uninitializedData
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_uninitializedData([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// remove
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_remove([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// comdat
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_comdat([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// discardable
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_discardable([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// notCacheD
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_notCacheD([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// share
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_share([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// execute
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_execute([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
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
        /// dataCrc
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_dataCrc(out uint pRetVal);
        /// <summary>
        /// relocationsCrc
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_relocationsCrc(out uint pRetVal);
        /// <summary>
        /// compilandId
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_compilandId(out uint pRetVal);
        /// <summary>
        /// code16bit
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_code16bit([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
    }
}

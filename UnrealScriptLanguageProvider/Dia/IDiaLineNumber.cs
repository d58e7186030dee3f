/*
 * Describes one entry of a line-number table, which pairs a source line and column range with the
 * block of machine code that implements it. The code block is addressed as section:offset,
 * relative address or virtual address, together with a byte length. The compiland and source file
 * come either as interface objects or as numeric ids, and IDiaSession.symbolById and findFileById
 * turn those ids back into objects.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// The code block spans length bytes from its starting address, so an entry with
    /// relativeVirtualAddress 0x1000 and length 6 covers bytes 0x1000 through 0x1005, and an
    /// address belongs to it when start &lt;= address &lt; start + length. As elsewhere here, each
    /// getter's int is the HRESULT, so the out value is meaningful only when that int reports
    /// success. get_statement's flag is marshaled from a four-byte BOOL.
    /// </summary>
    [ComImport]
    [Guid("B388EB14-BE4D-421d-A8A1-6CF7AB057086")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDiaLineNumber
    {
        /// <summary>
        /// compiland
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_compiland(out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol pRetVal);
        /// <summary>
        /// sourceFile
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_sourceFile(out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSourceFile pRetVal);
        /// <summary>
        /// lineNumber
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_lineNumber(out uint pRetVal);
        /// <summary>
        /// lineNumberEnd
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_lineNumberEnd(out uint pRetVal);
        /// <summary>
        /// columnNumber
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_columnNumber(out uint pRetVal);
        /// <summary>
        /// columnNumberEnd
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_columnNumberEnd(out uint pRetVal);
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
        /// sourceFileId
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_sourceFileId(out uint pRetVal);
        /// <summary>
        /// statement
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_statement([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// compilandId
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_compilandId(out uint pRetVal);
    }
}

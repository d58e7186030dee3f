/*
 * Declares the session interface, the entry point for querying one loaded set of debug data.
 * Through it a caller gets the global scope symbol and finds symbols, source files, line entries
 * and injected source by name, by address or by id. It also hands out enumerators over the
 * underlying tables and debug streams. Addresses come in the same three forms the other DIA
 * interfaces report: section:offset, relative virtual address and virtual address, the last
 * depending on the load address set through put_loadAddress. Numeric ids returned elsewhere are
 * resolved back into objects by symbolById and findFileById.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.OLE.Interop;

    #endregion

    /// <summary>
    /// With load address 0x400000 set through put_loadAddress, findSymbolByVA(0x401234) reaches the
    /// same place as findSymbolByRVA(0x1234). The Ex lookups also return how far the requested
    /// address lies past the found symbol's start, so a function at RVA 0x1200 looked up at 0x1234
    /// yields 0x34. symsAreEquiv has no out value, because its returned HRESULT is the answer, so a
    /// caller must not treat the nonzero S_FALSE as an error. Name parameters marshal as
    /// null-terminated UTF-16, and a null name goes through as a null pointer, which DIA treats as
    /// matching any name.
    /// </summary>
    [ComImport]
    [Guid("67138B34-79CD-4b42-B74A-A18ADBB799DF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDiaSession
    {
        /// <summary>
        /// loadAddress
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_loadAddress(out ulong pRetVal);
        /// <summary>
        /// loadAddress
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int put_loadAddress(ulong NewVal);
        /// <summary>
        /// globalScope
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_globalScope(out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol pRetVal);
        /// <summary>
        /// getEnumTables
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int getEnumTables(out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumTables ppEnumTables);
        /// <summary>
        /// getSymbolsByAddr
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int getSymbolsByAddr(out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumSymbolsByAddr ppEnumbyAddr);
        /// <summary>
        /// findChildren
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findChildren(
                        VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol parent, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, 
                        [MarshalAs(UnmanagedType.LPWStr)]
                        [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] 
                        string name, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.NameSearchOptions compareFlags, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumSymbols ppResult);
        /// <summary>
        /// findChildrenEx
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findChildrenEx(
                        VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol parent, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, 
                        [MarshalAs(UnmanagedType.LPWStr)]
                        [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] 
                        string name, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.NameSearchOptions compareFlags, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumSymbols ppResult);
        /// <summary>
        /// findChildrenExByAddr
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findChildrenExByAddr(
                        VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol parent, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, 
                        [MarshalAs(UnmanagedType.LPWStr)]
                        [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] 
                        string name, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.NameSearchOptions compareFlags, 
                        uint isect, 
                        uint offset, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumSymbols ppResult);
        /// <summary>
        /// findChildrenExByVA
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findChildrenExByVA(
                        VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol parent, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, 
                        [MarshalAs(UnmanagedType.LPWStr)]
                        [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] 
                        string name, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.NameSearchOptions compareFlags, 
                        ulong va, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumSymbols ppResult);
        /// <summary>
        /// findChildrenExByRVA
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findChildrenExByRVA(
                        VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol parent, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, 
                        [MarshalAs(UnmanagedType.LPWStr)]
                        [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] 
                        string name, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.NameSearchOptions compareFlags, 
                        uint rva, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumSymbols ppResult);
        /// <summary>
        /// findSymbolByAddr
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findSymbolByAddr(
                        uint isect, 
                        uint offset, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol ppSymbol);
        /// <summary>
        /// findSymbolByRVA
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findSymbolByRVA(uint rva, VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol ppSymbol);
        /// <summary>
        /// findSymbolByVA
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findSymbolByVA(ulong va, VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol ppSymbol);
        /// <summary>
        /// findSymbolByToken
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findSymbolByToken(UIntPtr token, VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol ppSymbol);
        /// <summary>
        /// symsAreEquiv
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int symsAreEquiv(VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol symbolA, VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol symbolB);
        /// <summary>
        /// symbolById
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int symbolById(uint id, out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol ppSymbol);
        /// <summary>
        /// findSymbolByRVAEx
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findSymbolByRVAEx(
                        uint rva, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol ppSymbol, 
                        out IntPtr displacement);
        /// <summary>
        /// findSymbolByVAEx
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findSymbolByVAEx(
                        ulong va, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.SymTagEnum symtag, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol ppSymbol, 
                        out IntPtr displacement);
        /// <summary>
        /// findFile
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findFile(
                        VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol pCompiland, 
                        [MarshalAs(UnmanagedType.LPWStr)]
                        [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] 
                        string name, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.NameSearchOptions compareFlags, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumSourceFiles ppResult);
        /// <summary>
        /// findFileById
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findFileById(uint uniqueId, out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSourceFile ppResult);
        /// <summary>
        /// findLines
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findLines(VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol compiland, VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSourceFile file, out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumLineNumbers ppResult);
        /// <summary>
        /// findLinesByAddr
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findLinesByAddr(uint seg, uint offset, uint length, out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumLineNumbers ppResult);
        /// <summary>
        /// findLinesByRVA
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findLinesByRVA(uint rva, uint length, out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumLineNumbers ppResult);
        /// <summary>
        /// findLinesByVA
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findLinesByVA(ulong va, uint length, out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumLineNumbers ppResult);
        /// <summary>
        /// findLinesByLinenum
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findLinesByLinenum(
                        VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSymbol compiland, 
                        VelraVik.UnrealScriptLanguageProvider.Dia.IDiaSourceFile file, 
                        uint linenum, 
                        uint column, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumLineNumbers ppResult);
        /// <summary>
        /// findInjectedSource
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int findInjectedSource(
                        [MarshalAs(UnmanagedType.LPWStr)]
                        [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] string srcFile, 
                        out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumInjectedSources ppResult);
        /// <summary>
        /// getEnumDebugStreams
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int getEnumDebugStreams(out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaEnumDebugStreams ppResult);
    }
}

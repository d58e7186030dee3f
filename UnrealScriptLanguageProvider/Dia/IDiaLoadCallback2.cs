/*
 * Extends the load callback with four more Restrict methods, each asking whether DIA may use one
 * more kind of location while searching for debug data. Since the interface derives from
 * IDiaLoadCallback, an object implementing it also answers the five base notifications and
 * questions.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using Microsoft.VisualStudio.OLE.Interop;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// COM interop does not merge an inherited interface's members into the derived vtable, so the
    /// five base methods are redeclared with new, in the base's exact order, ahead of the four
    /// added ones. That places the additions in slots eight through eleven counting from zero,
    /// after IUnknown's three and the base's five; dropping or reordering the redeclarations would
    /// shift them. A class implementing this interface must satisfy both each base member and its
    /// redeclaration, which one public method with the matching signature does for each pair.
    /// </summary>
    [ComImport]
    [Guid("4688a074-5a4d-4486-aea8-7b90711d9f7c")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDiaLoadCallback2 : VelraVik.UnrealScriptLanguageProvider.Dia.IDiaLoadCallback
    {
        /// <summary>
        /// NotifyDebugDir
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        new int NotifyDebugDir(
                                [MarshalAs(UnmanagedType.Bool)] 
                                bool fExecutable, 
                                uint cbData, 
                                [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)] 
                                byte[] pbData);
        /// <summary>
        /// NotifyOpenDBG
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        new int NotifyOpenDBG(
                                [MarshalAs(UnmanagedType.LPWStr)] 
                                [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] 
                                string dbgPath, 
                                int resultCode);
        /// <summary>
        /// NotifyOpenPDB
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        new int NotifyOpenPDB(
                                [MarshalAs(UnmanagedType.LPWStr)] 
                                [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] 
                                string pdbPath, 
                                int resultCode);
        /// <summary>
        /// RestrictRegistryAccess
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        new int RestrictRegistryAccess();
        /// <summary>
        /// RestrictSymbolServerAccess
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        new int RestrictSymbolServerAccess();
        /// <summary>
        /// RestrictOriginalPathAccess
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RestrictOriginalPathAccess();
        /// <summary>
        /// RestrictReferencePathAccess
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RestrictReferencePathAccess();
        /// <summary>
        /// RestrictDBGAccess
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RestrictDBGAccess();
        /// <summary>
        /// RestrictSystemRootAccess
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RestrictSystemRootAccess();
    }
}

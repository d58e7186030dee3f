/*
 * Declares the callback interface that the managed side implements and DIA calls while it searches
 * for debug information for an executable. DIA reports each debug directory it reads and each .dbg
 * or .pdb open attempt with its result code, and asks whether certain search locations may be
 * used.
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
    /// Because each method is PreserveSig, a managed implementation returns its HRESULT directly
    /// instead of throwing. For the Restrict methods, returning S_OK lets DIA use that location,
    /// and returning a failure code keeps it from searching there. NotifyDebugDir receives cbData
    /// bytes in pbData, sized through SizeParamIndex=1.
    /// </summary>
    [ComImport]
    [Guid("C32ADB82-73F4-421b-95D5-A4706EDF5DBE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDiaLoadCallback
    {
        /// <summary>
        /// NotifyDebugDir
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int NotifyDebugDir(
                            [MarshalAs(UnmanagedType.Bool)] 
                            bool fExecutable, 
                            uint cbData, 
                            [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)] 
                            byte[] pbData);
        /// <summary>
        /// NotifyOpenDBG
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int NotifyOpenDBG(
                            [MarshalAs(UnmanagedType.LPWStr)] 
                            [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] 
                            string dbgPath, 
                            int resultCode);
        /// <summary>
        /// NotifyOpenPDB
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int NotifyOpenPDB(
                            [MarshalAs(UnmanagedType.LPWStr)] 
                            [ComAliasName("Microsoft.VisualStudio.OLE.Interop.LPCOLESTR")] 
                            string pdbPath, 
                            int resultCode);
        /// <summary>
        /// RestrictRegistryAccess
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RestrictRegistryAccess();
        /// <summary>
        /// RestrictSymbolServerAccess
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int RestrictSymbolServerAccess();
    }
}

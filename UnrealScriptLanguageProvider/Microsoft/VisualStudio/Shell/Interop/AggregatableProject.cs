/*
 * Declares three COM interfaces, for a local registry, an aggregatable project and an aggregatable
 * project factory, so managed code can call them through their native vtables. Every method is
 * marked PreserveSig, so each returns its raw HRESULT as an int instead of the runtime throwing on
 * failure, and callers must check that value themselves. Interface pointers come back as IntPtr,
 * leaving the caller to handle their reference counts.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;

namespace Microsoft.VisualStudio.Shell.Interop
{
    /// <summary>
    /// The Guid must equal the native interface ID, because QueryInterface matches on it;
    /// InterfaceIsIUnknown puts only the three IUnknown slots ahead of these methods, so their
    /// declared order must match the native vtable.
    /// </summary>
    [ComImport]
    [Guid("6d5140d3-7436-11ce-8034-00aa006009fa")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILocalRegistryCorrected
    {
        [PreserveSig]
        int CreateInstance(Guid clsid, IntPtr punkOuterIUnknown, ref Guid riid, uint dwFlags, out IntPtr ppvObj);

        [PreserveSig]
        int GetClassObjectOfClsid(ref Guid clsid, uint dwFlags, IntPtr lpReserved, ref Guid riid,
                                  out IntPtr ppvClassObject);

        [PreserveSig]
        int GetTypeLibOfClsid(Guid clsid, out System.Runtime.InteropServices.ComTypes.ITypeLib pptLib);
    }

    [ComImport]
    [Guid("ffb2e715-7312-4b93-83d7-d37bcc561c90")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVsAggregatableProjectCorrected
    {
        [PreserveSig]
        int SetInnerProject(IntPtr punkInnerIUnknown);

        [PreserveSig]
        int InitializeForOuter(
            [MarshalAs(UnmanagedType.LPWStr)] string pszFilename, [MarshalAs(UnmanagedType.LPWStr)] string pszLocation,
            [MarshalAs(UnmanagedType.LPWStr)] string pszName, uint grfCreateFlags, ref Guid iidProject,
            out IntPtr ppvProject, out int pfCanceled);

        [PreserveSig]
        int OnAggregationComplete();

        /// <summary>
        /// The GUID list comes back as a BSTR, which the marshaller turns into a string and frees.
        /// </summary>
        [PreserveSig]
        int GetAggregateProjectTypeGuids([MarshalAs(UnmanagedType.BStr)] out string pbstrProjTypeGuids);

        [PreserveSig]
        int SetAggregateProjectTypeGuids([MarshalAs(UnmanagedType.LPWStr)] string lpstrProjTypeGuids);
    }

    [ComImport]
    [Guid("44569501-2ad0-4966-9bac-12b799a1ced6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVsAggregatableProjectFactoryCorrected
    {
        [PreserveSig]
        int GetAggregateProjectType([MarshalAs(UnmanagedType.LPWStr)] string fileName,
                                    [MarshalAs(UnmanagedType.BStr)] out string projectTypeGuid);

        [PreserveSig]
        int PreCreateForOuter(IntPtr outerProjectIUnknown, out IntPtr projectIUnknown);
    }
}

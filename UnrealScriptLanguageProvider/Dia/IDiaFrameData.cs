/*
 * Declares the managed view of the DIA frame-data COM interface, through which a caller reads how
 * one block of code lays out its stack frame. It reports where the block starts, as
 * section:offset, relative address or virtual address, and how many bytes it spans. It also
 * reports the byte sizes of locals, parameters, saved registers and prolog, and a frame program
 * marshaled from a BSTR. Every member returns the native HRESULT as an int and hands its value
 * through an out parameter, so a caller checks the int before using the value. get_functionParent
 * yields another instance of the same interface, letting a caller climb from nested frame data to
 * the enclosing function's.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    #region Using Directives

    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    #endregion

    /// <summary>
    /// The runtime binds this interface to the native object by the GUID and by declaration order.
    /// With InterfaceIsIUnknown, slot numbering begins right after IUnknown's three methods, so the
    /// first member here occupies the fourth vtable slot. Inserting, removing or reordering a
    /// member shifts every later slot and makes calls land on the wrong native function.
    /// PreserveSig keeps a failing HRESULT from becoming an exception. The Bool-marshaled members
    /// read a four-byte Win32 BOOL, where any nonzero value becomes true.
    /// </summary>
    [ComImport]
    [Guid("A39184B7-6A36-42de-8EEC-7DF9F3F59F33")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDiaFrameData
    {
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
        /// lengthBlock
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_lengthBlock(out uint pRetVal);
        /// <summary>
        /// lengthLocals
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_lengthLocals(out uint pRetVal);
        /// <summary>
        /// lengthParams
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_lengthParams(out uint pRetVal);
        /// <summary>
        /// maxStack
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_maxStack(out uint pRetVal);
        /// <summary>
        /// lengthProlog
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_lengthProlog(out uint pRetVal);
        /// <summary>
        /// lengthSavedRegisters
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_lengthSavedRegisters(out uint pRetVal);
        /// <summary>
        /// program
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_program([MarshalAs(UnmanagedType.BStr)] out string pRetVal);
        /// <summary>
        /// systemExceptionHandling
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_systemExceptionHandling([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// cplusplusExceptionHandling
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_cplusplusExceptionHandling([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// functionStart
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_functionStart([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// allocatesBasePointer
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_allocatesBasePointer([MarshalAs(UnmanagedType.Bool)] out bool pRetVal);
        /// <summary>
        /// type
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_type(out uint pRetVal);
        /// <summary>
        /// functionParent
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_functionParent(out VelraVik.UnrealScriptLanguageProvider.Dia.IDiaFrameData pRetVal);
        /// <summary>
        /// execute
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int execute(VelraVik.UnrealScriptLanguageProvider.Dia.IDiaStackWalkFrame frame);
    }
}

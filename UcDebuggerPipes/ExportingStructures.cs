/*
 * Integer command ids and watch kinds shared by both ends of the debugger pipes, plus two cdecl
 * callback signatures that unmanaged code can call: one with an id and a UTF-16 string, one with
 * an id, two 32-bit values and two strings.
 */
using System;
using System.Runtime.InteropServices;

namespace UcDebuggerPipes {
    /// <summary>
    /// Ids cross the pipes as integers; Receive casts them back, and Send expects 24 (Watches) as
    /// the first byte of a watch reply.
    /// </summary>
    public enum DebuggerCommands {
        ShowDllForm = 0,
        EditorCommand = 1,
        EditorLoadTextBuffer = 2,
        AddClassToHierarchy = 3,
        ClearHierarchy = 4,
        BuildHierarchy = 5,
        ClearWatch = 6,
        AddWatch = 7,
        SetCallback = 8,
        AddBreakpoint = 9,
        RemoveBreakpoint = 10,
        EditorGotoLine = 11,
        AddLineToLog = 12,
        EditorLoadClass = 13,
        CallStackClear = 14,
        CallStackAdd = 15,
        DebugWindowState = 16,
        ClearAWatch = 17,
        AddAWatch = 18,
        LockList = 19,
        UnlockList = 20,
        SetCurrentObjectName = 21,
        GameEnded = 22,
        ScriptList = 23,
        Watches = 24,
        SupportsDebugging = 25
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate UInt32 OnCommandToUC(Int32 commandId,
        [MarshalAs(UnmanagedType.LPWStr)]string commandText);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate UInt32 OnCommandToVS(Int32 commandId, UInt32 dword1, UInt32 dword2, string string1, string string2);

    /// <summary>
    /// Sent as one byte per entry in watch replies.
    /// </summary>
    public enum WatchType {
        Local = 0,
        Global = 1,
        User = 2
    }
}

/*
 * Describes a data breakpoint resolution by expression, function, image and flags. It writes these
 * into the interop struct as three BSTR pointers and a flags value in the four union members.
 */
namespace DebugBase
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Debugger.Interop;

    public class DebugBreakpointResolutionData : DebugBreakpointResolutionLocation
    {
        public DebugBreakpointResolutionData()
        {
        }

        public override DebugBreakpointType BreakpointType
        {
            get { return DebugBreakpointType.Data; }
        }

        public string Expression
        {
            get;
            set;
        }

        public string Function
        {
            get;
            set;
        }

        public string Image
        {
            get;
            set;
        }

        public DebugBreakpointResolutionDataFlags Flags
        {
            get;
            set;
        }

        public override void To_BP_RESOLUTION_LOCATION(out BP_RESOLUTION_LOCATION location)
        {
            base.To_BP_RESOLUTION_LOCATION(out location);
            // Each StringToBSTR allocates unmanaged memory, and a null property becomes a zero
            // pointer. From_BP_RESOLUTION_LOCATION frees all three pointers with FreeBSTR after
            // reading them.
            location.unionmember1 = Marshal.StringToBSTR(Expression);
            location.unionmember2 = Marshal.StringToBSTR(Function);
            location.unionmember3 = Marshal.StringToBSTR(Image);
            // The flags enum is stored by its raw numeric value and read back with the same cast.
            location.unionmember4 = (uint)Flags;
        }
    }
}

/*
 * Wraps a code context as a Code-type breakpoint resolution location. When it writes the interop
 * struct, the first union member holds a COM IUnknown pointer for the context, or a zero pointer
 * when there is no context.
 */
namespace DebugBase
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Debugger.Interop;

    public class DebugBreakpointResolutionCode : DebugBreakpointResolutionLocation
    {
        private readonly IDebugCodeContext2 _context;
        public DebugBreakpointResolutionCode(IDebugCodeContext2 context)
        {
            _context = context;
        }

        public override DebugBreakpointType BreakpointType
        {
            get { return DebugBreakpointType.Code; }
        }

        public IDebugCodeContext2 Context
        {
            get { return _context; }
        }

        public override void To_BP_RESOLUTION_LOCATION(out BP_RESOLUTION_LOCATION location)
        {
            base.To_BP_RESOLUTION_LOCATION(out location);
            if (Context == null)
            {
                location.unionmember1 = IntPtr.Zero;
                return;
            }
            // GetIUnknownForObject returns a pointer that already carries a reference.
            // From_BP_RESOLUTION_LOCATION calls Marshal.Release on the first union member after
            // reading it, which balances that reference.
            location.unionmember1 = Marshal.GetIUnknownForObject(Context);
        }
    }
}

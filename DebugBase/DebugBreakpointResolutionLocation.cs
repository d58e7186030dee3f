/*
 * Base for breakpoint resolution locations, converting between managed objects and the
 * BP_RESOLUTION_LOCATION interop struct in both directions. Reading dispatches on bpType to the
 * Code or Data subclass and releases the unmanaged data held in the struct. Writing starts in the
 * base method, which makes a fresh struct and sets bpType from the subclass's BreakpointType. Each
 * subclass then fills its own union members.
 */
namespace DebugBase
{
    using System;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Debugger.Interop;

    public abstract class DebugBreakpointResolutionLocation
    {
        /// <summary>
        /// Cast to uint and stored in bpType; From_BP_RESOLUTION_LOCATION compares bpType against
        /// the same casts to choose a subclass.
        /// </summary>
        public abstract DebugBreakpointType BreakpointType
        {
            get;
        }

        /// <summary>
        /// Consumes the struct: the code pointer is released and the data strings are freed in
        /// finally blocks. This happens even if construction throws, so the struct's pointers must
        /// not be used or freed again afterwards.
        /// </summary>
        public static DebugBreakpointResolutionLocation From_BP_RESOLUTION_LOCATION(BP_RESOLUTION_LOCATION location)
        {
            DebugBreakpointResolutionLocation result;
            if (location.bpType == (uint)DebugBreakpointType.Code)
            {
                try
                {
                    // The as cast yields null when the object does not implement
                    // IDebugCodeContext2, giving a resolution with a null context rather than an
                    // exception.
                    result = new DebugBreakpointResolutionCode(Marshal.GetObjectForIUnknown(location.unionmember1) as IDebugCodeContext2);
                }
                finally
                {
                    Marshal.Release(location.unionmember1);
                }
            }
            else if (location.bpType == (uint)DebugBreakpointType.Data)
            {
                try
                {
                    // Zero pointers become null properties instead of being read as strings.
                    result = new DebugBreakpointResolutionData
                    {
                        Expression = location.unionmember1 != IntPtr.Zero ? Marshal.PtrToStringBSTR(location.unionmember1) : null,
                        Function = location.unionmember2 != IntPtr.Zero ? Marshal.PtrToStringBSTR(location.unionmember2) : null,
                        Image = location.unionmember3 != IntPtr.Zero ? Marshal.PtrToStringBSTR(location.unionmember3) : null,
                        Flags = (DebugBreakpointResolutionDataFlags)location.unionmember4
                    };
                }
                finally
                {
                    Marshal.FreeBSTR(location.unionmember1);
                    Marshal.FreeBSTR(location.unionmember2);
                    Marshal.FreeBSTR(location.unionmember3);
                }
            }
            else
            {
                // Any other bpType is rejected, and in that case nothing in the struct is
                // released.
                throw new ArgumentException("Unknown breakpoint type", "location");
            }

            return result;
        }

        public virtual void To_BP_RESOLUTION_LOCATION(out BP_RESOLUTION_LOCATION location)
        {
            // A new struct starts with every union member zeroed, so subclasses set only the
            // members they use.
            location = new BP_RESOLUTION_LOCATION();
            location.bpType = (uint)BreakpointType;
        }
    }
}

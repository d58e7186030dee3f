/*
 * Plain holder for code context details (module URL, function, position and address strings), with
 * an enum_CONTEXT_INFO_FIELDS value in Fields.
 */
namespace DebugBase
{
    using Microsoft.VisualStudio.Debugger.Interop;

    public class DebugCodeContextInfo
    {

        public enum_CONTEXT_INFO_FIELDS Fields { get; set; }

        public string ModuleUrl { get; set; }

        public string Function { get; set; }

        public TEXT_POSITION Position { get; set; }

        public string Address { get; set; }

        public string AddressOffset { get; set; }

        public string AddressAbsolute { get; set; }

    }
}

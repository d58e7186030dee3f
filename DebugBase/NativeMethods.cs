using Microsoft.VisualStudio;

namespace DebugBase {
    /// <summary>
    /// The HRESULTs the debug classes return. Constants, DebugConstants and HRResult are the same
    /// values under the names the files use.
    /// </summary>
    internal class NativeMethods {
        public const int S_OK = VSConstants.S_OK;
        public const int S_FALSE = VSConstants.S_FALSE;
        public const int E_FAIL = VSConstants.E_FAIL;
        public const int E_NOTIMPL = VSConstants.E_NOTIMPL;
        public const int E_INVALIDARG = VSConstants.E_INVALIDARG;
    }

    internal sealed class Constants : NativeMethods {
    }

    internal sealed class DebugConstants : NativeMethods {
    }

    internal sealed class HRResult : NativeMethods {
    }
}

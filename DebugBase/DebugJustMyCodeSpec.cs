using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase
{
    /// <summary>
    /// Wraps a <see cref="JMC_CODE_SPEC"/> structure.
    /// </summary>
    public struct DebugJustMyCodeSpec
    {
        private JMC_CODE_SPEC _spec;

        /// <summary>
        /// Stores a copy of the structure, so later changes to the caller's JMC_CODE_SPEC are not
        /// seen here.
        /// </summary>
        public DebugJustMyCodeSpec(JMC_CODE_SPEC spec)
        {
            _spec = spec;
        }

        /// <summary>
        /// Gets whether the code is user code.
        /// </summary>
        public bool IsUserCode
        {
            // fIsUserCode is an integer flag. Any nonzero value counts as user code, not only 1.
            get { return _spec.fIsUserCode != 0; }
        }

        /// <summary>
        /// Gets the name of the module containing the code.
        /// </summary>
        public string ModuleName
        {
            get { return _spec.bstrModuleName; }
        }
    }
}

using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase
{
    /// <summary>
    /// Indicates a module was loaded, or that symbols for a module were loaded or unloaded.
    /// </summary>
    public class DebugModuleLoadEvent : DebugEventBase, IDebugModuleLoadEvent2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DebugModuleLoadEvent"/> class.
        /// </summary>
        public DebugModuleLoadEvent()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugModuleLoadEvent"/> class.
        /// </summary>
        /// <param name="module">An <see cref="IDebugModule2"/> object containing information about the module whose
        /// symbols have been loaded.</param>
        public DebugModuleLoadEvent(IDebugModule2 module)
            : this(module, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugModuleLoadEvent"/> class.
        /// </summary>
        /// <param name="module">An <see cref="IDebugModule2"/> object containing information about the module whose
        /// symbols have been loaded.</param>
        /// <param name="message">A string containing a message that the Debug Engine (DE) can include in the Output
        /// window when symbols are loaded. Can be <c>null</c>.</param>
        public DebugModuleLoadEvent(IDebugModule2 module, string message)
            : this(module, message, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugModuleLoadEvent"/> class.
        /// </summary>
        /// <param name="module">An <see cref="IDebugModule2"/> object containing information about the module whose
        /// symbols have been loaded.</param>
        /// <param name="message">A string containing a message that the Debug Engine (DE) can include in the Output
        /// window when symbols are loaded. Can be <c>null</c>.</param>
        /// <param name="unloading"><c>true</c> if symbols are being unloaded; otherwise <c>false</c>.</param>
        public DebugModuleLoadEvent(IDebugModule2 module, string message, bool unloading)
            : base(typeof(IDebugModuleLoadEvent2))
        {
            // Any argument may be null. With a null module, GetModule returns E_FAIL until Module
            // is assigned.
            Module = module;
            Message = message;
            Unloading = unloading;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugModuleLoadEvent"/> class.
        /// </summary>
        /// <param name="module">An <see cref="IDebugModule2"/> object containing information about the module whose
        /// symbols have been loaded.</param>
        /// <param name="message">A string containing a message that the Debug Engine (DE) can include in the Output
        /// window when symbols are loaded. Can be <c>null</c>.</param>
        /// <param name="unloading"><c>true</c> if symbols are being unloaded; otherwise <c>false</c>.</param>
        /// <param name="attributes">Flags that define attributes of this event.</param>
        public DebugModuleLoadEvent(IDebugModule2 module, string message, bool unloading, DebugEventAttributes attributes)
            : base(typeof(IDebugModuleLoadEvent2), attributes)
        {
            // Same assignments as the constructor above, but with caller-supplied event attributes
            // instead of the base default.
            Module = module;
            Message = message;
            Unloading = unloading;
        }

        /// <summary>
        /// Gets or sets the module that is being loaded or unloaded.
        /// </summary>
        public IDebugModule2 Module
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the message sent with the event.
        /// </summary>
        public string Message
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether the module is being unloaded.
        /// </summary>
        public bool Unloading
        {
            get;
            set;
        }

        /// <summary>
        /// Reads the properties at call time, so changes made after construction are reported.
        /// </summary>
        int IDebugModuleLoadEvent2.GetModule(out IDebugModule2 pModule, ref string pbstrDebugMessage, ref int pbLoad)
        {
            // All three values are written before the null check, so the message and the load flag
            // reach the caller even when E_FAIL is returned.
            pModule = Module;
            pbstrDebugMessage = Message;
            // pbLoad is the inverse of Unloading: 1 means symbols are loading and 0 means they are
            // unloading.
            pbLoad = (Unloading ? 0 : 1);

            if (pModule == null)
            {
                return Constants.E_FAIL;
            }

            return Constants.S_OK;
        }
    }
}

using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase
{
    /// <summary>
    /// Represents an event that includes text to be written to the Output window.
    /// </summary>
    public class DebugOutputStringEvent : DebugEventBase, IDebugOutputStringEvent2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DebugOutputStringEvent"/> class.
        /// </summary>
        /// <param name="text">The string to be written to the Output window.</param>
        public DebugOutputStringEvent(string text)
            : base(typeof(IDebugOutputStringEvent2), DebugEventAttributes.Asynchronous)
        {
            // This constructor always marks the event as Asynchronous. Use the other constructor
            // to choose different attributes.
            Text = text;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugOutputStringEvent"/> class.
        /// </summary>
        /// <param name="text">The string to be written to the Output window.</param>
        /// <param name="attributes">Flags that define attributes of this event.</param>
        public DebugOutputStringEvent(string text, DebugEventAttributes attributes)
            : base(typeof(IDebugOutputStringEvent2), attributes)
        {
            Text = text;
        }

        /// <summary>
        /// Gets or sets the string to be written to the Output window.
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        int IDebugOutputStringEvent2.GetString(out string pbstrString)
        {
            // Returns S_OK even when Text is null, in which case the null is passed through as the
            // output string.
            pbstrString = Text;
            return Constants.S_OK;
        }
    }
}

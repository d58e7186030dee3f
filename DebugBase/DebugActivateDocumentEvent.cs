/*
 * An event object that carries the document and document context to activate. It registers its
 * interface type with the base event and hands the stored values back through the interface
 * getters.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugActivateDocumentEvent : DebugEventBase, IDebugActivateDocumentEvent2 {
        public DebugActivateDocumentEvent(IDebugDocument2 document, IDebugDocumentContext2 context) : base(typeof(IDebugActivateDocumentEvent2)) {
            Document = document;
            Context = context;
        }

        public IDebugDocument2 Document { get; set; }
        public IDebugDocumentContext2 Context { get; set; }

        public int GetDocument(out IDebugDocument2 ppDoc) {
            ppDoc = Document;
            // Both getters return E_FAIL when the stored value is null, and they still pass the
            // null out.
            return (ppDoc == null) ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        public int GetDocumentContext(out IDebugDocumentContext2 ppDocContext) {
            ppDocContext = Context;
            return ppDocContext == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }
    }
}

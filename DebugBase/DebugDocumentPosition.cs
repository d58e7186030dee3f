/*
 * Settable document position passed across the debugger interop: a file name, an optional
 * document, and start and end TEXT_POSITION values returned by the IDebugDocumentPosition2
 * getters. An unset document or an empty file name makes the matching getter return E_FAIL, and
 * the containment test is not implemented.
 */
using System;
using Microsoft.VisualStudio.Debugger.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace DebugBase
{
    public class DebugDocumentPosition : IDebugDocumentPosition2
    {
        public IDebugDocument2 Document
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        public TEXT_POSITION Start
        {
            get;
            set;
        }

        public TEXT_POSITION End
        {
            get;
            set;
        }

        int IDebugDocumentPosition2.GetDocument(out IDebugDocument2 ppDoc)
        {
            ppDoc = Document;
            if (ppDoc == null)
            {
                return HRResult.E_FAIL;
            }
            return HRResult.S_OK;
        }

        int IDebugDocumentPosition2.GetFileName(out string pbstrFileName)
        {
            pbstrFileName = FileName;
            // The check is on FileName rather than the out value, so an empty string is written
            // out yet still reported as E_FAIL.
            if (String.IsNullOrEmpty(FileName))
            {
                return HRResult.E_FAIL;
            }
            return HRResult.S_OK;
        }

        int IDebugDocumentPosition2.GetRange(TEXT_POSITION[] pBegPosition, TEXT_POSITION[] pEndPosition)
        {
            // Null or empty arrays throw ArgumentNullException. Otherwise Start and End are copied
            // into the first element of each array, and if they were never set they copy out as
            // all-zero positions.
            if (pBegPosition == null || pBegPosition.Length == 0)
            {
                throw new ArgumentNullException("pBegPosition");
            }
            if (pEndPosition == null || pEndPosition.Length == 0)
            {
                throw new ArgumentNullException("pEndPosition");
            }
            pBegPosition[0] = Start;
            pEndPosition[0] = End;
            return HRResult.S_OK;
        }

        int IDebugDocumentPosition2.IsPositionInDocument(IDebugDocument2 pDoc)
        {
            // Returns E_NOTIMPL for any document passed, including null.
            return HRResult.E_NOTIMPL;
        }
    }
}

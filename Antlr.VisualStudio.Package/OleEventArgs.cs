/*
 * Event arguments that carry an OLE result code, which defaults to S_OK.
 */
using System;
using Microsoft.VisualStudio;

namespace Antlr.VisualStudio.Package
{
    public class OleEventArgs : EventArgs
    {
        public OleEventArgs()
        {
            OleResult = VSConstants.S_OK;
        }
        public OleEventArgs(int oleResult)
        { OleResult = oleResult; }
        public int OleResult { get; set; }
    }
}

/*
 * Describes where a stack frame's method bytecode lives by reusing UcDebugMemoryContext: CodeSize
 * and CodeAddress read back the base's Size and BaseOffset, and CurrentPosition adds the position
 * within that code. Module and Process are assigned after construction by code in the same
 * assembly, and GetModule and GetProcess fail with E_FAIL until they are.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
    using DebugBase;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Debugger.Interop;
    using System;

    public class UcDebugStackFrameContext : UcDebugMemoryContext, IDebugCodeContext2, IDebugMemoryContext2, IDebugCodeContext3
    {
        public IDebugModule2 Module { get; internal set; }
        public IDebugProcess2 Process { get; internal set; }
        public int CurrentPosition { get; set; }

        public UcDebugStackFrameContext(int codeSize, long codeAddress, int currentPosition, string name)
            : base(0, (ulong)codeAddress, (ulong)codeSize, "Method Bytecode")
        {
            this.CurrentPosition = currentPosition;
        }

        public int CodeSize
        {
            get
            {
                // Narrowing cast: a Size above int.MaxValue does not fit the int result.
                return (int)Size;
            }
        }
        public long CodeAddress
        {
            get
            {
                return (long)BaseOffset;
            }
        }

        public int GetDocumentContext(out IDebugDocumentContext2 ppSrcCxt)
        {
            ppSrcCxt = null;
            return VSConstants.E_NOTIMPL;
        }

        public int GetLanguageInfo(ref string pbstrLanguage, ref Guid pguidLanguage)
        {
            return VSConstants.E_NOTIMPL;
        }

        public int GetModule(out IDebugModule2 ppModule)
        {
            ppModule = Module;
            if (ppModule == null) return VSConstants.E_FAIL;
            return VSConstants.S_OK;
        }

        public int GetProcess(out IDebugProcess2 ppProcess)
        {
            ppProcess = Process;
            if (ppProcess == null) return VSConstants.E_FAIL;
            return VSConstants.S_OK;
        }
    }
}

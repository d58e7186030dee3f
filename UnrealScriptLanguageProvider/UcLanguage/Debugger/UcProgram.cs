/*
 * Models the UnrealScript program inside a debug process. It owns one thread, a module list, and
 * factories for code contexts, disassembly streams and memory views, which read through the
 * process's debugger interface. Threads simply yields the Thread property, so CreateThread has to
 * run first or the enumeration yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DebugBase;
using DebugBase.Extensions;

using Microsoft.VisualStudio.Debugger.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
  public sealed class UcProgram : DebugProgram
  {
    /// <summary>
    /// The same list backs the read-only Modules view and the internal, mutable ModuleList.
    /// </summary>
    private List<IDebugModule2> _modules;

    public UcProgram(IDebugProcess2 process)
      : base(process)
    {
      _modules = new List<IDebugModule2>();
    }

    public UcDebugThread Thread { get; private set; }
    /// <summary>
    /// The cast assumes the process given to the constructor is a UcDebugProcess; any other type
    /// throws InvalidCastException when this is read.
    /// </summary>
    public new UcDebugProcess Process { get { return (UcDebugProcess)base.Process; } }

    public override bool CanDetach { get { return Process.CanDetach; } }
    public override string EngineName { get { return "UnrealScript"; } }
    /// <summary>
    /// Uses the GUID of the UcDebugEngine type, so the program reports the same identity as its
    /// engine.
    /// </summary>
    public override Guid EngineId { get { return typeof(UcDebugEngine).GUID; } }
    public override IEnumerable<IDebugModule2> Modules { get { return _modules; } }
    internal IList<IDebugModule2> ModuleList { get { return _modules; } }
    public override IEnumerable<IDebugThread2> Threads
    {
      get
      {
        yield return Thread;
      }
    }

    /// <summary>
    /// Ignores the document position and always returns one context on the first module, or on a
    /// null module while the list is empty.
    /// </summary>
    protected override IEnumerable<IDebugCodeContext2> GetCodeContexts(IDebugDocumentPosition2 documentPosition)
    {
      return new IDebugCodeContext2[1]
      {
        new DebugContext
        {
          Module = _modules.FirstOrDefault(),
          Name = "My Code Context",
          Process = Process
        }
      };
    }

    /// <summary>
    /// Only stack-frame contexts carry the code range needed for disassembly; every other context
    /// gives null.
    /// </summary>
    protected override IDebugDisassemblyStream2 GetDisassemblyStream(enum_DISASSEMBLY_STREAM_SCOPE scope, IDebugCodeContext2 codeContext)
    {
      var context = codeContext as UcDebugStackFrameContext;
      if (context != null)
      {
        return new UcDebugDisassemblyStream(scope, context, Process.DebuggerInterface);
      }
      else
      {
        return null;
      }
    }

    public override IDebugMemoryBytes2 GetMemoryBytes()
    {
      // The memory view depends on a license feature check keyed by the process name; when the
      // check fails the caller gets null.
      if (!UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(Process.Name, 42)) { return null; }
      return new UcDebugMemoryBytes(Process.DebuggerInterface);
    }

    /// <summary>
    /// Replaces any earlier thread, starts it in the running state, and registers it with the base
    /// program.
    /// </summary>
    internal void CreateThread()
    {
      Thread = new UcDebugThread(EventSink, this, enum_THREADSTATE.THREADSTATE_RUNNING);
      base.CreateThread(Thread);
    }
  }
}

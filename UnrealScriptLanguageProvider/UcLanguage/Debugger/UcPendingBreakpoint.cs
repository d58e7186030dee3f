/*
 * Represents one breakpoint request that the UnrealScript debug engine binds in the running debug
 * process. Bind and Delete both find the program, taking the request's program first and the
 * engine's as a fallback, then its UcDebugProcess, and hand this breakpoint to that process. A
 * successful bind stores the single bound breakpoint. A failed bind becomes an error breakpoint,
 * which is kept and reported through the program's event sink. BoundBreakpoints, ErrorBreakpoints
 * and CanBind expose this state to the DebugBase base class.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
  #region Using Directives

  using System.Collections.Generic;
  using System.Linq;

  using DebugBase;
  using DebugBase.Extensions;

  using Microsoft.VisualStudio.Debugger.Interop;

  #endregion

  public class UcPendingBreakpoint : DebugPendingBreakpoint
  {
    /// <summary>
    /// Collects one entry per failed Bind call and is returned as ErrorBreakpoints; nothing here
    /// clears it, so errors from repeated binds add up.
    /// </summary>
    private List<IDebugErrorBreakpoint2> _errors;

    #region Constructors and Destructors
    public UcPendingBreakpoint(UcDebugEngine engine, IDebugBreakpointRequest2 request)
      : base(request)
    {
      Engine = engine;
      _errors = new List<IDebugErrorBreakpoint2>();
    }
    #endregion

    #region Properties
    public UcDebugEngine Engine { get; private set; }
    public UcProgram Program { get { return Engine.Program; } }
    /// <summary>
    /// Set only by a successful Bind and reset to null by Delete.
    /// </summary>
    public DebugBoundBreakpoint BoundBreakpoint { get; private set; }
    #endregion

    #region Methods
    /// <summary>
    /// Yields zero or one item, depending on whether a bind has succeeded.
    /// </summary>
    public override IEnumerable<IDebugBoundBreakpoint2> BoundBreakpoints
    {
      get
      {
        if (BoundBreakpoint != null)
        {
          yield return BoundBreakpoint;
        }
      }
    }

    public override IEnumerable<IDebugErrorBreakpoint2> ErrorBreakpoints
    {
      get
      {
        return _errors;
      }
    }

    /// <summary>
    /// An empty sequence means binding may go ahead; when the engine has no program yet, one error
    /// breakpoint with no details is yielded instead.
    /// </summary>
    public override IEnumerable<IDebugErrorBreakpoint2> CanBind
    {
      get
      {
        if (Program == null)
        {
          yield return new DebugErrorBreakpoint(null, null);
        }
      }
    }

    /// <summary>
    /// Throws InvalidOperationException when no program or UcDebugProcess can be found. A
    /// DebugBreakpointException from the process is not rethrown but recorded and reported, and
    /// BoundBreakpoint keeps its earlier value.
    /// </summary>
    public override void Bind()
    {
      var program = Request.GetProgram() as UcProgram;
      if (program == null)
      {
        program = Program;
      }

      if (program == null)
      {
        throw new System.InvalidOperationException();
      }

      var process = program.GetProcess() as UcDebugProcess;
      if (process == null)
      {
        throw new System.InvalidOperationException();
      }

      try
      {
        BoundBreakpoint = process.BindBreakpoint(this);
      }
      catch (DebugBreakpointException ex)
      {
        // The resolution takes the engine's Program and its first thread, or null if it has none,
        // even when the program came from the request.
        var errBp = new DebugErrorBreakpoint(ex.Breakpoint,
          new DebugErrorBreakpointResolution
          {
            BreakpointType = enum_BP_TYPE.BPT_CODE,
            Message = ex.Message,
            ErrorType = ex.ErrorType,
            Program = Program,
            Thread = Program.GetThreads().FirstOrDefault()
          });

        _errors.Add(errBp);
        program.EventSink.Callback.OnBreakpointError(errBp, Engine, Program);
      }
    }

    /// <summary>
    /// Uses the same program and process lookup as Bind, and removes the breakpoint from the
    /// process before clearing local state and calling the base Delete.
    /// </summary>
    public override void Delete()
    {
      var program = Request.GetProgram() as UcProgram;
      if (program == null)
      {
        program = Program;
      }

      if (program == null)
      {
        throw new System.InvalidOperationException();
      }

      var process = program.GetProcess() as UcDebugProcess;
      if (process == null)
      {
        throw new System.InvalidOperationException();
      }

      process.DeleteBreakpoint(this);

      BoundBreakpoint = null;
      base.Delete();
    }
    #endregion
  }
}

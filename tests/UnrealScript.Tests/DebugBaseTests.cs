/*
 * Exercises the DebugBase library's Visual Studio debugger (AD7) classes through their interop
 * interfaces, using small subclasses that override only what each test needs. A Recorder stands in
 * for Visual Studio's side and queues every event it is handed, so a test can read the events back
 * in the order they were raised. Tests that check thread or expression events first attach a test
 * Engine to a Program through the Attach helper and drain the attach events, so that later reads
 * see only the events under test. The other facts cover breakpoint binding and states, port
 * connection points, frame info flags, run control through a process, registry metrics and
 * document names.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using DebugBase;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Xunit;

namespace UnrealScript.Tests {
    public class DebugBaseTests {
        // An interop object the test only hands around: every call on it fails.
        class Opaque : RealProxy {
            Opaque(Type type) : base(type) {
            }
            public static T Of<T>() {
                // Returns a transparent proxy typed as T whose calls all land in Invoke, so a test
                // can pass the object around and check it by identity with Assert.Same without
                // implementing the interface.
                return (T)new Opaque(typeof(T)).GetTransparentProxy();
            }
            public override IMessage Invoke(IMessage msg) {
                // The exception carries the method name, so a test that touches the object
                // unexpectedly shows which member was called.
                throw new NotSupportedException(((IMethodCallMessage)msg).MethodName);
            }
        }

        /// <summary>
        /// One recorded event; port events leave Engine and Thread null and Attributes zero,
        /// because that callback has no such arguments.
        /// </summary>
        class Raised {
            public IDebugEngine2 Engine;
            public IDebugProgram2 Program;
            public IDebugThread2 Thread;
            public IDebugEvent2 Event;
            public Guid Riid;
            public uint Attributes;
        }

        // Visual Studio's side of the events: the SDM callback and a port-event sink.
        class Recorder : IDebugEventCallback2, IDebugPortEvents2 {
            /// <summary>
            /// A blocking queue, so Next can wait for an event that arrives after the call that
            /// triggered it has returned.
            /// </summary>
            public readonly BlockingCollection<Raised> Events = new BlockingCollection<Raised>();
            /// <summary>
            /// The SDM callback keeps every argument except the process.
            /// </summary>
            public int Event(IDebugEngine2 pEngine, IDebugProcess2 pProcess, IDebugProgram2 pProgram, IDebugThread2 pThread, IDebugEvent2 pEvent, ref Guid riidEvent, uint dwAttrib) {
                Events.Add(new Raised { Engine = pEngine, Program = pProgram, Thread = pThread, Event = pEvent, Riid = riidEvent, Attributes = dwAttrib });
                return VSConstants.S_OK;
            }
            public int Event(IDebugCoreServer2 pServer, IDebugPort2 pPort, IDebugProcess2 pProcess, IDebugProgram2 pProgram, IDebugEvent2 pEvent, ref Guid riidEvent) {
                Events.Add(new Raised { Program = pProgram, Event = pEvent, Riid = riidEvent });
                return VSConstants.S_OK;
            }
            /// <summary>
            /// Takes the oldest queued event, waiting up to ten seconds before the test fails with
            /// "no event raised"; the default queue is first-in first-out, so successive calls
            /// return events in the order they were raised.
            /// </summary>
            public Raised Next() {
                Raised raised;
                Assert.True(Events.TryTake(out raised, 10000), "no event raised");
                return raised;
            }
        }

        /// <summary>
        /// The fixed GUID gives typeof(Engine).GUID a known value, which Program reports as its
        /// EngineId and which the run-control test expects the process's Attach override to
        /// receive.
        /// </summary>
        [System.Runtime.InteropServices.Guid("5A1D1C52-6F3B-4C55-9A0B-2D0B5E1F7C11")]
        class Engine : DebugEngine {
            /// <summary>
            /// Returned from the Attach override; the first test sets it to false and then gets
            /// only two events, with no load-complete event.
            /// </summary>
            public bool Loaded = true;
            public override bool Attach(IDebugProgram2 program, IDebugProgramNode2 programNode, DebugEventManager eventManager, enum_ATTACH_REASON reason) {
                return Loaded;
            }
            /// <summary>
            /// Every call makes a new test breakpoint around the request, which the tests pass as
            /// null.
            /// </summary>
            public override IDebugPendingBreakpoint2 CreatePendingBreakpoint(IDebugBreakpointRequest2 request) {
                return new PendingBreakpoint(request);
            }
        }

        // Binds the way the engine's breakpoint does: a bound breakpoint, or an error breakpoint.
        class PendingBreakpoint : DebugPendingBreakpoint {
            /// <summary>
            /// Both lists are public and are also what the overrides below expose, so a test can
            /// compare enumerated items with them by identity.
            /// </summary>
            public readonly List<IDebugBoundBreakpoint2> Bound = new List<IDebugBoundBreakpoint2>();
            public readonly List<IDebugErrorBreakpoint2> Errors = new List<IDebugErrorBreakpoint2>();
            public bool Bindable = true;
            public PendingBreakpoint(IDebugBreakpointRequest2 request) : base(request) {
            }
            public override IEnumerable<IDebugBoundBreakpoint2> BoundBreakpoints { get { return Bound; } }
            public override IEnumerable<IDebugErrorBreakpoint2> ErrorBreakpoints { get { return Errors; } }
            /// <summary>
            /// Yields an error breakpoint only when binding is off; the tests expect S_OK with a
            /// null enumerator when nothing is yielded, and S_FALSE with a count of one otherwise.
            /// </summary>
            public override IEnumerable<IDebugErrorBreakpoint2> CanBind {
                get {
                    if (!Bindable)
                        yield return new DebugErrorBreakpoint(this, null);
                }
            }
            /// <summary>
            /// Adds a bound breakpoint that starts enabled and points back to this pending
            /// breakpoint, or an error breakpoint when binding is off.
            /// </summary>
            public override void Bind() {
                if (Bindable)
                    Bound.Add(new DebugBoundBreakpoint { PendingBreakpoint = this, State = enum_BP_STATE.BPS_ENABLED });
                else
                    Errors.Add(new DebugErrorBreakpoint(this, null));
            }
        }

        /// <summary>
        /// Wraps the current operating-system process, so the physical process id it reports can be
        /// compared with the test's own; Calls logs each override call in order.
        /// </summary>
        class Process : DebugProcess {
            public readonly List<string> Calls = new List<string>();
            public Process() : base(System.Diagnostics.Process.GetCurrentProcess(), null) {
            }
            protected override AttachError Attach(Guid debugEngine) {
                Calls.Add("Attach " + debugEngine);
                return AttachError.Success;
            }
            /// <summary>
            /// Logs "all" for a null thread; Program.Execute is expected to produce "Execute all".
            /// </summary>
            protected override void Execute(IDebugThread2 thread) {
                Calls.Add("Execute " + (thread == null ? "all" : "thread"));
            }
        }

        class Program : DebugProgram {
            public Program(IDebugProcess2 process) : base(process) {
            }
            public override string EngineName { get { return "Test"; } }
            /// <summary>
            /// Taken from the Engine type's fixed GUID.
            /// </summary>
            public override Guid EngineId { get { return typeof(Engine).GUID; } }
            protected override IEnumerable<IDebugCodeContext2> GetCodeContexts(IDebugDocumentPosition2 documentPosition) {
                yield break;
            }
            protected override IDebugDisassemblyStream2 GetDisassemblyStream(enum_DISASSEMBLY_STREAM_SCOPE scope, IDebugCodeContext2 codeContext) {
                return null;
            }
            // As the engine's program starts and ends its thread.
            public void Start(IDebugThread2 thread) {
                CreateThread(thread);
            }
            public void End(IDebugThread2 thread, int exitCode) {
                DestroyThread(thread, exitCode);
            }
        }

        /// <summary>
        /// Thread id 1, always reported as stopped, with the frames a test adds to Frames.
        /// </summary>
        class Thread : DebugThread {
            public readonly List<DebugStackFrame> Frames = new List<DebugStackFrame>();
            public Thread(DebugEventManager eventSink, IDebugProgram2 program) : base(eventSink, program, 1) {
            }
            public override enum_THREADSTATE State { get { return enum_THREADSTATE.THREADSTATE_STOPPED; } }
            public override IEnumerable<DebugStackFrame> EnumFrameInfo(enum_FRAMEINFO_FLAGS fieldSpec, uint radix) {
                return Frames;
            }
        }

        class Frame : DebugStackFrame {
            public Frame(IDebugThread2 thread, string function, string language, ulong addressMin, ulong addressMax) {
                Thread = thread;
                FunctionName = function;
                Language = language;
                AddressMin = addressMin;
                AddressMax = addressMax;
            }
        }

        /// <summary>
        /// Result is an opaque proxy, so the tests check only that the completion event carries
        /// this same object.
        /// </summary>
        class Expression : DebugExpression {
            public readonly IDebugProperty2 Result = Opaque.Of<IDebugProperty2>();
            public bool TimesOut;
            public Expression(IDebugStackFrame2 frame, IDebugEngine2 engine) : base(frame, engine, "Health", 10) {
            }
            /// <summary>
            /// Only the asynchronous path returns Result; TimesOut throws instead, so the test can
            /// check how a failed evaluation is reported.
            /// </summary>
            protected override IDebugProperty2 Evaluate(bool isAsync, enum_EVALFLAGS90 flags, int timeoutMilliseconds) {
                if (TimesOut)
                    throw new TimeoutException();
                return isAsync ? Result : null;
            }
        }

        /// <summary>
        /// LaunchSuspended returns null; only Raise is used.
        /// </summary>
        class Port : DebugPort {
            public Port() : base(null, null) {
            }
            protected override IDebugProcess2 LaunchSuspended(string executable, string arguments, string workingDirectory, string environment, uint stdin, uint stdout, uint stderr) {
                return null;
            }
            /// <summary>
            /// Sends the event to the advised sinks with a null process and program.
            /// </summary>
            public void Raise(DebugEventBase ev) {
                OnPortEvent(this, null, null, ev);
            }
        }

        /// <summary>
        /// Supplies only a file name; the base class derives the document name from it.
        /// </summary>
        class DocumentContext : DebugDocumentContext {
            readonly string _fileName;
            public DocumentContext(string fileName) {
                _fileName = fileName;
            }
            public override string FileName { get { return _fileName; } }
        }

        // The engine attached to one program, as the SDM does it.
        static Program Attach(Engine engine, Recorder recorder) {
            var program = new Program(null);
            ((IDebugEngine2)engine).Attach(new IDebugProgram2[] { program }, new IDebugProgramNode2[1], 1, recorder, enum_ATTACH_REASON.ATTACH_REASON_LAUNCH);
            return program;
        }

        /// <summary>
        /// Empties the queue without waiting, so the next Next sees only events raised after this
        /// call.
        /// </summary>
        static void Drain(Recorder recorder) {
            Raised raised;
            while (recorder.Events.TryTake(out raised)) {
            }
        }

        /// <summary>
        /// Asks for one item more than count, so a correct enumerator must return S_FALSE for
        /// fetching fewer than requested; for count 2 it asks for 3 and keeps the first 2. fetched
        /// is passed by value into the lambda, so the reported fetch count is not checked.
        /// </summary>
        static List<T> Drain<T>(Func<uint, T[], uint, int> next, uint count) {
            var items = new T[count + 1];
            uint fetched = 0;
            Assert.Equal(VSConstants.S_FALSE, next((uint)items.Length, items, fetched));
            return items.Take((int)count).ToList();
        }

        [Fact]
        public void AttachRaisesEngineProgramAndLoadEventsWithTheirGuidAndAttributes() {
            var engine = new Engine();
            var recorder = new Recorder();
            var program = Attach(engine, recorder);

            // Attach raises engine-create, program-create and load-complete in that order; the
            // queue returns them that way.
            var created = recorder.Next();
            Assert.Equal(typeof(IDebugEngineCreateEvent2).GUID, created.Riid);
            Assert.Equal(0u, created.Attributes);
            IDebugEngine2 createdEngine;
            ((IDebugEngineCreateEvent2)created.Event).GetEngine(out createdEngine);
            Assert.Same(engine, createdEngine);

            var programCreated = recorder.Next();
            Assert.Equal(typeof(IDebugProgramCreateEvent2).GUID, programCreated.Riid);
            Assert.Same(program, programCreated.Program);

            var loaded = recorder.Next();
            Assert.Equal(typeof(IDebugLoadCompleteEvent2).GUID, loaded.Riid);
            // The load-complete event is a synchronous stop, and the event object reports the same
            // attributes that were passed to the callback.
            Assert.Equal((uint)DebugEventAttributes.SyncStop, loaded.Attributes);
            uint attributes;
            loaded.Event.GetAttributes(out attributes);
            Assert.Equal(loaded.Attributes, attributes);
            Assert.Same(engine, loaded.Engine);

            // With the Attach override returning false, the engine-create and program-create
            // events still come but nothing follows them.
            engine.Loaded = false;
            Attach(engine, recorder);
            recorder.Next();
            recorder.Next();
            Assert.Equal(0, recorder.Events.Count);
        }

        [Fact]
        public void ThreadEventsCarryTheThreadAndItsProgram() {
            var recorder = new Recorder();
            var engine = new Engine();
            var program = Attach(engine, recorder);
            // Drops the three attach events, so the next read is the thread-create event.
            Drain(recorder);
            var thread = new Thread(program.EventSink, program);
            bool created = false;
            thread.Created += (sender, e) => created = true;
            var seen = new List<object>();
            program.ThreadCreated += (sender, e) => seen.Add(sender);
            // The destroy handler records the exit code rather than the sender, so seen ends up as
            // the thread followed by -1.
            program.ThreadDestroyed += (sender, e) => seen.Add(e.ExitCode);

            program.Start(thread);
            var raised = recorder.Next();
            Assert.Equal(typeof(IDebugThreadCreateEvent2).GUID, raised.Riid);
            Assert.Same(thread, raised.Thread);
            Assert.Same(program, raised.Program);
            Assert.True(created);

            program.End(thread, -1);
            raised = recorder.Next();
            Assert.Equal(typeof(IDebugThreadDestroyEvent2).GUID, raised.Riid);
            uint exitCode;
            ((IDebugThreadDestroyEvent2)raised.Event).GetExitCode(out exitCode);
            // The -1 exit code comes through the event as uint.MaxValue, its unsigned bit pattern,
            // while the program's own event keeps -1.
            Assert.Equal(uint.MaxValue, exitCode);
            Assert.Equal(new object[] { thread, -1 }, seen);
        }

        [Fact]
        public void PendingBreakpointBindsAndEnumeratesItsBoundBreakpoints() {
            IDebugPendingBreakpoint2 pending;
            // Goes through the engine's interface, which calls the CreatePendingBreakpoint
            // override with a null request.
            Assert.Equal(VSConstants.S_OK, ((IDebugEngine2)new Engine()).CreatePendingBreakpoint(null, out pending));

            IEnumDebugErrorBreakpoints2 errors;
            Assert.Equal(VSConstants.S_OK, pending.CanBind(out errors));
            // With no error breakpoints, CanBind hands back no enumerator at all rather than an
            // empty one.
            Assert.Null(errors);
            Assert.Equal(VSConstants.S_OK, pending.Bind());

            IEnumDebugBoundBreakpoints2 bound;
            Assert.Equal(VSConstants.S_OK, pending.EnumBoundBreakpoints(out bound));
            uint count;
            bound.GetCount(out count);
            Assert.Equal(1u, count);
            var items = Drain<IDebugBoundBreakpoint2>((n, a, f) => bound.Next(n, a, ref f), count);
            Assert.Same(((PendingBreakpoint)pending).Bound[0], items[0]);
            IDebugPendingBreakpoint2 owner;
            items[0].GetPendingBreakpoint(out owner);
            // The bound breakpoint reports the pending breakpoint that bound it.
            Assert.Same(pending, owner);
        }

        [Fact]
        public void UnbindableBreakpointReportsAndEnumeratesItsErrors() {
            var pending = new PendingBreakpoint(null) { Bindable = false };
            var ipending = (IDebugPendingBreakpoint2)pending;

            IEnumDebugErrorBreakpoints2 errors;
            // S_FALSE signals that the breakpoint can't bind; the enumerator holds the single
            // error yielded by CanBind.
            Assert.Equal(VSConstants.S_FALSE, ipending.CanBind(out errors));
            uint count;
            errors.GetCount(out count);
            Assert.Equal(1u, count);

            ipending.Bind();
            // After Bind, the error list holds the error breakpoint that Bind added, which is the
            // item enumerated here.
            Assert.Equal(VSConstants.S_OK, ipending.EnumErrorBreakpoints(enum_BP_ERROR_TYPE.BPET_ALL, out errors));
            var items = Drain<IDebugErrorBreakpoint2>((n, a, f) => errors.Next(n, a, ref f), 1);
            Assert.Same(pending.Errors[0], items[0]);
            IEnumDebugBoundBreakpoints2 bound;
            ipending.EnumBoundBreakpoints(out bound);
            bound.GetCount(out count);
            // A failed bind leaves the bound enumeration empty.
            Assert.Equal(0u, count);
        }

        [Fact]
        public void EnableAndDisableChangeTheBreakpointStates() {
            var pending = new PendingBreakpoint(null);
            var ipending = (IDebugPendingBreakpoint2)pending;
            var state = new PENDING_BP_STATE_INFO[1];
            ipending.GetState(state);
            // A new pending breakpoint starts disabled until Enable(1).
            Assert.Equal(enum_PENDING_BP_STATE.PBPS_DISABLED, state[0].state);
            ipending.Enable(1);
            Assert.Equal(enum_PENDING_BP_STATE.PBPS_ENABLED, pending.State);

            ipending.Bind();
            var bound = pending.Bound[0];
            var boundState = new enum_BP_STATE[1];
            // Enable(0) disables the bound breakpoint, which started enabled.
            Assert.Equal(VSConstants.S_OK, bound.Enable(0));
            bound.GetState(boundState);
            Assert.Equal(enum_BP_STATE.BPS_DISABLED, boundState[0]);
            bound.Enable(1);
            bound.GetState(boundState);
            Assert.Equal(enum_BP_STATE.BPS_ENABLED, boundState[0]);

            Assert.Equal(VSConstants.S_OK, bound.Delete());
            // Once deleted, the bound breakpoint refuses Enable and stays in the deleted state.
            Assert.NotEqual(VSConstants.S_OK, bound.Enable(1));
            bound.GetState(boundState);
            Assert.Equal(enum_BP_STATE.BPS_DELETED, boundState[0]);

            ipending.Delete();
            Assert.Equal(enum_PENDING_BP_STATE.PBPS_DELETED, pending.State);
            // A deleted pending breakpoint throws on Enable instead of returning an error code.
            Assert.Throws<DebugBreakpointDeletedException>(() => ipending.Enable(1));
        }

        [Fact]
        public void PortRaisesEventsToAdvisedSinksUntilUnadvise() {
            var port = new Port();
            var sink = new Recorder();
            // The port offers its events through the standard COM connection-point pattern; the
            // sink is advised for IDebugPortEvents2.
            var container = (IConnectionPointContainer)port;
            IConnectionPoint point;
            Guid iid = typeof(IDebugPortEvents2).GUID;
            container.FindConnectionPoint(ref iid, out point);
            uint cookie;
            point.Advise(sink, out cookie);

            var ev = new DebugProcessDestroyEvent();
            port.Raise(ev);
            var raised = sink.Next();
            // The sink receives the very event object raised, with that event interface's GUID.
            Assert.Same(ev, raised.Event);
            Assert.Equal(typeof(IDebugProcessDestroyEvent2).GUID, raised.Riid);

            point.Unadvise(cookie);
            port.Raise(new DebugProcessDestroyEvent());
            Assert.Equal(0, sink.Events.Count);
            // After Unadvise the sink gets nothing; a second Unadvise with the same cookie throws,
            // and so does asking for a connection point for any other interface.
            Assert.ThrowsAny<Exception>(() => point.Unadvise(cookie));
            Guid other = typeof(IDebugEventCallback2).GUID;
            Assert.ThrowsAny<Exception>(() => container.FindConnectionPoint(ref other, out point));
        }

        [Fact]
        public void FrameInfoMarksOnlyTheFieldsTheFrameHas() {
            var program = new Program(null);
            var thread = new Thread(new DebugEventManager(new Recorder(), new Engine()), program);
            // AddressMax below AddressMin, so this frame's stack range should not be reported as
            // valid.
            thread.Frames.Add(new Frame(thread, "Tick", "UnrealScript", 0x1000, 0x0FFF));
            thread.Frames.Add(new Frame(thread, null, null, 0x1000, 0x1010));

            IEnumDebugFrameInfo2 frames;
            // The request asks for function name and stack range only; the valid-field flags below
            // show what each frame actually filled in.
            Assert.Equal(VSConstants.S_OK, ((IDebugThread2)thread).EnumFrameInfo(enum_FRAMEINFO_FLAGS.FIF_FUNCNAME | enum_FRAMEINFO_FLAGS.FIF_STACKRANGE, 10, out frames));
            var infos = Drain<FRAMEINFO>((n, a, f) => frames.Next(n, a, ref f), 2);

            var first = infos[0].m_dwValidFields;
            Assert.Equal("Tick", infos[0].m_bstrFuncName);
            // Language and frame are marked valid although they were not requested, while the
            // inverted stack range and the return type are not.
            Assert.True(first.HasFlag(enum_FRAMEINFO_FLAGS.FIF_FUNCNAME) && first.HasFlag(enum_FRAMEINFO_FLAGS.FIF_LANGUAGE) && first.HasFlag(enum_FRAMEINFO_FLAGS.FIF_FRAME));
            Assert.False(first.HasFlag(enum_FRAMEINFO_FLAGS.FIF_STACKRANGE) || first.HasFlag(enum_FRAMEINFO_FLAGS.FIF_RETURNTYPE));
            Assert.Same(thread.Frames[0], infos[0].m_pFrame);

            var second = infos[1].m_dwValidFields;
            // A null function name is left unmarked, and the ordered range 0x1000 to 0x1010 is
            // reported.
            Assert.False(second.HasFlag(enum_FRAMEINFO_FLAGS.FIF_FUNCNAME));
            Assert.True(second.HasFlag(enum_FRAMEINFO_FLAGS.FIF_STACKRANGE));
            Assert.Equal(0x1010ul, infos[1].m_addrMax);
        }

        [Fact]
        public void ExpressionEvaluatesAsynchronouslyAndRaisesTheCompletionEvent() {
            var recorder = new Recorder();
            var engine = new Engine();
            var program = Attach(engine, recorder);
            Drain(recorder);
            var thread = new Thread(program.EventSink, program);
            var expression = new Expression(new Frame(thread, "Tick", null, 0, 0), engine);

            // A null callback, so the completion event goes through the engine's event sink, and
            // the attached program and the frame's thread come with it.
            Assert.Equal(VSConstants.S_OK, ((IDebugExpression2)expression).EvaluateAsync(0, null));
            var raised = recorder.Next();
            Assert.Equal(typeof(IDebugExpressionEvaluationCompleteEvent2).GUID, raised.Riid);
            Assert.Same(thread, raised.Thread);
            Assert.Same(program, raised.Program);
            var complete = (IDebugExpressionEvaluationCompleteEvent2)raised.Event;
            IDebugProperty2 result;
            IDebugExpression2 evaluated;
            Assert.Equal(VSConstants.S_OK, complete.GetResult(out result));
            complete.GetExpression(out evaluated);
            Assert.Same(expression.Result, result);
            Assert.Same(expression, evaluated);

            // An evaluation that fails still completes, with no result.
            expression.TimesOut = true;
            Assert.Equal(VSConstants.S_OK, ((IDebugExpression2)expression).EvaluateAsync(0, null));
            complete = (IDebugExpressionEvaluationCompleteEvent2)recorder.Next().Event;
            // A failed evaluation still raises a completion event, whose GetResult returns a
            // failure code and a null result.
            Assert.NotEqual(VSConstants.S_OK, complete.GetResult(out result));
            Assert.Null(result);

            // With no engine sink, the caller's callback is needed.
            Assert.Equal(VSConstants.E_INVALIDARG, ((IDebugExpression2)new Expression(null, null)).EvaluateAsync(0, null));
        }

        [Fact]
        public void ProgramRunControlGoesThroughTheProcess() {
            var process = new Process();
            var engine = new Engine();
            // Attaching with an event manager passes the manager's engine GUID, taken from
            // Engine's fixed attribute, to the Attach override.
            Assert.Equal(AttachError.Success, process.Attach(new DebugEventManager(new Recorder(), engine)));
            Assert.Equal("Attach " + typeof(Engine).GUID, process.Calls[0]);

            var program = new Program(process);
            // A program made from a process uses the process's event sink, and its Execute goes
            // through the process with no thread.
            Assert.Same(process.EventSink, program.EventSink);
            Assert.Equal(VSConstants.S_OK, ((IDebugProgram2)program).Execute());
            Assert.Equal("Execute all", process.Calls[1]);

            var pid = new AD_PROCESS_ID[1];
            ((IDebugProcess2)process).GetPhysicalProcessId(pid);
            // The process wraps the current process, so the physical id must equal this test's own
            // process id.
            Assert.Equal((uint)System.Diagnostics.Process.GetCurrentProcess().Id, pid[0].dwProcessId);
        }

        [Fact]
        public void NumericMetricsReadTheRegistrysDwords() {
            // A fresh GUID gives the metric a section of its own, and the finally block deletes
            // the whole key again.
            var section = Guid.NewGuid();
            string path = @"Software\Microsoft\VisualStudio\9.0\AD7Metrics\Engine\" + section.ToString("B");
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path))
                key.SetValue("Count", unchecked((int)0xFFFFFFFE), Microsoft.Win32.RegistryValueKind.DWord);
            try {
                Assert.Equal(0xFFFFFFFEu, DebugHelper.GetMetricUInt32(null, MetricTypes.DebugEngine, section, "Count", null));
            } finally {
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(path);
            }
        }

        [Fact]
        public void DocumentNamesAreNotPercentEscaped() {
            string name;
            var context = (IDebugDocumentContext2)new DocumentContext("/game/Classes/My Class.uc");
            Assert.Equal(VSConstants.S_OK, context.GetName(enum_GETNAME_TYPE.GN_NAME, out name));
            // The name drops the folder and the .uc extension and keeps the space as it is, not
            // escaped as %20.
            Assert.Equal("My Class", name);
        }
    }
}

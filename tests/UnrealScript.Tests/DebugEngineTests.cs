using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using DebugBase.Extensions;
using Microsoft.VisualStudio.Debugger.Interop;
using Microsoft.VisualStudio.Shell;
using StandInGame;
using VelraVik.UnrealScriptLanguageProvider;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger;
using Xunit;

namespace UnrealScript.Tests {
    // The debug engine (UcLanguage/Debugger) driven as Visual Studio's session debug manager drives it:
    // the port supplier's port starts the stand-in game (stubs/game) and lists its process, the engine attaches
    // to its program, and the test takes the events the engine sends to the host's callback.
    public class DebugEngineTests {
        // The host's event callback: keeps every event with the thread it came with.
        class Callback : IDebugEventCallback2 {
            public readonly BlockingCollection<Tuple<IDebugEvent2, IDebugThread2>> Events = new BlockingCollection<Tuple<IDebugEvent2, IDebugThread2>>();
            public readonly List<string> Seen = new List<string>();
            public int Event(IDebugEngine2 engine, IDebugProcess2 process, IDebugProgram2 program, IDebugThread2 thread, IDebugEvent2 debugEvent, ref Guid riidEvent, uint attributes) {
                Events.Add(Tuple.Create(debugEvent, thread));
                return VSConstants.S_OK;
            }
            public Tuple<IDebugEvent2, IDebugThread2> WaitFor<T>() {
                Tuple<IDebugEvent2, IDebugThread2> item;
                while (Events.TryTake(out item, 30000)) {
                    Seen.Add(item.Item1.GetType().Name);
                    if (item.Item1 is T)
                        return item;
                }
                throw new TimeoutException(typeof(T).Name + " not seen; seen: " + string.Join(", ", Seen));
            }
        }

        // The editor's side of a line breakpoint: a document position and the request that carries it.
        class DocumentPosition : IDebugDocumentPosition2 {
            readonly string _file;
            readonly uint _line;
            public DocumentPosition(string file, uint line) { _file = file; _line = line; }
            public int GetFileName(out string name) { name = _file; return VSConstants.S_OK; }
            public int GetDocument(out IDebugDocument2 document) { document = null; return VSConstants.E_NOTIMPL; }
            public int IsPositionInDocument(IDebugDocument2 document) { return VSConstants.E_NOTIMPL; }
            public int GetRange(TEXT_POSITION[] begin, TEXT_POSITION[] end) {
                begin[0].dwLine = end[0].dwLine = _line;
                return VSConstants.S_OK;
            }
        }

        class BreakpointRequest : IDebugBreakpointRequest2 {
            readonly DocumentPosition _position;
            readonly IDebugProgram2 _program;
            public BreakpointRequest(DocumentPosition position, IDebugProgram2 program) { _position = position; _program = program; }
            public int GetLocationType(enum_BP_LOCATION_TYPE[] type) { type[0] = enum_BP_LOCATION_TYPE.BPLT_CODE_FILE_LINE; return VSConstants.S_OK; }
            public int GetRequestInfo(enum_BPREQI_FIELDS fields, BP_REQUEST_INFO[] info) {
                // The engine takes over (and releases) the position's pointer on each read, as from the SDM.
                info[0].bpLocation.bpLocationType = (uint)enum_BP_LOCATION_TYPE.BPLT_CODE_FILE_LINE;
                info[0].bpLocation.unionmember2 = Marshal.GetIUnknownForObject(_position);
                info[0].pProgram = _program;
                return VSConstants.S_OK;
            }
        }

        static string Root() {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "UnrealScript.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }

        // Every user without an activated licence has a manager that refuses every feature; the test gives the
        // package one, by its own call, as Initialize would.
        static void RefuseEveryLicence() {
            var managerType = typeof(UnrealScriptLanguageProviderPackage).Assembly.GetType("VelraVik.UnrealScriptLanguageProvider.Licensing.LicenseManager");
            var manager = Activator.CreateInstance(managerType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { true }, null);
            typeof(UnrealScriptLanguageProviderPackage).GetProperty("LicenseManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, manager);
        }

        class Session {
            public IDebugPort2 Port;
            public UcDebugProcess Process;
            public IDebugProgram2 Program;
            public UcDebugEngine Engine;
            public Callback Callback = new Callback();
        }

        static IDebugPort2 DefaultPort() {
            IEnumDebugPorts2 ports;
            Assert.Equal(VSConstants.S_OK, ((IDebugPortSupplier2)new UcDebugPortSupplier()).EnumPorts(out ports));
            var port = new IDebugPort2[1];
            uint fetched = 0;
            ports.Next(1, port, ref fetched);
            return port[0];
        }

        // F5 as Visual Studio does it: the port launches the game, and the session attaches to it.
        static Session Launch() {
            var session = new Session { Port = DefaultPort() };
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandInGame.exe");
            IDebugProcess2 launched;
            Assert.Equal(VSConstants.S_OK, ((IDebugPortEx2)session.Port).LaunchSuspended(exe, "-classes \"" + Path.Combine(Root(), "example", "Src") + "\"",
                Path.GetDirectoryName(exe), null, 0, 0, 0, out launched));
            session.Process = (UcDebugProcess)launched;
            return Attach(session, session.Process.Process.Id);
        }

        // The port's process list shows the game once its pipe is up, and the engine attaches to the process's program.
        static Session Attach(Session session, int pid) {
            IDebugProcess2 listed = null;
            for (var i = 0; i < 300 && listed == null; i++) {
                System.Threading.Thread.Sleep(100);
                IEnumDebugProcesses2 processes;
                session.Port.EnumProcesses(out processes);
                var all = new IDebugProcess2[256];
                uint count = 0;
                processes.Next((uint)all.Length, all, ref count);
                listed = all.Take((int)count).FirstOrDefault(p => {
                    var id = new AD_PROCESS_ID[1];
                    p.GetPhysicalProcessId(id);
                    return id[0].dwProcessId == pid;
                });
            }
            Assert.NotNull(listed);
            session.Process = session.Process ?? (UcDebugProcess)listed;

            IEnumDebugPrograms2 programs;
            listed.EnumPrograms(out programs);
            var program = new IDebugProgram2[1];
            uint fetched = 0;
            programs.Next(1, program, ref fetched);
            session.Program = program[0];
            session.Engine = new UcDebugEngine();
            var node = session.Process.CreateProgramNode(typeof(UcDebugEngine).GUID, Guid.Empty);
            Assert.Equal(VSConstants.S_OK, ((IDebugEngine2)session.Engine).Attach(new[] { session.Program }, new[] { node }, 1, session.Callback, enum_ATTACH_REASON.ATTACH_REASON_LAUNCH));
            session.Callback.WaitFor<IDebugLoadCompleteEvent2>();
            return session;
        }

        static void EndGame(Session session) {
            if (session != null && session.Process != null && !session.Process.Process.WaitForExit(15000))
                session.Process.Process.Kill();
        }

        [Fact]
        public void ADebuggingSessionAgainstTheStandInGame() {
            RefuseEveryLicence();
            Session session = null;
            // The stand-in game runs here, in the test, and doesn't announce that it supports debugging, so the
            // session begins behind the licence check (feature 40); nor does it log, since the engine reads its
            // options page through the package on a log line, which needs WPF. Its pipes carry the id of a child
            // process that only waits: that is the game process the port lists and that terminate ends.
            var gameProcess = System.Diagnostics.Process.Start("sleep", "120");
            var game = new Game(new Script(Path.Combine(Root(), "example", "Src"))) { AnnouncesDebugging = false, SendsLogLines = false };
            new System.Threading.Thread(() => game.Run(gameProcess.Id)) { IsBackground = true }.Start();
            try {
                session = Attach(new Session { Port = DefaultPort() }, gameProcess.Id);
                var program = session.Program;
                var file = Path.Combine(Root(), "example", "Src", "ExampleCore", "Classes", "ExampleCounter.uc");

                // A breakpoint on "Count++;" (line 11; the editor counts from 0).
                IDebugPendingBreakpoint2 pending;
                Assert.Equal(VSConstants.S_OK, ((IDebugEngine2)session.Engine).CreatePendingBreakpoint(new BreakpointRequest(new DocumentPosition(file, 10), program), out pending));
                IEnumDebugErrorBreakpoints2 errors;
                Assert.Equal(VSConstants.S_OK, pending.CanBind(out errors));
                Assert.Equal(VSConstants.S_OK, pending.Bind());
                session.Callback.WaitFor<IDebugBreakpointBoundEvent2>();

                Assert.Equal(VSConstants.S_OK, program.Continue(null));
                var thread = session.Callback.WaitFor<IDebugBreakpointEvent2>().Item2;

                // Modules: one per package of the game's script list, each announced once; a package that the
                // next list lacks is unloaded and leaves the program's module list.
                string[] modules = program.GetModules().Select(m => m.GetLocation()).ToArray();
                Assert.Contains("ExampleCore", modules);
                Assert.Equal(modules.Length, session.Callback.Seen.Count(name => name == "DebugModuleLoadEvent"));
                typeof(UcWtInterface).GetMethod("OnScriptList", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(session.Process.DebuggerInterface, new object[] { modules.Where(m => m != "ExampleCore").ToArray() });
                Assert.Equal(modules.Where(m => m != "ExampleCore"), program.GetModules().Select(m => m.GetLocation()));

                // The call stack: the current function, with its file and line.
                IEnumDebugFrameInfo2 frames;
                Assert.Equal(VSConstants.S_OK, thread.EnumFrameInfo(enum_FRAMEINFO_FLAGS.FIF_FUNCNAME | enum_FRAMEINFO_FLAGS.FIF_FRAME, 10, out frames));
                var frameInfo = new FRAMEINFO[1];
                uint fetched = 0;
                frames.Next(1, frameInfo, ref fetched);
                Assert.Equal("Function ExampleCore.ExampleCounter.Increment:0033 Line 11", frameInfo[0].m_bstrFuncName);
                var frame = frameInfo[0].m_pFrame;
                IDebugDocumentContext2 document;
                Assert.Equal(VSConstants.S_OK, frame.GetDocumentContext(out document));
                string fileName;
                document.GetName(enum_GETNAME_TYPE.GN_FILENAME, out fileName);
                var begin = new TEXT_POSITION[1];
                var end = new TEXT_POSITION[1];
                document.GetStatementRange(begin, end);
                Assert.Equal(Path.GetFullPath(file), fileName);
                Assert.Equal(10u, begin[0].dwLine);

                // Locals: self, whose children are the class's variables with their values.
                uint count;
                IEnumDebugPropertyInfo2 locals;
                var filter = Guid.Empty;
                Assert.Equal(VSConstants.S_OK, frame.EnumProperties(enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_ALL, 10, ref filter, 1000, out count, out locals));
                var local = new DEBUG_PROPERTY_INFO[count];
                locals.Next(count, local, out fetched);
                Assert.Equal("self", local[0].bstrName);
                Assert.Equal("ExampleCounter", local[0].bstrType);
                IEnumDebugPropertyInfo2 children;
                Assert.Equal(VSConstants.S_OK, local[0].pProperty.EnumChildren(enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_ALL, 10, ref filter, enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_ALL, null, 1000, out children));
                children.GetCount(out count);
                var child = new DEBUG_PROPERTY_INFO[count];
                children.Next(count, child, out fetched);
                Assert.Equal(new[] { "Count = 0", "Limit = 10" }, child.Select(c => c.bstrName + " = " + c.bstrValue));

                // A disassembly of the current function (the host asks for the size first).
                IDebugCodeContext2 code;
                Assert.Equal(VSConstants.S_OK, frame.GetCodeContext(out code));
                IDebugDisassemblyStream2 disassembly;
                Assert.Equal(VSConstants.S_OK, program.GetDisassemblyStream(enum_DISASSEMBLY_STREAM_SCOPE.DSS_FUNCTION, code, out disassembly));
                ulong size;
                Assert.Equal(VSConstants.S_OK, disassembly.GetSize(out size));
                var rows = new DisassemblyData[size];
                uint read;
                Assert.Equal(VSConstants.S_OK, disassembly.Read((uint)size, enum_DISASSEMBLY_STREAM_FIELDS.DSF_ALL, out read, rows));
                Assert.True(read > 0);
                Assert.Equal("00000000", rows[0].bstrAddress);

                // An expression: the game answers a new watch at its next stop, so it is evaluated again after a step.
                IDebugExpressionContext2 context;
                frame.GetExpressionContext(out context);
                IDebugExpression2 expression;
                string error;
                uint errorIndex;
                Assert.Equal(VSConstants.S_OK, context.ParseText("Limit", enum_PARSEFLAGS.PARSE_EXPRESSION, 10, out expression, out error, out errorIndex));
                IDebugProperty2 result;
                Assert.Equal(VSConstants.S_OK, expression.EvaluateSync(0, 1000, null, out result));

                Assert.Equal(VSConstants.S_OK, program.Step(thread, enum_STEPKIND.STEP_OVER, enum_STEPUNIT.STEP_LINE));
                session.Callback.WaitFor<IDebugStepCompleteEvent2>();
                Assert.Equal(VSConstants.S_OK, expression.EvaluateSync(0, 1000, null, out result));
                var value = new DEBUG_PROPERTY_INFO[1];
                result.GetPropertyInfo(enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_ALL, 10, 1000, null, 0, value);
                Assert.Equal("Limit = 10", value[0].bstrName + " = " + value[0].bstrValue);

                Assert.Equal(VSConstants.S_OK, program.Terminate());
                session.Callback.WaitFor<IDebugProgramDestroyEvent2>();
            }
            finally {
                // Terminate has ended it; killing a process that has just gone throws under Mono.
                if (!gameProcess.WaitForExit(15000))
                    gameProcess.Kill();
            }
        }

        [Fact]
        public void WithoutALicenceTheGameIsToldToStopAndTheMemoryWindowGetsNothing() {
            RefuseEveryLicence();
            Session session = null;
            try {
                session = Launch();
                // The game announces that it supports debugging; feature 40 is refused, so the engine stops debugging
                // and the game ends the session (exit code 0; its log line, which needs WPF here, would only break the pipe).
                session.Callback.WaitFor<IDebugProgramDestroyEvent2>();
                Assert.True(session.Process.Process.WaitForExit(15000));
                Assert.Equal(0, session.Process.Process.ExitCode);
            }
            finally {
                EndGame(session);
            }
            // Feature 42: no memory bytes for the memory window (asked of a running process's program).
            IDebugMemoryBytes2 bytes;
            var program = new UcDebugProcess(System.Diagnostics.Process.GetCurrentProcess(), typeof(UcDebugEngine).GUID, null).Program;
            Assert.Equal(VSConstants.E_NOTIMPL, program.GetMemoryBytes(out bytes));
            Assert.Null(bytes);
        }

        // The registry as the SDK's registration tool (Windows only) hands it to the package's attributes.
        class Registry : RegistrationAttribute.RegistrationContext {
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            class RegistryKey : RegistrationAttribute.Key {
                readonly Registry _registry;
                readonly string _name;
                public RegistryKey(Registry registry, string name) { _registry = registry; _name = name; }
                public override void Close() { }
                public override RegistrationAttribute.Key CreateSubkey(string name) { return new RegistryKey(_registry, _name + "\\" + name); }
                public override void SetValue(string name, object value) { _registry.Values[_name + "\\" + name] = value; }
            }
            public override RegistrationAttribute.Key CreateKey(string name) { return new RegistryKey(this, name); }
            public override void RemoveKey(string name) { }
            public override void RemoveValue(string key, string name) { }
            public override void RemoveKeyIfEmpty(string name) { }
            public override string EscapePath(string path) { return path; }
            public override string ComponentPath { get { return null; } }
            public override Type ComponentType { get { return typeof(UnrealScriptLanguageProviderPackage); } }
            public override string InprocServerPath { get { return null; } }
            public override string CodeBase { get { return null; } }
            public override string RootFolder { get { return null; } }
            public override RegistrationMethod RegistrationMethod { get { return RegistrationMethod.Default; } }
            public override TextWriter Log { get { return TextWriter.Null; } }
        }

        [Fact]
        public void ThePackageRegistersTheEngineWithItsPortSupplierAndProgramProvider() {
            var registry = new Registry();
            var packageType = typeof(UnrealScriptLanguageProviderPackage);
            foreach (RegistrationAttribute attribute in packageType.GetCustomAttributes(typeof(ProvideDebugEngineAttribute), false)
                         .Concat(packageType.GetCustomAttributes(typeof(ProvideDebugPortSupplierAttribute), false)))
                attribute.Register(registry);
            string engine = @"AD7Metrics\Engine\" + typeof(UcDebugEngine).GUID.ToString("B") + @"\";
            string supplier = typeof(UcDebugPortSupplier).GUID.ToString("B");
            Assert.Equal(typeof(UcDebugEngine).GUID.ToString("B"), registry.Values[engine + "CLSID"]);
            Assert.Equal("UnrealScript", registry.Values[engine + "Name"]);
            Assert.Equal(1, registry.Values[engine + "Attach"]);
            Assert.Equal(1, registry.Values[engine + "Disassembly"]);
            Assert.Equal(typeof(UcDebugProgramProvider).GUID, new Guid((string)registry.Values[engine + "ProgramProvider"]));
            Assert.Contains(typeof(UcDebugPortSupplier).GUID, registry.Values.Where(v => v.Key.StartsWith(engine + @"PortSupplier\")).Select(v => new Guid((string)v.Value)));
            Assert.Equal(supplier, registry.Values[@"AD7Metrics\PortSupplier\" + supplier + @"\CLSID"]);
            Assert.Equal("UnrealScriptPortSupplier", registry.Values[@"AD7Metrics\PortSupplier\" + supplier + @"\Name"]);
        }

        [Fact]
        public void MemoryContextsCompareTheirAbsoluteAddresses() {
            var context = new UcDebugMemoryContext(0x10, 0x1000, "code");
            var others = new IDebugMemoryContext2[] { new UcDebugMemoryContext(0x20, 0x1000, "code"), new UcDebugMemoryContext(0x08, 0x1000, "code") };
            uint index;
            // The index of the first context that this one stands in the relation to.
            Assert.Equal(VSConstants.S_OK, context.Compare(enum_CONTEXT_COMPARE.CONTEXT_GREATER_THAN, others, 2, out index));
            Assert.Equal(1u, index);
            Assert.Equal(VSConstants.S_OK, context.Compare(enum_CONTEXT_COMPARE.CONTEXT_LESS_THAN_OR_EQUAL, others, 2, out index));
            Assert.Equal(0u, index);
            // The same offset against another base is another address.
            Assert.Equal(VSConstants.E_FAIL, context.Compare(enum_CONTEXT_COMPARE.CONTEXT_EQUAL, new IDebugMemoryContext2[] { new UcDebugMemoryContext(0x10) }, 1, out index));
        }
    }
}

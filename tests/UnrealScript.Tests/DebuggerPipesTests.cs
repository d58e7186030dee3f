using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using UcDebuggerPipes;
using Xunit;

namespace UnrealScript.Tests {
    public class DebuggerPipesTests {
        /// <summary>
        /// Key written ahead of each text command; AttachesAndSendsATextCommand reads it back as
        /// the first Int32 on the command pipe.
        /// </summary>
        const int TextKey = 0xDEAD;
        /// <summary>
        /// Pids for pipe names start high and are spread by the test process's id, (Id % 1000) *
        /// 100, so separate test runs use different names. For example, id 4321 gives 732100, so
        /// the first Attach uses 732101. Interlocked increments keep parallel tests from sharing a
        /// pid.
        /// </summary>
        static int _nextPid = 700000 + Process.GetCurrentProcess().Id % 1000 * 100;

        // The test's VsEndPoint subclass: records every hook it reaches.
        class EndPoint : VsEndPoint {
            /// <summary>
            /// Filled by the hooks below as the listener reaches them.
            /// </summary>
            public readonly BlockingCollection<string> Calls = new BlockingCollection<string>();
            /// <summary>
            /// Keeps every call taken, including those WaitFor skips, for timeout messages and for
            /// full-sequence checks such as EachEventReachesItsHook.
            /// </summary>
            public readonly List<string> Seen = new List<string>();
            public EndPoint(int pid) : base(pid) {
            }
            /// <summary>
            /// Takes calls in arrival order, discarding those whose text doesn't start with the
            /// prefix (they stay in Seen). Each take waits up to 10 s, so it times out only after
            /// 10 s with no call at all.
            /// </summary>
            public string WaitFor(string prefix) {
                string call;
                while (Calls.TryTake(out call, 10000)) {
                    Seen.Add(call);
                    if (call.StartsWith(prefix))
                        return call;
                }
                throw new TimeoutException(prefix + " not seen; seen: " + string.Join(" | ", Seen));
            }
            // As the debug engine does it, through the protected pipe members.
            public byte[] ReadMemory(long address, int length) {
                // Holding PipeLock keeps any other command from interleaving its bytes with this
                // request or its reply. The request is the key, an Int64 address and an Int32
                // length; the reply is an Int32 count followed by that many bytes.
                lock (PipeLock) {
                    WriterToUc.Write(0xDEAB);
                    WriterToUc.Write(address);
                    WriterToUc.Write(length);
                    return ReaderToUc.ReadBytes(ReaderToUc.ReadInt32());
                }
            }
            public bool WriteMemory(long address, byte[] data) {
                // Same framing as ReadMemory with the data appended; the reply is a single
                // Boolean.
                lock (PipeLock) {
                    WriterToUc.Write(0xDEAC);
                    WriterToUc.Write(address);
                    WriterToUc.Write(data.Length);
                    WriterToUc.Write(data);
                    return ReaderToUc.ReadBoolean();
                }
            }
            /// <summary>
            /// The attach and detach hooks run the base hooks before recording; the others replace
            /// the base hooks entirely.
            /// </summary>
            protected override void OnAttached() { base.OnAttached(); Calls.Add("Attached"); }
            protected override void OnDetached() { base.OnDetached(); Calls.Add("Detached"); }
            protected override void OnScriptList(string[] scripts) { Calls.Add("ScriptList " + string.Join(",", scripts)); }
            protected override void OnSupportsDebugging(bool commercialOnly, string processName) { Calls.Add("SupportsDebugging " + commercialOnly + " " + processName); }
            protected override void OnAddWatch(int id, WatchType type, int parentIndex, string objectName, string data) { Calls.Add("Watch " + id + " " + type + " " + parentIndex + " " + objectName + " = " + data); }
            protected override void OnAddToLog(string line) { Calls.Add("Log " + line); }
            protected override void OnShow() { Calls.Add("Show"); }
            protected override void OnGameEnded() { Calls.Add("GameEnded"); }
            protected override void OnEditorLoadClass(string package, string className) { Calls.Add("LoadClass " + package + " " + className); }
            protected override void OnEditorGotoLine(int line) { Calls.Add("GotoLine " + line); }
            protected override void OnEditorGotoLine(string objectName) { Calls.Add("GotoObject " + objectName); }
            protected override void OnCallStackClear() { Calls.Add("CallStackClear"); }
            protected override void OnCallStackAdd(int line, int position, string text, int codeSize, long codeAddress) { Calls.Add("CallStackAdd " + line + " " + position + " " + text + " " + codeSize + " " + codeAddress); }
            protected override void OnAddBreakpoint(int line, string className) { Calls.Add("AddBreakpoint " + line + " " + className); }
            protected override void OnRemoveBreakpoint(int line, string className) { Calls.Add("RemoveBreakpoint " + line + " " + className); }
            protected override void OnClearHierarchy() { Calls.Add("ClearHierarchy"); }
            protected override void OnAddClassToHierarchy(string package, string baseClass, string derivedClass) { Calls.Add("Hierarchy " + package + " " + baseClass + " " + derivedClass); }
            protected override void OnBuildHierarchy() { Calls.Add("BuildHierarchy"); }
        }

        // The game's end, written out in the test: serves the event pipe, connects to the command pipe.
        class Peer : IDisposable {
            public readonly NamedPipeServerStream Events;
            public readonly NamedPipeClientStream Commands;
            public BinaryReader CommandReader;
            public BinaryWriter Reply;
            public Peer(int pid) {
                // The game's end serves the event pipe and is a client of the command pipe, so
                // names and roles must mirror the endpoint's.
                Events = new NamedPipeServerStream("WtDebuggerUc2Vs" + pid, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                Commands = new NamedPipeClientStream(".", "WtDebuggerVs2Uc" + pid, PipeDirection.InOut);
            }
            /// <summary>
            /// Connects the command pipe first, giving up after 10 s, then waits without limit for
            /// the endpoint to open the event pipe. The reader and writer share the command stream,
            /// so replies go back over the pipe the commands arrive on.
            /// </summary>
            public void Connect() {
                Commands.Connect(10000);
                Events.WaitForConnection();
                CommandReader = new BinaryReader(Commands);
                Reply = new BinaryWriter(Commands);
            }
            public void Event(int id, uint dword1 = 0, uint dword2 = 0, string string1 = null, string string2 = null) {
                var message = Message(id, dword1, dword2, string1, string2);
                Events.Write(message, 0, message.Length);
                Events.Flush();
            }
            /// <summary>
            /// Frame layout: Int32 id, two UInt32 values, then for each string a Boolean presence
            /// flag followed by the length-prefixed string when present. For example, Event(4) is 4
            /// + 4 + 4 + 1 + 1 = 14 bytes.
            /// </summary>
            public static byte[] Message(int id, uint dword1, uint dword2, string string1, string string2) {
                var buffer = new MemoryStream();
                var writer = new BinaryWriter(buffer);
                writer.Write(id);
                writer.Write(dword1);
                writer.Write(dword2);
                writer.Write(string1 != null);
                if (string1 != null)
                    writer.Write(string1);
                writer.Write(string2 != null);
                if (string2 != null)
                    writer.Write(string2);
                return buffer.ToArray();
            }
            public void Dispose() {
                Commands.Dispose();
                Events.Dispose();
            }
        }

        /// <summary>
        /// The endpoint must be listening before the peer connects, and the test waits for Attached
        /// so that no event is sent before the hook runs.
        /// </summary>
        static EndPoint Attach(out Peer peer) {
            var pid = Interlocked.Increment(ref _nextPid);
            var endPoint = new EndPoint(pid);
            peer = new Peer(pid);
            endPoint.StartListening();
            peer.Connect();
            endPoint.WaitFor("Attached");
            return endPoint;
        }

        [Fact]
        public void AttachesAndSendsATextCommand() {
            var pid = Interlocked.Increment(ref _nextPid);
            using (var endPoint = new EndPoint(pid))
            using (var peer = new Peer(pid)) {
                // Before StartListening there is no pipe, so Send throws.
                Assert.Throws<IOException>(() => endPoint.Send(TextKey, "go"));
                endPoint.StartListening();
                peer.Connect();
                endPoint.WaitFor("Attached");
                Assert.True(endPoint.IsAttached);

                // A text command returns 0 and reaches the peer as the key followed by the string.
                Assert.Equal(0u, endPoint.Send(TextKey, "addbreakpoint MyGame.MyPawn 11"));
                Assert.Equal(TextKey, peer.CommandReader.ReadInt32());
                Assert.Equal("addbreakpoint MyGame.MyPawn 11", peer.CommandReader.ReadString());
            }
        }

        [Fact]
        public void EachEventReachesItsHook() {
            Peer peer;
            using (var endPoint = Attach(out peer))
            using (peer) {
                peer.Event(25, 1, 0, "Game.exe");
                peer.Event(23, 0, 0, "Core;;MyGame;");
                peer.Event(12, 0, 0, "Log: hello");
                peer.Event(4);
                peer.Event(3, 0, 0, "MyGame.Actor.My.Pawn");
                peer.Event(5);
                peer.Event(9, 11, 0, "MyGame.MyPawn");
                peer.Event(10, 11, 0, "MyGame.MyPawn");
                peer.Event(13, 0, 0, "MyGame.MyPawn");
                peer.Event(11, 12, 0, "");
                peer.Event(11, 12, 0, "MyPawn_0");
                peer.Event(14);
                peer.Event(15, 120, 4, "Function MyGame.MyPawn.TakeHit:0004", "120,1F40");
                peer.Event(15, 3, 0, "Function MyGame.MyPawn.Tick:0000", "x,1F40");
                peer.Event(15, 3, 0, "Function MyGame.MyPawn.Tick:0000");
                peer.Event(0);
                peer.Event(22);
                endPoint.WaitFor("GameEnded");
                // Expected mappings: the log line gains a newline; empty script entries are
                // dropped; "MyGame.Actor.My.Pawn" splits at its first two dots; event 11 with an
                // empty string gives its line, 12, otherwise the object name. Event 15's second
                // string is size,hex address: "120,1F40" gives 120 and 0x1F40 = 8000, while an
                // unparsable size or a missing string gives 0 0.
                Assert.Equal(new[] {
                    "Attached",
                    "SupportsDebugging True Game.exe",
                    "ScriptList Core,MyGame",
                    "Log Log: hello\n",
                    "ClearHierarchy",
                    "Hierarchy MyGame Actor My.Pawn",
                    "BuildHierarchy",
                    "AddBreakpoint 11 MyGame.MyPawn",
                    "RemoveBreakpoint 11 MyGame.MyPawn",
                    "LoadClass MyGame MyPawn",
                    "GotoLine 12",
                    "GotoObject MyPawn_0",
                    "CallStackClear",
                    "CallStackAdd 120 4 Function MyGame.MyPawn.TakeHit:0004 120 8000",
                    "CallStackAdd 3 0 Function MyGame.MyPawn.Tick:0000 0 0",
                    "CallStackAdd 3 0 Function MyGame.MyPawn.Tick:0000 0 0",
                    "Show",
                    "GameEnded" }, endPoint.Seen);
            }
        }

        [Fact]
        public void AMessageIdSplitAcrossWritesIsReadWhole() {
            Peer peer;
            using (var endPoint = Attach(out peer))
            using (peer) {
                // Only two bytes of the id go first, and the sleep lets the listener see that
                // short read; the test expects the id to be completed from the next write, not
                // misread.
                var message = Peer.Message(15, 7, 9, "Function MyGame.MyPawn.Tick:0000", "120,1F40");
                peer.Events.Write(message, 0, 2);
                peer.Events.Flush();
                Thread.Sleep(300);
                peer.Events.Write(message, 2, message.Length - 2);
                Assert.Equal("CallStackAdd 7 9 Function MyGame.MyPawn.Tick:0000 120 8000", endPoint.WaitFor("CallStackAdd"));
            }
        }

        [Fact]
        public void AWatchReplyReachesOnAddWatch() {
            Peer peer;
            using (var endPoint = Attach(out peer))
            using (peer) {
                // Answers on its own thread because the endpoint reads this reply during Send. It
                // reads the command's key and text, then writes byte 24, a record count, and for
                // each record the id, parent index, WatchType byte and two strings.
                var reply = new Thread(() => {
                    peer.CommandReader.ReadInt32();
                    peer.CommandReader.ReadString();
                    peer.Reply.Write((byte)24);
                    peer.Reply.Write(2);
                    foreach (var record in new[] { Tuple.Create(1, -1, "Left(Int,8010,8000)", "5"), Tuple.Create(2, 1, "[[ MyActor ]]", "[[ Base Class ]]") }) {
                        peer.Reply.Write(record.Item1);
                        peer.Reply.Write(record.Item2);
                        peer.Reply.Write((byte)WatchType.User);
                        peer.Reply.Write(record.Item3);
                        peer.Reply.Write(record.Item4);
                    }
                    peer.Reply.Flush();
                });
                reply.Start();
                endPoint.Send(TextKey, "getwatchchildren 1");
                Assert.Equal("Watch 1 User -1 Left(Int,8010,8000) = 5", endPoint.WaitFor("Watch"));
                Assert.Equal("Watch 2 User 1 [[ MyActor ]] = [[ Base Class ]]", endPoint.WaitFor("Watch"));
            }
        }

        [Fact]
        public void AWatchReplyWithAWrongFirstByteThrows() {
            Peer peer;
            using (var endPoint = Attach(out peer))
            using (peer) {
                // The reply is already waiting before the command is sent, so Send reads 23 where
                // 24 is expected and throws.
                peer.Reply.Write((byte)23);
                peer.Reply.Flush();
                Assert.Throws<IOException>(() => endPoint.Send(TextKey, "getlocals"));
            }
        }

        /// <summary>
        /// A value of -1 closes the event pipe; 7 and 99 are ids the listener does not handle.
        /// Either way the endpoint must detach and dispose itself, and later sends must throw.
        /// </summary>
        [Theory]
        [InlineData(-1)]
        [InlineData(7)]
        [InlineData(99)]
        public void ThePeerClosingOrAnUnknownEventEndsTheListener(int id) {
            Peer peer;
            var endPoint = Attach(out peer);
            using (peer) {
                if (id < 0)
                    peer.Events.Dispose();
                else
                    peer.Event(id);
                endPoint.WaitFor("Detached");
                Assert.False(endPoint.IsAttached);
                Assert.True(endPoint.Disposed);
                Assert.Throws<IOException>(() => endPoint.Send(TextKey, "go"));
            }
        }

        [Fact]
        public void ADebugRunAgainstTheStandInGame() {
            // Walks up from the output folder to the folder holding tests/DebuggerPipes, whose
            // classes the game loads.
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "tests", "DebuggerPipes")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandInGame.exe");
            var args = "-classes \"" + Path.Combine(dir, "tests", "DebuggerPipes") + "\"";
            // Under Mono the exe is started through the mono launcher with its path as the first
            // argument; otherwise it runs directly. The endpoint is given game.Id in both cases.
            var mono = Type.GetType("Mono.Runtime") != null;
            var game = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args) { UseShellExecute = false, RedirectStandardOutput = true });
            try {
                using (var endPoint = new EndPoint(game.Id)) {
                    endPoint.StartListening();
                    endPoint.WaitFor("Attached");
                    endPoint.Send(TextKey, "addbreakpoint MyGame.MyPawn 11");
                    endPoint.WaitFor("AddBreakpoint 11 MyGame.MyPawn");
                    endPoint.WaitFor("LoadClass MyGame MyPawn");
                    Assert.Equal("GotoLine 11", endPoint.WaitFor("GotoLine"));
                    endPoint.WaitFor("CallStackClear");
                    var frame = endPoint.WaitFor("CallStackAdd").Split(' ');
                    // Split on spaces, the record is CallStackAdd, line, position, "Function",
                    // name, code size, code address. Indexes 1, 3 and 4 are checked here, and 5
                    // and 6 are used below.
                    Assert.Equal(new[] { "11", "Function", "MyGame.MyPawn.TakeHit:004A" }, frame.Skip(1).Take(1).Concat(frame.Skip(3).Take(2)));
                    endPoint.WaitFor("Show");

                    endPoint.Send(TextKey, "getlocals");
                    var left = endPoint.WaitFor("Watch");
                    Assert.StartsWith("Watch 1 Local -1 Left(Int,", left);
                    Assert.StartsWith("Watch 2 Local -1 bDead(Bool,", endPoint.WaitFor("Watch"));

                    // The bytes at the frame's code address are the function's source text, which
                    // starts with its declaration.
                    var code = endPoint.ReadMemory(long.Parse(frame[6]), int.Parse(frame[5]));
                    Assert.StartsWith("function TakeHit(int Damage)", System.Text.Encoding.UTF8.GetString(code));
                    // Splitting "Left(Int,8010,8000)" on '(' and ',' gives "Int" at index 1 and
                    // the address, read as hex, at index 2. Writing 7 there and reading it back,
                    // then asking the game again, checks that the write reached the variable.
                    var address = Convert.ToInt64(left.Split('(', ',')[2], 16);
                    Assert.True(endPoint.WriteMemory(address, BitConverter.GetBytes(7)));
                    Assert.Equal(7, BitConverter.ToInt32(endPoint.ReadMemory(address, 4), 0));
                    endPoint.Send(TextKey, "getwatch 1");
                    Assert.EndsWith(" = 7", endPoint.WaitFor("Watch"));

                    // Terminate must produce GameEnded, then Detached, and the process must exit
                    // within 10 s.
                    endPoint.Send(TextKey, "terminate");
                    endPoint.WaitFor("GameEnded");
                    endPoint.WaitFor("Detached");
                    Assert.True(game.WaitForExit(10000));
                }
            }
            finally {
                // Kills the game if a failed assertion left it running.
                if (!game.HasExited)
                    game.Kill();
            }
        }
    }
}

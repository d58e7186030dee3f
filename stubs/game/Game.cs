// Stand-in for the game process and the debugger DLL it loads (the game's end of the two named
// pipes that UcDebuggerPipes.VsEndPoint talks to). It is not a game: it loads the classes in
// `-classes <dir>`, "runs" their code lines one after another, stops on breakpoints and steps,
// and answers the debugger's commands from that state and from a byte array it keeps as memory.
//   mono StandInGame.exe -classes <dir> [-pid <id>]     (the pid defaults to its own; exit code 0 when the
//   debugger ended the session, 1 when its pipe broke)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;

namespace StandInGame {
    public class Game {
        const int TextKey = 0xDEAD, ReadMemoryKey = 0xDEAB, WriteMemoryKey = 0xDEAC;

        readonly Script _script;
        readonly object _lock = new object();
        readonly List<Tuple<Function, int>> _code;
        readonly HashSet<string> _breakpoints = new HashSet<string>();
        readonly List<string> _userWatches = new List<string>();
        readonly List<Watch> _watches = new List<Watch>();
        NamedPipeServerStream _events;
        BinaryWriter _eventWriter;
        BinaryWriter _replyWriter;
        int _pc;
        bool _running = true;
        bool _ended;

        // Whether the game announces on connect that it supports debugging (message 25), as every run from
        // the command line does. Only a test sets it to false, by its own call, to begin behind the licence check.
        public bool AnnouncesDebugging { get; set; } = true;

        // Whether the game sends its log lines (message 12), as every run from the command line does. Only a test
        // sets it to false, by its own call: the debugger reads its options page through the package on a log
        // line, which needs WPF and fails under Mono.
        public bool SendsLogLines { get; set; } = true;

        class Watch {
            public int Id, Parent;
            public byte Type;
            public string Name, Data;
        }

        public static int Main(string[] args) {
            string classes = null;
            var pid = Process.GetCurrentProcess().Id;
            for (var i = 0; i + 1 < args.Length; i++) {
                if (args[i] == "-classes")
                    classes = args[++i];
                else if (args[i] == "-pid")
                    pid = int.Parse(args[++i]);
            }
            if (classes == null) {
                Console.Error.WriteLine("usage: StandInGame.exe -classes <dir> [-pid <id>]");
                return 2;
            }
            var game = new Game(new Script(classes));
            game.Run(pid);
            // 0 when the debugger ended the session (stopdebugging, terminate), 1 when its pipe broke.
            return game._ended ? 0 : 1;
        }

        public Game(Script script) {
            _script = script;
            _code = script.Classes.SelectMany(c => c.Functions).SelectMany(f => f.CodeLines.Select(l => Tuple.Create(f, l))).ToList();
        }

        public void Run(int pid) {
            Console.WriteLine("game {0}: {1} classes, {2} code lines", pid, _script.Classes.Count, _code.Count);
            // The game serves the event pipe and connects to the debugger's command pipe. The event pipe is
            // synchronous and closed before the game quits: Mono's shutdown can hang on an asynchronous or open one.
            _events = new NamedPipeServerStream("WtDebuggerUc2Vs" + pid, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.None);
            var eventsConnected = _events.BeginWaitForConnection(null, null);
            using (var commands = new NamedPipeClientStream(".", "WtDebuggerVs2Uc" + pid, PipeDirection.InOut)) {
                while (!commands.IsConnected) {
                    try {
                        commands.Connect(100);
                    }
                    catch (TimeoutException) {
                    }
                }
                _replyWriter = new BinaryWriter(commands);
                new Thread(() => {
                    _events.EndWaitForConnection(eventsConnected);
                    lock (_lock) {
                        _eventWriter = new BinaryWriter(_events);
                        Monitor.PulseAll(_lock);
                    }
                    Started();
                    Tick();
                }) { IsBackground = true }.Start();
                try {
                    ReadCommands(new BinaryReader(commands));
                }
                catch (EndOfStreamException) {
                }
                catch (IOException) {
                }
            }
            // A late event waits for a writer that never comes.
            lock (_lock) {
                _eventWriter = null;
                _events.Dispose();
            }
            Console.WriteLine("game {0}: ended", pid);
        }

        void Started() {
            if (AnnouncesDebugging)
                Send(25, 0, 0, Process.GetCurrentProcess().ProcessName, null);
            Send(23, 0, 0, string.Join(";", _script.Classes.Select(c => c.Package).Distinct()), null);
            if (SendsLogLines)
                Send(12, 0, 0, string.Format("Log: {0} classes loaded", _script.Classes.Count), null);
        }

        void Tick() {
            // Runs one code line every few milliseconds while running; stops on a breakpoint line.
            while (!_ended && _code.Count > 0) {
                lock (_lock) {
                    if (_running) {
                        _pc = (_pc + 1) % _code.Count;
                        if (_breakpoints.Contains(Key(_code[_pc].Item1.Class.FullName, _code[_pc].Item2)))
                            Stop();
                    }
                }
                Thread.Sleep(5);
            }
        }

        static string Key(string className, int line) {
            return className.ToUpperInvariant() + ":" + line;
        }

        void Stop() {
            _running = false;
            _watches.Clear();
            Send(13, 0, 0, _code[_pc].Item1.Class.FullName, null);
            Send(11, (uint)_code[_pc].Item2, 0, null, null);
            SendStack();
            Send(0, 0, 0, null, null);
        }

        void SendStack() {
            // One frame: the function of the current line.
            var func = _code[_pc].Item1;
            var line = _code[_pc].Item2;
            Send(14, 0, 0, null, null);
            Send(15, (uint)line, (uint)func.LineOffsets[line], func.FrameText(line), string.Format("{0},{1:X}", func.CodeSize, func.CodeAddress));
        }

        void Send(int id, uint dword1, uint dword2, string string1, string string2) {
            lock (_lock) {
                while (_eventWriter == null)
                    Monitor.Wait(_lock);
                _eventWriter.Write(id);
                _eventWriter.Write(dword1);
                _eventWriter.Write(dword2);
                _eventWriter.Write(string1 != null);
                if (string1 != null)
                    _eventWriter.Write(string1);
                _eventWriter.Write(string2 != null);
                if (string2 != null)
                    _eventWriter.Write(string2);
                _eventWriter.Flush();
            }
        }

        void ReadCommands(BinaryReader reader) {
            while (!_ended) {
                var key = reader.ReadInt32();
                if (key == TextKey) {
                    var text = reader.ReadString();
                    lock (_lock)
                        Command(text);
                }
                else if (key == ReadMemoryKey) {
                    var address = reader.ReadInt64();
                    var length = reader.ReadInt32();
                    var count = address < 0 || address >= _script.Memory.Length ? 0 : (int)Math.Min(length, _script.Memory.Length - address);
                    _replyWriter.Write(count);
                    _replyWriter.Write(_script.Memory, count == 0 ? 0 : (int)address, count);
                }
                else if (key == WriteMemoryKey) {
                    var address = reader.ReadInt64();
                    var data = reader.ReadBytes(reader.ReadInt32());
                    var fits = address >= 0 && address + data.Length <= _script.Memory.Length;
                    if (fits) {
                        lock (_lock) {
                            Array.Copy(data, 0, _script.Memory, address, data.Length);
                            _watches.Clear();
                        }
                    }
                    _replyWriter.Write(fits);
                }
                else
                    throw new IOException("unknown command key " + key);
                _replyWriter.Flush();
            }
        }

        void Command(string text) {
            Console.WriteLine("> " + text);
            var words = text.Split(' ');
            var arg = words.Length > 1 ? text.Substring(words[0].Length + 1) : "";
            switch (words[0]) {
                case "addbreakpoint":
                case "removebreakpoint":
                    var line = words.Length > 2 ? int.Parse(words[2]) : 0;
                    if (_script.Find(words[1]) == null)
                        break;
                    var key = Key(_script.Find(words[1]).FullName, line);
                    if (words[0] == "addbreakpoint")
                        _breakpoints.Add(key);
                    else
                        _breakpoints.Remove(key);
                    Send(words[0] == "addbreakpoint" ? 9 : 10, (uint)line, 0, words[1], null);
                    break;
                case "clearbreaks":
                    _breakpoints.Clear();
                    break;
                case "break":
                    Stop();
                    break;
                case "go":
                    _running = true;
                    break;
                case "stepinto":
                case "stepover":
                case "stepoutof":
                    // The next code line of the current class, wrapping round to its first.
                    var cls = _code[_pc].Item1.Class;
                    _pc = Enumerable.Range(1, _code.Count).Select(i => (_pc + i) % _code.Count).First(i => _code[i].Item1.Class == cls);
                    Stop();
                    break;
                case "getstack":
                    SendStack();
                    break;
                case "addwatch":
                    _userWatches.Add(arg);
                    break;
                case "setdatavalue":
                    var variable = _script.FindVariable((int)long.Parse(words[1]));
                    if (variable != null && words.Length > 3)
                        _script.SetValue(variable, words[3]);
                    _watches.Clear();
                    break;
                case "getlocals":
                    Reply(Watches().Where(w => w.Type == 0 && w.Parent == -1));
                    break;
                case "getglobals":
                    Reply(Watches().Where(w => w.Type == 1 && w.Parent == -1));
                    break;
                case "getuserwatches":
                    Reply(Watches().Where(w => w.Type == 2));
                    break;
                case "getwatch":
                    Reply(Watches().Where(w => w.Id.ToString() == arg));
                    break;
                case "getwatchchildren":
                    Reply(Watches().Where(w => w.Parent.ToString() == arg));
                    break;
                case "stopdebugging":
                case "terminate":
                    _ended = true;
                    Send(22, 0, 0, null, null);
                    break;
                default:
                    // changestack (one frame only), breakonnone, setcondition, setdatawatch: noted.
                    break;
            }
        }

        void Reply(IEnumerable<Watch> watches) {
            var list = watches.ToList();
            _replyWriter.Write((byte)24);
            _replyWriter.Write(list.Count);
            foreach (var w in list) {
                _replyWriter.Write(w.Id);
                _replyWriter.Write(w.Parent);
                _replyWriter.Write(w.Type);
                _replyWriter.Write(w.Name);
                _replyWriter.Write(w.Data);
            }
            _replyWriter.Flush();
        }

        List<Watch> Watches() {
            // Built once per stop: the current function's locals, the class's variables with a
            // base-class node per loaded base class, and the user watches.
            if (_watches.Count > 0 || _code.Count == 0)
                return _watches;
            var func = _code[_pc].Item1;
            foreach (var v in func.Locals)
                AddWatch(0, -1, v, func.Class);
            var parent = -1;
            for (var cls = func.Class; cls != null; cls = cls.BaseName == null ? null : _script.Find(cls.BaseName)) {
                if (cls != func.Class) {
                    _watches.Add(new Watch { Id = _watches.Count + 1, Parent = parent, Type = 1, Name = "[[ " + cls.Name + " ]]", Data = "[[ Base Class ]]" });
                    parent = _watches.Count;
                }
                foreach (var v in cls.Vars)
                    AddWatch(1, parent, v, func.Class);
            }
            foreach (var expr in _userWatches) {
                var v = func.Locals.Concat(func.Class.Vars).FirstOrDefault(x => string.Equals(x.Name, expr, StringComparison.OrdinalIgnoreCase));
                _watches.Add(new Watch { Id = _watches.Count + 1, Parent = -1, Type = 2, Name = expr, Data = v == null ? "Unknown" : _script.Value(v) });
            }
            return _watches;
        }

        void AddWatch(byte type, int parent, Variable v, UcClass owner) {
            _watches.Add(new Watch {
                Id = _watches.Count + 1, Parent = parent, Type = type,
                Name = string.Format("{0}({1},{2:X},{3:X})", v.Name, Script.TypeName(v), v.Address, owner.ObjectAddress),
                Data = _script.Value(v)
            });
        }
    }
}

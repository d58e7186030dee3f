/*
 * Runs one side of a debugger link to a game process over two named pipes whose names end in the
 * process id. The constructor opens the server pipe "WtDebuggerVs2Uc<pid>" and waits for the game
 * asynchronously; once it connects, Send can write commands on it and, for watch queries, read the
 * answer list back under the same lock. StartListening runs a thread that connects as client to
 * "WtDebuggerUc2Vs<pid>", decodes each incoming message and hands it to Receive, which forwards it
 * to virtual On* hooks for a subclass to override. When that thread stops for any reason it calls
 * OnDetached, which disposes the endpoint; StopListening asks it to stop, and pending pipe reads
 * poll that request. WatchData and Watches keep watch entries as a tree of ids with parent links.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using System.Text;

namespace UcDebuggerPipes {
    public delegate bool CheckForDebugExportsDelegate();
    public delegate byte[] ReadMemory(IntPtr location, int size);
    public delegate bool WriteMemory(IntPtr location, byte[] data);
    /// <summary>
    /// Every On* hook here does nothing except OnAttached, OnDetached and OnAddToLog, so a subclass
    /// supplies the actual reactions to the game's messages.
    /// </summary>
    public abstract class VsEndPoint : IDisposable {
        /// <summary>
        /// Held for each whole request/response exchange on the outgoing pipe, so one Send never
        /// interleaves with another; subclasses reach it through PipeLock.
        /// </summary>
        private object _pipeLock;
        private NamedPipeServerStream _pipeToUc;
        private BinaryWriter _writerToUc;
        private BinaryReader _readerToUc;
        private IAsyncResult _connection;
        private Thread _listenThread = null;
        /// <summary>
        /// Nonzero once StopListening has asked the listener to stop; read by CheckForShutdown and
        /// reset to 0 by StartListening.
        /// </summary>
        private int _shutdownThread = 0;
        /// <summary>
        /// Time of the latest stop request; CheckForShutdown measures its 300 ms grace period from
        /// here.
        /// </summary>
        private DateTime _shutdownRequestTime;
        private int _gamePid = 0;
        public VsEndPoint(int gameProcessId) {
            _pipeLock = new object();
            _gamePid = gameProcessId;
            var pipeName = "WtDebuggerVs2Uc" + gameProcessId;
            // One instance, byte stream, asynchronous, so the connection wait below doesn't block
            // the constructor.
            _pipeToUc = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            // The wait starts at once, so the game may connect any time after construction; until
            // it does, writer and reader stay null and Send throws IOException.
            _connection = _pipeToUc.BeginWaitForConnection(OnPipeToUcConnectionComplete, null);
        }
        protected object PipeLock {
            get {
                return _pipeLock;
            }
        }
        protected NamedPipeServerStream PipeToUc {
            get {
                return _pipeToUc;
            }
        }
        protected BinaryWriter WriterToUc {
            get {
                return _writerToUc;
            }
        }
        protected BinaryReader ReaderToUc {
            get {
                return _readerToUc;
            }
        }
        /// <summary>
        /// True from a successful connection on the outgoing pipe until the listener thread ends
        /// and calls OnDetached.
        /// </summary>
        public bool IsAttached {
            get;
            private set;
        }
        public bool Disposed {
            get;
            private set;
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Closes writer, reader and pipe, ignoring IOException, then stops the listener. When this
        /// runs on the listener thread via OnDetached, StopListening skips the join, so the thread
        /// never waits on itself.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if(!Disposed) {
                if (disposing) {
                    try {
                        if (_writerToUc != null)
                            _writerToUc.Close();
                        if (_readerToUc != null)
                            _readerToUc.Close();
                        if (_pipeToUc != null)
                            _pipeToUc.Close();
                    } catch (IOException) {
                    }
                    // With the fields null, later Send calls fail with IOException and a late
                    // connection callback returns without doing anything.
                    _writerToUc = null;
                    _readerToUc = null;
                    _pipeToUc = null;
                    try {
                        StopListening();
                    } catch (IOException) {
                    }
                }

                Disposed = true;
            }
        }
        private void OnPipeToUcConnectionComplete(IAsyncResult result) {

            // Read once into a local because Dispose may null the field on another thread while
            // this callback runs.
            var pipe = _pipeToUc;
            if (result == null
                || pipe == null)
                return;

            if (result.IsCompleted) {
                try {
                    // If the pipe was closed before the game connected this throws, and the wait
                    // is simply abandoned.
                    pipe.EndWaitForConnection(result);
                } catch (ObjectDisposedException) {
                    return;
                } catch (IOException) {
                    return;
                }
                if (pipe.IsConnected) {

                    _connection = null;

                    // Created only here, after connection; Send treats a null writer as an
                    // unusable pipe.
                    _writerToUc = new BinaryWriter(pipe);
                    _readerToUc = new BinaryReader(pipe);

                    OnAttached();
                }
            }
        }
        /// <summary>
        /// Writes the id as a 4-byte integer and the text as a length-prefixed string. For the five
        /// watch queries (getlocals, getglobals, getuserwatches, "getwatch X", "getwatchchildren
        /// X") it then blocks, still under the lock, for the reply: byte 24, an entry count, and
        /// per entry id, parent index, type byte, name and data, each passed to OnAddWatch in
        /// arrival order. Returns 0 in every case.
        /// </summary>
        public UInt32 Send(Int32 commandId, string commandText) {
            if (_pipeToUc == null)
                throw new IOException("Pipe Exception");

            if (_writerToUc == null || !_pipeToUc.IsConnected)
                throw new IOException("Pipe Exception");

            var result = 0;

            try {
                lock(_pipeLock) {
                    _writerToUc.Write(commandId);
                    _writerToUc.Write(commandText);

                    if (commandText == "getlocals"
                        || commandText == "getglobals"
                        || commandText == "getuserwatches"
                        || commandText.StartsWith("getwatch ")
                        || commandText.StartsWith("getwatchchildren ")) {

                        // Any other first byte means the stream is out of step, so the exchange is
                        // aborted instead of misread.
                        if (_readerToUc.ReadByte() != (int)DebuggerCommands.Watches) {
                            throw new IOException("Unexpected data received from UnrealEngine.");
                        }

                        var num = _readerToUc.ReadInt32();
                        // A count of 0 or less reads no entries.
                        for (var i = 0; i < num; i++) {
                            var id = _readerToUc.ReadInt32();
                            var parentIndex = _readerToUc.ReadInt32();
                            var type = (WatchType)_readerToUc.ReadByte();
                            var objectName = _readerToUc.ReadString();
                            var data = _readerToUc.ReadString();

                            OnAddWatch(id, type, parentIndex, objectName, data);
                        }
                    }
                }
            }
            catch (IOException) {
                throw;
            }

            return (UInt32)result;
        }
        /// <summary>
        /// Writes the id, the byte count and the raw bytes. With waitForResult it then reads a
        /// 4-byte integer reply through ReadInt32, which a stop request can cancel; without it the
        /// result is 0.
        /// </summary>
        public UInt32 Send(Int32 commandId, byte[] commandData, bool waitForResult) {
            if (_pipeToUc == null)
                throw new IOException("Pipe Exception");

            if (_writerToUc == null || !_pipeToUc.IsConnected)
                throw new IOException("Pipe Exception");

            var result = 0;

            try {
                lock (_pipeLock) {
                    _writerToUc.Write(commandId);
                    _writerToUc.Write(commandData.Length);
                    _writerToUc.Write(commandData);

                    if (waitForResult)
                        result = ReadInt32(_pipeToUc);
                }
            }
            catch (IOException) {
                throw;
            }

            return (UInt32)result;
        }
        /// <summary>
        /// Maps one decoded message to its hook and returns 0. Ids without a hook throw
        /// NotSupportedException or NotImplementedException; on the listener thread that ends the
        /// read loop and detaches the endpoint.
        /// </summary>
        protected virtual UInt32 Receive(DebuggerCommands commandId, UInt32 dword1, UInt32 dword2, string string1, string string2) {
            switch (commandId) {
                case DebuggerCommands.ShowDllForm:
                    OnShow();
                    break;
                case DebuggerCommands.AddClassToHierarchy:
                    // Expects "package.base.derived" split into at most three parts, so "A.B.C.D"
                    // gives derived "C.D", and fewer than three parts throws
                    // IndexOutOfRangeException.
                    var names = string1.Split(new char[] { '.' }, 3);
                    OnAddClassToHierarchy(names[0], names[1], names[2]);
                    break;
                case DebuggerCommands.ClearHierarchy:
                    OnClearHierarchy();
                    break;
                case DebuggerCommands.BuildHierarchy:
                    OnBuildHierarchy();
                    break;
                case DebuggerCommands.ClearWatch:
                    throw new NotSupportedException();
                case DebuggerCommands.AddWatch:
                    throw new NotSupportedException();
                case DebuggerCommands.SetCallback:
                    throw new NotImplementedException();
                case DebuggerCommands.AddBreakpoint:
                    OnAddBreakpoint((int)dword1, string1);
                    break;
                case DebuggerCommands.RemoveBreakpoint:
                    OnRemoveBreakpoint((int)dword1, string1);
                    break;
                case DebuggerCommands.EditorGotoLine:
                    // A non-empty name takes precedence; otherwise dword1 is the line number.
                    if (!string.IsNullOrEmpty(string1)) {
                        OnEditorGotoLine(string1);
                    }
                    else {
                        OnEditorGotoLine((int)dword1);
                    }
                    break;
                case DebuggerCommands.AddLineToLog:
                    OnAddToLog(string1 + "\n");
                    break;
                case DebuggerCommands.EditorLoadClass:
                    // "Engine.Actor" gives package "Engine" and class "Actor"; later dots stay in
                    // the class name, and a name without a dot throws IndexOutOfRangeException.
                    var names2 = string1.Split(new char[] { '.' }, 2);
                    OnEditorLoadClass(names2[0], names2[1]);
                    break;
                case DebuggerCommands.CallStackClear:
                    OnCallStackClear();
                    break;
                case DebuggerCommands.CallStackAdd:
                    var line = (int)dword1;
                    var position = (int)dword2;
                    var label = string1;
                    var codeSize = 0;
                    var codeAddress = 0L;
                    // string2 carries "size,hexAddress", e.g. "12,1A2B" gives codeSize 12 and
                    // codeAddress 0x1A2B (6699); anything other than exactly two parts leaves both
                    // at 0.
                    if (!string.IsNullOrEmpty(string2)) {
                        var parameters = string2.Split(new char[] { ',' });
                        if (parameters.Length == 2
                            && (!int.TryParse(parameters[0], out codeSize)
                            || !long.TryParse(parameters[1], System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.CultureInfo.InvariantCulture, out codeAddress))) {
                            // The size may already have parsed when the address fails, so both are
                            // reset and a half-parsed pair is never passed on.
                            codeSize = 0;
                            codeAddress = 0;
                        }
                    }
                    OnCallStackAdd(line, position, label, codeSize, codeAddress);
                    break;
                case DebuggerCommands.LockList:
                    throw new NotSupportedException();
                case DebuggerCommands.UnlockList:
                    throw new NotSupportedException();
                case DebuggerCommands.GameEnded:
                    OnGameEnded();
                    break;
                case DebuggerCommands.ScriptList:
                    // Semicolon-separated names with empty entries dropped: "a;;b;" gives ["a",
                    // "b"].
                    OnScriptList(string1.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries));
                    break;
                case DebuggerCommands.SupportsDebugging:
                    // Any nonzero dword1 counts as true.
                    OnSupportsDebugging(dword1 != 0, string1);
                    break;
                default:
                    throw new NotSupportedException();
            }

            return 0;
        }
        protected virtual void OnAttached() {
            this.IsAttached = true;
        }
        /// <summary>
        /// Called from the end of ListenThread, so when the incoming link drops the whole endpoint,
        /// outgoing pipe included, is disposed.
        /// </summary>
        protected virtual void OnDetached() {
            this.IsAttached = false;
            Dispose();
        }
        protected virtual void OnScriptList(string[] scripts) {
        }
        protected virtual void OnSupportsDebugging(bool commercialOnly, string processName) {
        }
        protected virtual void OnAddWatch(int id, WatchType type, int parentIndex, string objectName, string data) {
        }
        protected virtual void OnAddToLog(string line) {
            Trace.WriteLine("UnrealEngine trace: " + line);
        }
        protected virtual void OnShow() {
        }
        protected virtual void OnGameEnded() {
        }
        protected virtual void OnEditorLoadClass(string package, string className) {
        }
        protected virtual void OnEditorGotoLine(int line) {
        }
        protected virtual void OnEditorGotoLine(string objectName) {
        }
        protected virtual void OnCallStackClear() {
        }
        protected virtual void OnCallStackAdd(int line, int position, string text, int codeSize, long codeAddress) {
        }
        protected virtual void OnAddBreakpoint(int line, string classNameUppercase) {
        }
        protected virtual void OnRemoveBreakpoint(int line, string classNameUppercase) {
        }
        protected virtual void OnClearHierarchy() {
        }
        protected virtual void OnAddClassToHierarchy(string package, string baseClass, string derivedClass) {
        }
        protected virtual void OnBuildHierarchy() {
        }
        /// <summary>
        /// Throws InvalidOperationException while a listener exists; clears any earlier stop
        /// request before starting the new thread.
        /// </summary>
        public void StartListening() {
            if (_listenThread != null) {
                throw new InvalidOperationException();
            }
            _shutdownThread = 0;
            _listenThread = new Thread(ListenThread);
            _listenThread.Start();
        }
        public void StopListening() {
            // The listener clears the field itself when the game ends, so a local copy is joined.
            var listenThread = _listenThread;
            if (listenThread != null) {
                // The time is recorded before the flag is raised, so CheckForShutdown never pairs
                // a set flag with a stale time.
                _shutdownRequestTime = DateTime.Now;
                Interlocked.Increment(ref _shutdownThread);
                // When Dispose runs on the listener itself through OnDetached, joining would
                // deadlock, so the join is skipped.
                if (Thread.CurrentThread != listenThread) {
                    listenThread.Join();
                }
                _listenThread = null;
            }
        }
        /// <summary>
        /// Connects as client to the incoming pipe, retrying until connected or stopped, then reads
        /// messages until an exception ends the loop: end of stream, cancellation, or an
        /// unsupported command. Every such exception is swallowed, and the finally block detaches
        /// the endpoint whether or not a connection was ever made.
        /// </summary>
        private void ListenThread() {
            try {
                var pipeName = "WtDebuggerUc2Vs" + _gamePid;
                using (var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut)) {
                    var pipeWrapper = new NamedPipeClientStreamWrapper(pipe);
                    while (_shutdownThread == 0) {
                        try {
                            // A failed or timed-out attempt returns to the loop head, which is
                            // where a stop request is noticed before a connection exists.
                            if (pipeWrapper.TryConnect(100)) {
                                // Disposing this reader also closes the pipe.
                                using (var reader = new BinaryReader(pipe)) {
                                    // Left only by an exception; there is no normal exit once
                                    // connected.
                                    while (true) {
                                        NextMessage(reader);
                                    }
                                }
                            }
                        }
                        catch (TimeoutException) {
                        }
                    }
                }
            } catch {
            }
            finally {
                try {
                    OnDetached();
                }
                catch {
                }
            }
        }
        /// <summary>
        /// Message layout: int32 id, two uint32 values, then two optional strings, each preceded by
        /// a bool that is false when the string is absent and left null. Only the id read polls for
        /// shutdown; once a message has started, the rest is read with blocking calls.
        /// </summary>
        private void NextMessage(BinaryReader reader) {
            var id = ReadInt32(reader.BaseStream as PipeStream);
            var dword1 = reader.ReadUInt32();
            var dword2 = reader.ReadUInt32();
            string str1 = null;
            if (reader.ReadBoolean()) {
                str1 = reader.ReadString();
            }
            string str2 = null;
            if (reader.ReadBoolean()) {
                str2 = reader.ReadString();
            }
            var retval = Receive((DebuggerCommands)id, dword1, dword2, str1, str2);
            // AddWatch is the only command answered; Receive's return value goes back as 4 raw
            // bytes.
            if (id == (int)DebuggerCommands.AddWatch) {
                WriteUInt32(reader.BaseStream as PipeStream, retval);
            }
        }
        /// <summary>
        /// Waits in 250 ms slices so a stop request can interrupt an idle read through
        /// CheckForShutdown.
        /// </summary>
        private Int32 ReadInt32(PipeStream stream) {
            var buffer = new byte[4];
            // Reads until all 4 bytes are in; a read of 0 bytes means the peer closed the pipe.
            for (var count = 0; count < 4; ) {
                var ar = stream.BeginRead(buffer, count, 4 - count, null, null);
                while (!ar.AsyncWaitHandle.WaitOne(250, false)) {
                    CheckForShutdown();
                }
                var read = stream.EndRead(ar);
                if (read == 0)
                    throw new EndOfStreamException();
                count += read;
            }
            return BitConverter.ToInt32(buffer, 0);
        }
        /// <summary>
        /// Same polling wait as ReadInt32, used for the 4-byte reply.
        /// </summary>
        private void WriteUInt32(PipeStream stream, UInt32 value) {
            var buffer = BitConverter.GetBytes(value);
            var ar = stream.BeginWrite(buffer, 0, 4, null, null);
            while (!ar.AsyncWaitHandle.WaitOne(250, false)) {
                CheckForShutdown();
            }
            stream.EndWrite(ar);
        }
        /// <summary>
        /// Throws OperationCanceledException only once a stop was requested more than 300 ms ago;
        /// with 250 ms polls, a blocked read ends somewhere between 300 and 550 ms after the
        /// request.
        /// </summary>
        private void CheckForShutdown() {
            if (_shutdownThread != 0 && (DateTime.Now - _shutdownRequestTime) > TimeSpan.FromMilliseconds(300)) {
                throw new OperationCanceledException();
            }
        }
    }
    /// <summary>
    /// Stored by Watches; _parent is -1 for top-level entries and otherwise the id of the parent
    /// entry.
    /// </summary>
    internal struct WatchData {
        public Int32 _id;
        public Int32 _parent;
        public WatchType _type;
        public string _name;
        public string _data;
        /// <summary>
        /// Drops a trailing parenthesized part: "Count (int)" gives "Count".
        /// </summary>
        public string Name {
            get {
                if (_name.EndsWith(")") && _name.Contains('(')) {
                    return _name.Substring(0, _name.LastIndexOf('(')).Trim();
                }
                return _name;
            }
        }
        /// <summary>
        /// Returns the text inside the last parentheses when the name ends with ")": "Count (int)"
        /// gives "int"; with no "(" or an empty "()" the result is empty.
        /// </summary>
        public string LocalDataType {
            get {
                if (_name.EndsWith(")")) {
                    var leftParenthesisIndex = _name.LastIndexOf("(");
                    if (0 <= leftParenthesisIndex && leftParenthesisIndex < (_name.Length - 1)) {
                        return _name.Substring(leftParenthesisIndex + 1, _name.Length - leftParenthesisIndex - 2).Trim();
                    }
                }
                return string.Empty;
            }
        }
    }
    /// <summary>
    /// Entries form a tree through _parent: top-level ones are filtered by type and children are
    /// found by parent id. The queries are lazy, so they reflect the dictionary when enumerated,
    /// and changing it during enumeration throws InvalidOperationException.
    /// </summary>
    public class Watches {
        Dictionary<Int32, WatchData> _watches;
        Int32 _nextId;
        public Watches() {
            _watches = new Dictionary<Int32, WatchData>();
            _nextId = 1;
        }
        internal IEnumerable<WatchData> Globals {
            get {
                return GetWatches(WatchType.Global);
            }
        }
        internal IEnumerable<WatchData> Locals {
            get {
                return GetWatches(WatchType.Local);
            }
        }
        internal IEnumerable<WatchData> UserWatches {
            get {
                return GetWatches(WatchType.User);
            }
        }
        /// <summary>
        /// Returns a copy of the struct, or null for an unknown id.
        /// </summary>
        internal WatchData? GetWatch(Int32 id) {
            WatchData watch;
            if (_watches.TryGetValue(id, out watch)) {
                return watch;
            }
            return null;
        }
        internal IEnumerable<WatchData> GetWatchChildren(Int32 id) {
            return _watches.Values.Where(watch=>watch._parent == id);
        }
        /// <summary>
        /// _nextId is incremented before use, so the first entry after construction or a full clear
        /// gets id 2, then 3, and so on.
        /// </summary>
        internal Int32 AddWatch(WatchType type, Int32 parentIndex, string objectName, string data) {
            var newIndex = Interlocked.Increment(ref _nextId);
            _watches.Add(newIndex, new WatchData { _id = newIndex, _parent = parentIndex, _type = type, _name = objectName, _data = data });
            return newIndex;
        }
        internal void ClearWatches() {
            lock (_watches) {
                _watches.Clear();
                _nextId = 1;
            }
        }
        /// <summary>
        /// Removes one kind only; ids restart only when nothing of any kind remains, so surviving
        /// entries keep unique ids.
        /// </summary>
        internal void ClearWatches(WatchType watchType) {
            lock (_watches) {
                var keysToRemove = _watches.Values.Where(data => data._type == watchType).Select(data => data._id).ToArray();
                foreach (var key in keysToRemove) {
                    _watches.Remove(key);
                }
                if (_watches.Count == 0) {
                    _nextId = 1;
                }
            }
        }
        internal void LockList(WatchType watchType) {
        }
        internal void UnlockList(WatchType watchType) {
        }
        /// <summary>
        /// Only entries whose parent is -1; nested ones are reached through GetWatchChildren.
        /// </summary>
        private IEnumerable<WatchData> GetWatches(WatchType watchType) {
            return _watches.Values.Where(watch => watch._type == watchType).Where(watch => watch._parent == -1);
        }
    }
}

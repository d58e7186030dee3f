/*
 * Connects the Visual Studio debug engine to a running UnrealScript game through the pipes of
 * VsEndPoint. Public methods turn debugger requests into text commands sent through SendCommand,
 * and the overridden On... callbacks record the game's replies and raise DebugEvent. Watches, call
 * stack frames and breakpoints are cached in the fields at the end of the class. When the game
 * stops (OnShow), when the frame changes or when a value is set, the watch caches are cleared and
 * fetched again on demand. Breakpoints move from a queue (before attach) to pending (sent but
 * unconfirmed) to bound (confirmed by the game). ReadMemory and WriteMemory use a binary request
 * and reply exchange under PipeLock instead of text commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.Principal;
using Microsoft.VisualStudio.Debugger.Interop;
using UcDebuggerPipes;
using DebugBase;
using DebugBase.Extensions;
using EnvDTE;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages;
using Pimp.VisualStudio.Utility;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
    /// <summary>
    /// Only one debugging session per game process: the id goes to VsEndPoint, and OnGameEnded
    /// disposes this instance.
    /// </summary>
    public class UcWtInterface : VsEndPoint
    {
        /// <summary>
        /// Every message written to the pipe starts with one of three distinct integers: SanityKey
        /// for text commands sent through Send, and the two keys below for the binary memory
        /// requests.
        /// </summary>
        private const int SanityKey = 0xdead;
        private const int ReadMemoryKey = SanityKey - 2;
        private const int WriteMemoryKey = SanityKey - 1;

		#region Methods
		/// <summary>
		/// The watch and call stack caches start empty, and Scripts starts as an empty array so the
		/// first OnScriptList reports every script it receives as loaded.
		/// </summary>
		public UcWtInterface(int gameProcessId) : base(gameProcessId)
		{
            this._callstack = new List<StackFrameInfo>();
            this._watches   = new Dictionary<int, WatchData>();
            Scripts = new string[0];
		}

		/// <summary>
		/// Holds the last script list the game reported. OnScriptList compares the next list
		/// against it to produce load and unload events.
		/// </summary>
		public string[] Scripts { get; private set; }

        public bool GameSupportsSelfInEE { get; set; }

		/// <summary>
		/// The wrapper is built over the live list. Callers see later appends, but they do not see
		/// the new list that replaces it after OnCallStackClear.
		/// </summary>
		public ReadOnlyCollection<StackFrameInfo> CallStack
		{
			get
			{
				return new ReadOnlyCollection<StackFrameInfo>(this._callstack);
			}
		}

		/// <summary>
		/// Sends getlocals at most once per stop. The flag is reset by OnShow, ChangeStack and
		/// SetDataValue. The result is read from _watches, so it is only as complete as the replies
		/// recorded through OnAddWatch when SendCommand returned.
		/// </summary>
		public WatchData[] Locals
		{
			get
			{
				if (!this._haveLocals)
				{
					this.SendCommand("getlocals");

					this._haveLocals = true;
				}
				return GetWatches(WatchType.Local).ToArray();
			}
		}

		/// <summary>
		/// Same caching pattern as Locals, using its own flag and the getglobals command.
		/// GetWatchChild and GetWatchChildren also use this list for the SelfId pseudo-watch.
		/// </summary>
		public WatchData[] Globals
		{
			get
			{
                if (!this._haveGlobals)
                {
                    this.SendCommand("getglobals");

                    this._haveGlobals = true;
                }
				return GetWatches(WatchType.Global).ToArray();
			}
		}

        /// <summary>
        /// Not cached: every read sends getuserwatches, then returns the top-level user watches
        /// already held in _watches.
        /// </summary>
        public WatchData[] UserWatches
        {
            get
            {
                this.SendCommand("getuserwatches");

                return GetWatches(WatchType.User).ToArray();
            }
        }

        /// <summary>
        /// Negative on purpose: GetWatchData rejects ids at or below zero, so this id never reaches
        /// the cache or the game. GetWatchChild and GetWatchChildren map it to the globals instead.
        /// </summary>
        public int SelfId { get { return -2; } }

        /// <summary>
        /// Comes from the class named in the last OnEditorLoadClass. It is empty until then.
        /// </summary>
        public string SelfType { get { return this._currentClass ?? string.Empty; } }

        public string SelfName
        {
            get
            {
                // Searches the globals, and then their base-class chains, for a child named Name.
                // The game's quoted string value has its quotes trimmed, and "(...)" is returned
                // when nothing is found.
                var nameWatch = GetWatchChild(this.SelfId, "Name", true);
                if (nameWatch == null)
                    return "(...)";
                return nameWatch.Value.Data.Trim('"');
            }
        }

        /// <summary>
        /// Top-level entries only: children carry the id of their parent watch, and top-level
        /// watches have ParentIndex -1.
        /// </summary>
        private IEnumerable<WatchData> GetWatches(WatchType watchType)
        {
            return _watches.Values.Where(watch => watch.Type == watchType).Where(watch => watch.ParentIndex == -1);
        }

        /// <summary>
        /// Zero and negative ids, including SelfId and a top-level watch's ParentIndex of -1,
        /// return null without asking the game.
        /// </summary>
        public WatchData? GetWatchData(int id)
        {
            if (id <= 0)
                return null;

            WatchData watch;
            if (this._watches.TryGetValue(id, out watch))
                return watch;

            // On a cache miss, the game is asked for the single watch. The second lookup finds it
            // only if the reply was recorded through OnAddWatch before SendCommand returned.
            var commandText = String.Format("getwatch {0}", id);
            this.SendCommand(commandText);

            if (this._watches.TryGetValue(id, out watch))
                return watch;

            return null;
        }

        public WatchData? GetWatchChild(int id, string name, bool includeBases)
        {
            IEnumerable<WatchData> searchData = null;

            // Self has no watch entry of its own, so every global is searched as if it were one of
            // Self's children.
            if (id == this.SelfId)
            {
                searchData = this.Globals;
            }
            else
            {
                var parent = this.GetWatchData(id);
                if (parent == null)
                    return null;

                searchData = Enumerable.Repeat(parent.Value, 1);
            }

            // The first hit wins. With Self this follows the order of _watches.Values, so a name
            // found in two globals resolves to whichever comes first.
            foreach (WatchData watch in searchData)
            {
                WatchData? match = GetWatchChild(watch, name, includeBases);
                if (match != null)
                    return match;
            }

            return null;
        }
        /// <summary>
        /// WatchData is a struct, so FirstOrDefault yields a default value with Id 0 when nothing
        /// matches; Id 0 serves as the "not found" test. An exact-case match is returned directly.
        /// A miss, or a match that differs only in case, goes on to the "[[ Base Class ]]" child,
        /// and the search recurses into that base. For example, looking up "health" where only
        /// "Health" exists never returns "Health"; the search continues in the base classes.
        /// </summary>
        public WatchData? GetWatchChild(WatchData current, string name, bool includeBases)
        {
            WatchData child;

            child = current.GetChildren(this).FirstOrDefault(watch => watch.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (child.Id == 0 && !includeBases)
                return null; // child does not exist
            if (child.Name == name)
                return child; // case-sensitive match

            child = current.GetChildren(this).FirstOrDefault(watch => watch.Data == "[[ Base Class ]]");
            if (child.Id == 0)
                return null; // no base class, so probably not found

            return GetWatchChild(child, name, includeBases);
        }

        /// <summary>
        /// The cached children are used if any exist; only when none exist is getwatchchildren
        /// sent. The returned sequence is a deferred query over _watches, so it reflects the cache
        /// when it is enumerated, not when it was returned.
        /// </summary>
        public IEnumerable<WatchData> GetWatchChildren(int id)
        {
            if (id == this.SelfId)
                return this.Globals;

            IEnumerable<WatchData> watches = this._watches.Values.Where(watch => watch.ParentIndex == id);
            // A watch that really has no children finds no cached entries, so each call for it
            // sends the command again.
            if (!watches.GetEnumerator().MoveNext())
            {
                string commandText = String.Format("getwatchchildren {0}", id);

                this.SendCommand(commandText);

                watches = this._watches.Values.Where(watch => watch.ParentIndex == id);
            }

            return watches;
        }

        /// <summary>
        /// Returns 0 when no user watch has exactly this name, because the default WatchData has Id
        /// 0.
        /// </summary>
        public int FindUserWatch(string text)
        {
            return this.UserWatches.FirstOrDefault(data => data.Name == text).Id;
        }

        /// <summary>
        /// The load-complete event is raised first. Breakpoints queued before the attach are then
        /// sent, and the script list is requested.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            DebugEventBase debugEvent = new DebugLoadCompleteEvent();
            OnDebugEvent(new DebugEventArgs(debugEvent));

            this.AddQueuedBreakpoints();
            this.GetScriptList();
        }

        protected override void OnDetached()
        {
            base.OnDetached();

            DebugEventBase debugEvent = new DebugProgramDestroyEvent();

            OnDebugEvent(new DebugEventArgs(debugEvent));
        }

        /// <summary>
        /// The reported list is compared with the previous one in both directions. For example,
        /// going from {A, B} to {B, C} raises a load event for C and an unload event for A. A null
        /// list counts as empty, so every known script is unloaded.
        /// </summary>
        protected override void OnScriptList(string[] scripts)
        {
            if (scripts == null)
                scripts = new string[0];

            foreach (string script in scripts)
            {
                if (!Scripts.Contains(script))
                {
                    var mod = new DebugModule { Location = script };
                    DebugEventBase debugEvent = new DebugModuleLoadEvent(mod, "", false); // load event

                    OnDebugEvent(new DebugEventArgs(debugEvent));
                }
            }

            foreach (string script in this.Scripts)
            {
                if (!scripts.Contains(script))
                {
                    var mod = new DebugModule { Location = script };
                    DebugEventBase debugEvent = new DebugModuleLoadEvent(mod, "", true); // unload event

                    OnDebugEvent(new DebugEventArgs(debugEvent));
                }
            }

            this.Scripts = scripts;
        }

        protected override void OnSupportsDebugging(bool commercialOnly, string processName)
        {
            // The license check is keyed by the executable's file name without its extension. If
            // the feature is refused, the game is told to stop debugging.
            var gameName = Path.GetFileNameWithoutExtension(processName);
            if (!UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(gameName, 40))
                StopDebugging();
        }

        protected override void OnAddToLog(string line)
        {
            // The HaltOnScriptAccessedNone option is read on the first log line after the options
            // page becomes available, and sent once with BreakOnNone. While the page is missing,
            // _haltOnNone stays null and the read is retried on the next line.
            if (!this._haltOnNone.HasValue)
            {
                var options = UnrealScriptLanguageProviderPackage.Instance.UcOptionsPageDebugging;
                if (options != null)
                {
                    this._haltOnNone = options.HaltOnScriptAccessedNone;
                }

                if (this._haltOnNone.HasValue)
                    this.BreakOnNone(this._haltOnNone.Value);
            }

            // These internal protocol lines go only to Trace. Every other line is shown as
            // debugger output.
            if (line.StartsWith("Log: Callback: ", StringComparison.Ordinal)
                || line.StartsWith("Log: > > bIsAttached", StringComparison.Ordinal)
                || line.StartsWith("Log: <<< bIsAttached", StringComparison.Ordinal))
            {
                Trace.WriteLine(line);
            }
            else
            {
                DebugEventBase debugEvent = new DebugOutputStringEvent(line);
                OnDebugEvent(new DebugEventArgs(debugEvent));
            }
        }

        protected override void OnAddWatch(int id, WatchType type, int parentIndex, string objectName, string data)
        {
            var watch = new WatchData
            {
                Id          = id,
                Type        = type,
                ParentIndex = parentIndex,
                ObjectName  = objectName,
                Data        = data
            };

            // Keyed by id, so a repeated reply for the same watch overwrites the earlier entry.
            this._watches[id] = watch;
        }

        /// <summary>
        /// The game's confirmation moves the breakpoint from pending to bound and reports it as
        /// bound to Visual Studio. A confirmation with no pending entry for its line and class is
        /// ignored.
        /// </summary>
        protected override void OnAddBreakpoint(int line, string classNameUppercase)
        {
            PendingBreakpoint bp;
            // PendingBreakpoint keys upper-case the class name, so they match regardless of the
            // case the game sends.
            var key = PendingBreakpoint.GetHashCode(line, classNameUppercase);
            if (this._pendingBreakpoints.TryGetValue(key, out bp))
            {
                this._breakpoints.Add(key, bp);
                this._pendingBreakpoints.Remove(key);

                DebugEventBase debugEvent = new DebugBreakpointBoundEvent(bp._boundBreakpoint.GetPendingBreakpoint(), bp._boundBreakpoint);
                OnDebugEvent(new DebugEventArgs(debugEvent));
            }
        }

        protected override void OnRemoveBreakpoint(int line, string classNameUppercase)
        {
            var key = PendingBreakpoint.GetHashCode(line, classNameUppercase);
            // Removal from the bound set happens only here, when the game confirms;
            // RemoveBreakpoint itself only sends the command.
            this._breakpoints.Remove(key);
        }

        protected override void OnCallStackClear()
        {
            // A new list replaces the old one, so wrappers returned earlier by CallStack keep the
            // previous frames.
            this._callstack = new List<StackFrameInfo>();
        }

        /// <summary>
        /// Each new frame is inserted at the front with number -1, and then every frame's number is
        /// incremented. So the newest frame becomes 0 and earlier ones move up by one. For example,
        /// after adding X, Y and Z, the frames are Z=0, Y=1, X=2. The selected frame is reset to 0.
        /// </summary>
        protected override void OnCallStackAdd(int line, int position, string text, int codeSize, long codeAddress)
        {
            _currentFrame = 0;
            var callStackInfo = new StackFrameInfo
            {
                _frameNumber = -1, // will be adjusted below
                _line        = line,
                _position    = position,
                _text        = text,
                _codeSize    = codeSize,
                _codeAddress = codeAddress,
            };
            this._callstack.Insert(0, callStackInfo);

            // adjust frame numbers
            for (int i = 0; i < this._callstack.Count; i++)
            {
                // StackFrameInfo is a class, so this updates the object held in the list.
                this._callstack[i]._frameNumber++;
            }
        }

        protected override void OnEditorGotoLine(int line)
        {
            this._currentLine = line;
        }

        protected override void OnEditorGotoLine(string objectName)
        {
            this._currentObject = objectName;
        }

        protected override void OnEditorLoadClass(string package, string className)
        {
            this._currentPackage = package;
            this._currentClass   = className;
        }

        /// <summary>
        /// Handles the game stopping. Repeat calls are ignored until a command with hideFrontEnd
        /// clears _frontendShown. Every watch cache is cleared because values may have changed
        /// while running. A step in progress takes precedence; otherwise a bound breakpoint at the
        /// current line is reported, and otherwise a plain break.
        /// </summary>
        protected override void OnShow()
        {
            if (this._frontendShown)
                return;

            this._frontendShown = true;
            this._watches.Clear();
            this._userWatches.Clear();
            this._haveLocals = false;
            this._haveGlobals = false;

            DebugEventBase debugEvent = null;

            if (!this._entryPointReached)
                this._entryPointReached = true;

            if (this._stepInProgress)
            {
                this._stepInProgress = false;
                debugEvent = new DebugStepCompleteEvent();

                OnDebugEvent(new DebugEventArgs(debugEvent));
            }

            else
            {
                PendingBreakpoint bp;
                // The key is built from the current line and "package.class", so it matches only
                // if the breakpoint was registered with that same package-qualified class name
                // (case aside).
                if (this._breakpoints.TryGetValue(PendingBreakpoint.GetHashCode(this._currentLine, this._currentPackage + "." + this._currentClass), out bp))
                {
                    // hit a breakpoint
                    debugEvent = new DebugBreakpointEvent(new IDebugBoundBreakpoint2[] { bp._boundBreakpoint });

                    OnDebugEvent(new DebugEventArgs(debugEvent));

                    return;
                }

                // hit a step, or the game paused
                debugEvent = new DebugBreakEvent();

                OnDebugEvent(new DebugEventArgs(debugEvent));
            }
        }

        /// <summary>
        /// When the game ends, the endpoint and its pipes are disposed.
        /// </summary>
        protected override void OnGameEnded()
        {
            this.Dispose();
        }
        #endregion

        #region SendCommand methods

        private bool SendCommand(string commandText)
        {
            return SendCommand(commandText, false);
        }

        private bool SendCommand(string commandText, bool hideFrontEnd)
        {
            // Commands that let the game run clear _frontendShown. Go then refuses to send until
            // the next OnShow, and that OnShow is processed instead of being ignored as a repeat.
            this._frontendShown = this._frontendShown && !hideFrontEnd;

            try
            {
                // The game's reply callbacks may run before Send returns. AddBreakpoint and
                // GetWatchData depend on this ordering.
                this.Send(SanityKey, commandText);
                return true;
            }
            catch (IOException)
            {
                // the Send method might throw when the win32 process exited
                // and the kernel has not had a chance to clean up resources, inaccurately so
                // reporting the pipe as still connected... that's a race condition IMO
                return false;
            }
            catch (ObjectDisposedException)
            {
                // The game's answer (GameEnded) can dispose the pipe while the command is still being sent.
                return false;
            }
        }

        /// <summary>
        /// Binary request: the key, the 64-bit address and the requested length are written, then
        /// an Int32 count is read, followed by that many bytes, which are copied into data. The
        /// lock keeps another thread's message from interleaving with the request or its reply. The
        /// returned count may be zero, and nothing is copied when it is not positive. A count
        /// larger than data.Length makes Array.Copy throw.
        /// </summary>
        public int ReadMemory(long address, byte[] data)
        {
            if (this.PipeToUc == null)
                throw new System.IO.IOException("Pipe Exception");

            if (this.WriterToUc == null || !this.PipeToUc.IsConnected)
                throw new System.IO.IOException("Pipe Exception");

            try
            {
                lock (this.PipeLock)
                {
                    this.WriterToUc.Write(ReadMemoryKey);
                    this.WriterToUc.Write(address);
                    this.WriterToUc.Write(data.Length);

                    int bytesRead = this.ReaderToUc.ReadInt32();

                    if (bytesRead > 0)
                    {
                        byte[] bytes = this.ReaderToUc.ReadBytes(bytesRead);
                        Array.Copy(bytes, data, bytes.Length);
                    }

                    return bytesRead;
                }
            }
            catch (IOException)
            {
                throw;
            }
        }

        /// <summary>
        /// Binary request: the key, address, length and the bytes themselves are written, then the
        /// game's Boolean reply is returned. The exchange holds PipeLock for the same reason as
        /// ReadMemory.
        /// </summary>
        public bool WriteMemory(long address, byte[] data)
        {
            if (this.PipeToUc == null)
                throw new System.IO.IOException("Pipe Exception");

            if (this.WriterToUc == null || !this.PipeToUc.IsConnected)
                throw new System.IO.IOException("Pipe Exception");

            try
            {
                lock (this.PipeLock)
                {
                    this.WriterToUc.Write(WriteMemoryKey);
                    this.WriterToUc.Write(address);
                    this.WriterToUc.Write(data.Length);
                    this.WriterToUc.Write(data);

                    return this.ReaderToUc.ReadBoolean();
                }
            }
            catch (IOException)
            {
                throw;
            }
        }
        /// <summary>
        /// Maps upper-cased class names to the source file given in AddBreakpoint. The last file
        /// registered for a class wins.
        /// </summary>
        public Dictionary<string, string> ClassFiles { get { return this._classfiles; } }

        /// <summary>
        /// Guarded against reentry, because commands can trigger callbacks that call back into
        /// attach handling. The queue is copied and emptied under its lock, so breakpoints added
        /// meanwhile wait for the next call. Each breakpoint that is sent becomes pending. Each one
        /// whose send fails goes back into the queue for a later attach.
        /// </summary>
        private void AddQueuedBreakpoints()
        {
            if (this._addingBreakpoints)
                return;

            if (this._queuedBreakpoints.Count == 0)
                return;

            try
            {
                this._addingBreakpoints = true;

                QueuedBreakpoint[] breakpointList;

                lock (this._queuedBreakpoints)
                {
                    breakpointList = this._queuedBreakpoints.ToArray();
                    this._queuedBreakpoints.Clear();
                }

                foreach (QueuedBreakpoint qb in breakpointList)
                {
                    if (this.SendCommand(qb._command))
                    {
                        var pb = new PendingBreakpoint
                        {
                            _line = qb._line,
                            _classname = qb._classname,
                            _boundBreakpoint = qb._boundBreakpoint,
                        };
                        this._pendingBreakpoints[pb.GetHashCode()] = pb;
                    }
                    else
                    {
                        // put back, for retry upon attach
                        lock (this._queuedBreakpoints)
                        {
                            this._queuedBreakpoints.Add(qb);
                        }
                    }
                }
            }
            finally
            {
                this._addingBreakpoints = false;
            }
        }

		public bool AddBreakpoint(string filename, string classname, int line, IDebugBoundBreakpoint2 boundBreakpoint)
		{
            // The file is recorded even when the breakpoint is only queued.
            this._classfiles[classname.ToUpperInvariant()] = filename;

			string commandText = String.Format("addbreakpoint {0} {1}", classname, line);

            // Returns true once the command is sent. When not attached, the breakpoint is queued
            // and false is returned; AddQueuedBreakpoints sends it on attach. A failed send while
            // attached throws, and the pending entry stays registered.
            if (this.IsAttached)
            {
                // Pending before the command goes out: the game's confirmation can arrive before
                // SendCommand returns.
                var bp = new PendingBreakpoint
                {
                    _line = line,
                    _classname = classname,
                    _boundBreakpoint = boundBreakpoint,
                };
                this._pendingBreakpoints[bp.GetHashCode()] = bp;

                if (!this.SendCommand(commandText))
                    throw new System.IO.IOException("Could not add breakpoint.");

                return true;
            }

            var qb = new QueuedBreakpoint();
            qb._line = line;
            qb._classname = classname;
            qb._boundBreakpoint = boundBreakpoint;
            qb._command = commandText;

            lock (this._queuedBreakpoints)
            {
                this._queuedBreakpoints.Add(qb);
            }

            return false;
		}

		public void RemoveBreakpoint(string classname, int line)
		{
			string commandText = String.Format("removebreakpoint {0} {1}", classname, line);

			SendCommand(commandText);
		}

		public void AddWatch(string watchname)
		{
            // The check is case-sensitive on the exact text. The list is emptied by OnShow,
            // ChangeStack and SetDataValue, so the same watch is sent again after those.
            if (this._userWatches.Contains(watchname))
                return;

            this._userWatches.Add(watchname);
			string commandText = String.Format("addwatch {0}", watchname);

			SendCommand(commandText);
		}

        public void SetCondition(string watchText, string conditionValue)
        {
            string commandText = String.Format("setcondition {0} {1}", watchText, conditionValue);

            SendCommand(commandText);
        }

		public void GetStack()
		{
			string commandText = "getstack";

			SendCommand(commandText);
		}

		/// <summary>
		/// Selecting the current frame again does nothing. Any other frame clears all watch caches,
		/// because locals and values depend on the frame, and records the frame before the command
		/// goes out.
		/// </summary>
		public void ChangeStack(int stackNumber)
		{
            if (this._currentFrame == stackNumber)
                return; // no need to do anything

            this._haveGlobals = false;
            this._haveLocals = false;
            this._watches.Clear();
            this._userWatches.Clear();

            this._currentFrame = stackNumber;
			string commandText = String.Format("changestack {0}", stackNumber);

			SendCommand(commandText);
		}

		public void ChangeStack(UcStackFrame stackFrame)
		{
			ChangeStack(stackFrame.FrameNumber);
		}

        public void SetDataWatch(string watchText)
        {
            string commandText = String.Format("setdatawatch {0}", watchText);

            SendCommand(commandText);
        }

        /// <summary>
        /// Every watch cache is cleared before sending, so the next read of locals, globals or
        /// children fetches the updated values from the game.
        /// </summary>
        public string SetDataValue(long property, long data, string value)
        {
            this._haveGlobals = false;
            this._haveLocals = false;
            this._watches.Clear();
            this._userWatches.Clear();

            string commandText = String.Format("setdatavalue {0} {1} {2}", property, data, value);

            SendCommand(commandText);

            return null;
        }

        public void BreakOnNone(bool enabled)
        {
            // The flag goes over the pipe as 1 or 0.
            int param = enabled ? 1 : 0;
            string commandText = String.Format("breakonnone {0}", param);

            SendCommand(commandText);
        }

		/// <summary>
		/// Asks the game to pause. The resulting stop arrives through OnShow, which raises
		/// DebugBreakEvent unless a step or a bound breakpoint applies.
		/// </summary>
		public void Break()
		{
            if (!this._entryPointReached)
                this._entryPointReached = true;

            this.GetScriptList();

            string commandText = "break";

			SendCommand(commandText);
		}

        private void GetScriptList()
        {
        }

        /// <summary>
        /// Sent with hideFrontEnd, because the game no longer sits in the stopped state afterwards.
        /// </summary>
        public bool StopDebugging()
		{
			string commandText = "stopdebugging";

            return this.SendCommand(commandText, true);
		}

		public bool Terminate()
		{
			string commandText = "terminate";

            return this.SendCommand(commandText, true);
		}

		public void ClearBreaks()
		{
			string commandText = "clearbreaks";

			SendCommand(commandText);
		}

		/// <summary>
		/// Sent only while the game is stopped (after OnShow and before any running command).
		/// Otherwise the call does nothing.
		/// </summary>
		public void Go()
		{
            if (!this._frontendShown)
                return;

            string commandText = "go";

            this.SendCommand(commandText, true);
		}

		public void StepInto()
		{
            // Marks the step so that the next OnShow raises a step-complete event instead of a
            // breakpoint or break event.
            this._stepInProgress = true;
			string commandText = "stepinto";

			this.SendCommand(commandText, true);
		}

		public void StepOver()
		{
            this._stepInProgress = true;
			string commandText = "stepover";

			this.SendCommand(commandText, true);
		}

		public void StepOut()
		{
            this._stepInProgress = true;
			string commandText = "stepoutof";

			this.SendCommand(commandText, true);
		}

        /// <summary>
        /// Every debug engine event (load, module, output, breakpoint, step, break, destroy) is
        /// raised through this one event.
        /// </summary>
        public event EventHandler<DebugEventArgs> DebugEvent;
        protected virtual void OnDebugEvent(DebugEventArgs e)
        {
            if (this.DebugEvent != null)
                this.DebugEvent(this, e);
        }
        #endregion

        #region Nested types

        /// <summary>
        /// One entry of the game's watch tree. ParentIndex links it to its parent watch, or is -1
        /// at the top level. ObjectName can carry a "(type,property,object)" suffix and an
        /// "[index]" suffix, which the properties below parse. A default value has Id 0, which the
        /// lookups treat as "not found".
        /// </summary>
        public struct WatchData
        {
            public int Id;
            public WatchType Type;
            public int ParentIndex;
            public string ObjectName;
            public string Data;

            /// <summary>
            /// The "(...)" suffix is removed and "[[ X ]]" is shortened to "[X]". For example, "Foo
            /// (Int,10,20)" gives "Foo", and "[[ Actor ]]" gives "[Actor]".
            /// </summary>
            public string Name
            {
                get
                {
                    string dataName = this.ObjectName;
                    if (dataName == null)
                        return dataName;

                    int parenIndex = dataName.LastIndexOf('(');
                    if (dataName.EndsWith(")") && parenIndex != -1)
                    {
                        // remove the "(type,ObjectProps,Obj)" part that shows up in some of our object names
                        dataName = dataName.Substring(0, parenIndex).Trim();
                    }

                    if (dataName.StartsWith("[[ ") && dataName.EndsWith(" ]]"))
                    {
                        dataName = "[" + dataName.Substring(3, dataName.Length - 6) + "]";
                    }
                        
                    return dataName;
                }
            }

            public string ObjectNameWithoutIndex
            {
                get
                {
                    string objectName = this.ObjectName ?? String.Empty;

                    // The index is removed only when the name does not itself start with "[". For
                    // example, "Items[3]" gives "Items", while base-class style names such as
                    // "[Actor]" stay whole.
                    if (objectName.EndsWith("]") && !objectName.StartsWith("["))
                    {
                        int index = objectName.IndexOf('[');

                        if (index >= 0)
                        {
                            objectName = objectName.Substring(0, index);
                        }
                    }

                    return objectName;
                }
            }

            /// <summary>
            /// The text between the first "[" and the closing "]" is parsed. For example,
            /// "Items[3]" gives 3. A name without brackets, or with a non-numeric index such as
            /// "A[1][2]" (which yields "1][2"), gives -1.
            /// </summary>
            public int ObjectIndex
            {
                get
                {
                    string objectName = this.ObjectName ?? String.Empty;

                    if (!objectName.EndsWith("]"))
                    {
                        return -1;
                    }

                    int index = objectName.IndexOf('[');

                    if (index < 0)
                    {
                        return -1;
                    }

                    objectName = objectName.Substring(index + 1, objectName.Length - index - 2);

                    if (Int32.TryParse(objectName, out index))
                    {
                        return index;
                    }

                    return -1;
                }
            }

            /// <summary>
            /// Takes the text after the last "(" up to the next "," or ")". For example, "Foo
            /// (Int,10,20)" gives "Int". Names without a trailing ")" give an empty string.
            /// </summary>
            internal string LocalDataType
            {
                get
                {
                    if (this.ObjectName != null && this.ObjectName.EndsWith(")"))
                    {
                        int firstParen = this.ObjectName.LastIndexOf("(");

                        if (firstParen >= 0 && firstParen < this.ObjectName.Length - 1)
                        {
                            int nextSpecial = this.ObjectName.IndexOfAny(",)".ToCharArray(), firstParen);

                            return this.ObjectName.Substring(firstParen + 1, nextSpecial - firstParen - 1).Trim();
                        }
                    }

                    return string.Empty;
                }
            }

            /// <summary>
            /// Requires exactly three comma-separated parts in the trailing parentheses and parses
            /// the second as hex without a "0x" prefix. For example, "Foo (Int,1F,2A)" gives 31.
            /// Anything else gives 0, which GetAttributes treats as read-only.
            /// </summary>
            internal long ObjectPropertyAddress
            {
                get
                {
                    if (this.ObjectName != null && this.ObjectName.EndsWith(")"))
                    {
                        int firstParen = this.ObjectName.LastIndexOf("(");

                        if (firstParen >= 0 && firstParen < this.ObjectName.Length - 1)
                        {
                            string extIdentifiers = this.ObjectName.Substring(firstParen + 1, this.ObjectName.Length - firstParen - 2).Trim();

                            string[] props = extIdentifiers.Split(',');

                            long addr;

                            if (props.Length == 3 && Int64.TryParse(props[1], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out addr))
                            {
                                return addr;
                            }
                        }
                    }

                    return 0;
                }
            }

            /// <summary>
            /// Same parsing as ObjectPropertyAddress, but for the third part. For example, "Foo
            /// (Int,1F,2A)" gives 42.
            /// </summary>
            internal long ObjectAddress
            {
                get
                {
                    if (this.ObjectName != null && this.ObjectName.EndsWith(")"))
                    {
                        int firstParen = this.ObjectName.LastIndexOf("(");

                        if (firstParen >= 0 && firstParen < this.ObjectName.Length - 1)
                        {
                            string extIdentifiers = this.ObjectName.Substring(firstParen + 1, this.ObjectName.Length - firstParen - 2).Trim();

                            string[] props = extIdentifiers.Split(',');

                            long addr;

                            if (props.Length == 3 && Int64.TryParse(props[2], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out addr))
                            {
                                return addr;
                            }
                        }
                    }

                    return 0;
                }
            }

            /// <summary>
            /// Top-level watches have ParentIndex -1, which GetWatchData turns into null without
            /// asking the game.
            /// </summary>
            public WatchData? GetParent(UcWtInterface debuggerInterface)
            {
                return debuggerInterface.GetWatchData(this.ParentIndex);
            }

            public WatchData? GetChild(UcWtInterface debuggerInterface, string name, bool includeBases)
            {
                return debuggerInterface.GetWatchChild(this.Id, name, includeBases);
            }

            /// <summary>
            /// Uses the type from ObjectName when present. Otherwise a base-class entry takes its
            /// type from its bracketed Name ("[Actor]" gives "Actor"). An array element takes the
            /// element type from its parent: the second word of the parent's Data for a dynamic
            /// "Array", or the second word of a "Static ..." type. A plain "Array" becomes
            /// "array&lt;T&gt;" from this watch's Data. An "Object" type gains a class: Data
            /// "Pawn_3" gives "Object {Pawn}", a single word other than "None" gives "Object
            /// {Class}", and "None" leaves plain "Object".
            /// </summary>
            public string GetDataType(UcWtInterface debuggerInterface)
            {
                string type = this.LocalDataType;

                if (String.IsNullOrEmpty(type))
                {
                    if (this.Data == "[[ Base Class ]]")
                    {
                        // base class watches will not have this, so we workaround it...
                        type = this.Name;

                        if (type.StartsWith("[") && type.Length > 2)
                        {
                            type = type.Substring(1, type.Length - 2);
                        }
                    }
                    else
                    {
                        var parentData = this.GetParent(debuggerInterface);
                        if (parentData != null)
                        {
                            var parentType = parentData.Value.LocalDataType;

                            if (parentType.EndsWith("Array"))
                            {
                                if (parentType == "Array")
                                {
                                    // dynamic
                                    parentType = parentData.Value.Data.Split(' ').ElementAtOrDefault(1);
                                }
                                else if (parentType.StartsWith("Static"))
                                {
                                    // static
                                    parentType = parentType.Split(' ').ElementAtOrDefault(1);
                                }
                                else
                                {
                                    parentType = null;
                                }

                                if (parentType != null)
                                {
                                    type = parentType;
                                }
                            }
                        }
                    }
                }

                if (type.EndsWith("Array"))
                {
                    if (type == "Array")
                    {
                        string underlyingType = Data.Split(' ').ElementAtOrDefault(1);

                        if (!String.IsNullOrEmpty(underlyingType))
                        {
                            type = "array<" + underlyingType + ">";
                        }
                    }
                }
                else if (type == "Object" && Data != "[[ Base Class ]]")
                {
                    string className = String.Empty;
                    var split = Data.Split('_');
                    if (split.Length == 1 && split[0] != "None")
                    {
                        className = "Class";
                    }
                    else if (split.Length == 2)
                    {
                        int intValue;
                        if (int.TryParse(split[1], out intValue))
                        {
                            className = split[0];
                        }
                    }
                    if (!string.IsNullOrEmpty(className))
                    {
                        // The doubled braces are escapes, so the result has literal braces around
                        // the class name.
                        type = string.Format("Object {{{0}}}", className);
                    }
                }

                return type;
            }

            public enum_DBG_ATTRIB_FLAGS GetAttributes(UcWtInterface debuggerInterface)
            {
                return GetAttributes(debuggerInterface, enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_ALL);
            }

            /// <summary>
            /// A "not found in scope" message makes the value invalid and an error, and nothing
            /// else is set. Otherwise the entry is flagged as a base class or a class. It is
            /// expandable only if that flag was requested and children exist; checking for children
            /// may send getwatchchildren. It is flagged boolean for the exact texts "True" or
            /// "False", and read-only when either parsed address is missing.
            /// </summary>
            public enum_DBG_ATTRIB_FLAGS GetAttributes(UcWtInterface debuggerInterface, enum_DBG_ATTRIB_FLAGS fields)
            {
                enum_DBG_ATTRIB_FLAGS attribs = enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_NONE;

                if (this.Data.Contains("couldn't be found in local or global scope"))
                {
                    attribs |= enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_INVALID | enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_ERROR;
                }
                else
                {
                    if (this.Data == "[[ Base Class ]]")
                    {
                        attribs |= enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_BASECLASS;
                    }
                    else
                    {
                        attribs |= enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_CLASS;
                    }

                    if (((long)fields & (long)enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_OBJ_IS_EXPANDABLE) == (long)enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_OBJ_IS_EXPANDABLE &&
                        GetChildren(debuggerInterface).GetEnumerator().MoveNext())
                    {
                        attribs |= enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_OBJ_IS_EXPANDABLE;
                    }

                    if (((long)fields & (long)enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_BOOLEAN) == (long)enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_BOOLEAN)
                    {
                        if (this.Data == "True")
                        {
                            attribs |= enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_BOOLEAN
                                     | enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_BOOLEAN_TRUE;
                        }
                        else if (this.Data == "False")
                        {
                            attribs |= enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_BOOLEAN;
                        }
                    }

                    if (this.ObjectAddress <= 0 || this.ObjectPropertyAddress <= 0)
                    {
                        // ensure variables that are missing this information can't be changed in the UI
                        attribs |= enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_READONLY;
                    }
                }

                return attribs;
            }

            public IEnumerable<WatchData> GetChildren(UcWtInterface debuggerInterface)
            {
                return debuggerInterface.GetWatchChildren(this.Id);
            }

            /// <summary>
            /// Builds the name recursively through the parents. A member becomes "(parent).name",
            /// for example "(Self).Health". A base-class entry "[Actor]" under "obj" becomes
            /// "Actor(obj)". A top-level watch keeps its bare Name.
            /// </summary>
            public string GetFullName(UcWtInterface debuggerInterface)
            {
                string thisName = this.Name;

                var parent = this.GetParent(debuggerInterface);
                string parentName = string.Empty;
                if (parent != null)
                    parentName = parent.Value.GetFullName(debuggerInterface);

                if (!string.IsNullOrEmpty(this.Name))
                {
                    if (thisName.StartsWith("[")
                        && this.Data == "[[ Base Class ]]")
                    {
                        if (thisName.Length > 2)
                        {
                            thisName = thisName.Substring(1, thisName.Length - 2);
                        }

                        if (!string.IsNullOrEmpty(parentName))
                        {
                            thisName = string.Format("{0}({1})", thisName, parentName);
                        }
                    }
                    else if (!string.IsNullOrEmpty(parentName))
                    {
                        thisName = string.Format("({1}).{0}", thisName, parentName);
                    }
                }

                return thisName;
            }

            /// <summary>
            /// A base-class entry shows its type in braces, so "[Actor]" gives "{Actor}". With
            /// radix 16, values that parse as Int32 become eight hex digits: 255 gives "0x000000ff"
            /// and -1 gives "0xffffffff". Other text is returned unchanged.
            /// </summary>
            public string GetValue(int radix)
            {
                string dataValue = this.Data;
                if (this.Data == "[[ Base Class ]]")
                {
                    dataValue = "{" + this.Name.Substring(1, this.Name.Length - 2) + "}";
                }

                int intValue;
                if (radix == 16 && int.TryParse(dataValue, out intValue))
                    dataValue = "0x" + intValue.ToString("x8");

                return dataValue;
            }
        }

		/// <summary>
		/// A reference type, so OnCallStackAdd can renumber entries in place inside the list.
		/// </summary>
		public class StackFrameInfo
		{
			public int _frameNumber;
			public int _line;
			public int _position;
			public string _text;
			public int _codeSize;
			public long _codeAddress;
		}

        /// <summary>
        /// Breakpoint requested before attach. The command text is built up front, and
        /// AddQueuedBreakpoints sends it unchanged.
        /// </summary>
        private class QueuedBreakpoint
        {
            public string _command;
            public int _line;
            public string _classname;
            public IDebugBoundBreakpoint2 _boundBreakpoint;
        }

        /// <summary>
        /// Breakpoint sent to the game. The key combines the line and the upper-cased class name,
        /// so lookups from the game's upper-case callbacks and from mixed-case requests reach the
        /// same entry.
        /// </summary>
        private class PendingBreakpoint
        {
            public int _line;
            public string _classname;
            public IDebugBoundBreakpoint2 _boundBreakpoint;

            public override int GetHashCode()
            {
                return GetHashCode(this._line, this._classname);
            }

            public static int GetHashCode(int line, string classname)
            {
                return Tuple.Create(line, classname.ToUpperInvariant()).GetHashCode();
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Accessed under its own lock, because AddBreakpoint and AddQueuedBreakpoints both add to
        /// it.
        /// </summary>
        private List<QueuedBreakpoint> _queuedBreakpoints = new List<QueuedBreakpoint>();
        /// <summary>
        /// Sent but not yet confirmed. OnAddBreakpoint moves entries from here into _breakpoints.
        /// </summary>
        private Dictionary<int, PendingBreakpoint> _pendingBreakpoints = new Dictionary<int, PendingBreakpoint>();
        /// <summary>
        /// Confirmed breakpoints. OnShow looks them up to tell a breakpoint hit from a plain break.
        /// </summary>
        private Dictionary<int, PendingBreakpoint> _breakpoints = new Dictionary<int, PendingBreakpoint>();

        /// <summary>
        /// Stays null until the debugging options page is available. After that it holds the value
        /// already sent to the game.
        /// </summary>
        private bool? _haltOnNone;
        private List<StackFrameInfo> _callstack;
        private int _currentFrame;
        /// <summary>
        /// The watch cache keyed by watch id. It is filled only by OnAddWatch and emptied whenever
        /// the game stops, the frame changes or a value is set.
        /// </summary>
        private Dictionary<int, WatchData> _watches;

        private readonly Dictionary<string, string> _classfiles = new Dictionary<string, string>();
        private List<string> _userWatches = new List<string>();

        private bool _haveLocals;
        private bool _haveGlobals;
        private string _currentPackage;
        private string _currentClass;
        private int _currentLine;
        private string _currentObject;

        private bool _entryPointReached;
        private bool _stepInProgress;
        private bool _addingBreakpoints;
        /// <summary>
        /// True while the game is stopped and the stop has been processed. Commands that let the
        /// game run clear it.
        /// </summary>
        private bool _frontendShown;

        #endregion
    }
}

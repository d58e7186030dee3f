// Stand-in for the worker-thread base class of Visual Studio's Navigate To implementation, which is
// internal there and served by no package. A small working replacement: one background thread runs
// the queued calls in order; disposing runs the dispose actions on that thread and then ends it.
// Compiled into the main assembly (UnrealScriptLanguageProvider).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.VisualStudio.Language.NavigateTo.Implementation.Threading
{
    /// <summary>How Dispose runs the dispose actions.</summary>
    public enum DisposeAction
    {
        /// <summary>On the background thread; Dispose waits until they have run.</summary>
        SynchronousBackground,
        /// <summary>On the background thread; Dispose returns at once.</summary>
        AsynchronousBackground,
    }

    /// <summary>
    /// An object whose work runs on its own background thread, one queued call at a time.
    /// </summary>
    public abstract class ActiveObject : IDisposable
    {
        readonly DisposeAction _disposeAction;
        readonly Queue<Action> _queue = new Queue<Action>();
        readonly List<Action> _disposeActions = new List<Action>();
        readonly Thread _thread;
        bool _disposed;

        protected ActiveObject(DisposeAction disposeAction, string name)
        {
            _disposeAction = disposeAction;
            _thread = new Thread(Run) { Name = name, IsBackground = true };
            _thread.Start();
        }

        /// <summary>Queues a call for the background thread; false once the object is disposed.</summary>
        protected bool TryCallOnBackground(Action action)
        {
            lock (_queue)
            {
                if (_disposed)
                    return false;
                _queue.Enqueue(action);
                Monitor.Pulse(_queue);
                return true;
            }
        }

        /// <summary>Throws unless called on the background thread.</summary>
        protected void EnsureOnBackgroundThread()
        {
            if (Thread.CurrentThread != _thread)
                throw new InvalidOperationException("This call must run on the background thread of " + _thread.Name + ".");
        }

        /// <summary>Adds an action that Dispose runs on the background thread.</summary>
        protected void AddDisposeAction(Action action)
        {
            lock (_queue)
                _disposeActions.Add(action);
        }

        /// <summary>Called on the background thread when a queued call throws.</summary>
        protected virtual void OnUnhandledBackgroundException(Exception ex)
        {
        }

        public void Dispose()
        {
            Action[] disposeActions;
            lock (_queue)
            {
                if (_disposed)
                    return;
                // The dispose actions go after the calls already queued, and nothing is queued after them.
                disposeActions = _disposeActions.ToArray();
                foreach (Action action in disposeActions)
                    _queue.Enqueue(action);
                _queue.Enqueue(null);
                _disposed = true;
                Monitor.Pulse(_queue);
            }
            if (_disposeAction == DisposeAction.SynchronousBackground && Thread.CurrentThread != _thread)
                _thread.Join();
        }

        void Run()
        {
            while (true)
            {
                Action action;
                lock (_queue)
                {
                    while (_queue.Count == 0)
                        Monitor.Wait(_queue);
                    action = _queue.Dequeue();
                }
                if (action == null)
                    return;
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    OnUnhandledBackgroundException(ex);
                }
            }
        }
    }
}

/*
 * One shared instance owns a dedicated thread that takes queued tasks from a blocking collection
 * in arrival order and runs them one at a time. Tasks are never run inline, so all of them execute
 * on that thread.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Runs tasks one after another on a single background thread of low priority, so that
    /// parsing work never competes with the editor.
    /// </summary>
    public sealed class BackgroundParserTaskScheduler : TaskScheduler
    {
        private static readonly BackgroundParserTaskScheduler _default = new BackgroundParserTaskScheduler();

        private readonly BlockingCollection<Task> _tasks = new BlockingCollection<Task>();

        private BackgroundParserTaskScheduler()
        {
            // As a background thread it does not keep the process alive, and it runs below normal
            // priority.
            Thread thread = new Thread(Run)
            {
                IsBackground = true,
                Priority = ThreadPriority.BelowNormal,
                Name = "Background parser"
            };
            thread.Start();
        }

        /// <summary>
        /// Hides TaskScheduler.Default. The single instance, and with it the thread, is created
        /// when the static field is initialized.
        /// </summary>
        public new static BackgroundParserTaskScheduler Default
        {
            get { return _default; }
        }

        public override int MaximumConcurrencyLevel
        {
            get { return 1; }
        }

        private void Run()
        {
            // Blocks while the queue is empty. Nothing calls CompleteAdding, so the loop runs for
            // the life of the process.
            foreach (Task task in _tasks.GetConsumingEnumerable())
                TryExecuteTask(task);
        }

        protected override void QueueTask(Task task)
        {
            _tasks.Add(task);
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // Refusing inline execution keeps a waited-on task from running on the thread that
            // waits for it.
            return false;
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            // Returns a snapshot of the tasks the thread has not yet taken.
            return _tasks.ToArray();
        }
    }
}

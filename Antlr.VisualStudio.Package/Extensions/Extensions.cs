using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Antlr.Runtime;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility.Extensions;

namespace Antlr.VisualStudio.Package.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// The editor span of a token: ANTLR lines are 1-based and editor lines 0-based; a token that
        /// holds line breaks ends on a later line.
        /// </summary>
        public static TextSpan ToTextSpan(this IToken token)
        {
            string text = token.Text ?? string.Empty;
            int line = token.Line - 1;
            TextSpan span = new TextSpan { iStartLine = line, iStartIndex = token.CharPositionInLine, iEndLine = line };
            int lastBreak = text.LastIndexOf('\n');
            if (lastBreak < 0)
            {
                span.iEndIndex = token.CharPositionInLine + text.Length;
            }
            else
            {
                foreach (char c in text)
                {
                    if (c == '\n')
                        span.iEndLine++;
                }
                span.iEndIndex = text.Length - lastBreak - 1;
            }
            return span;
        }

        /// <summary>
        /// Makes a failure of the task that is not critical end quietly in the trace; a critical
        /// one is thrown again on a thread of its own, where nothing catches it. Returns the task
        /// itself, which may still be started.
        /// </summary>
        public static Task HandleNonCriticalExceptions(this Task task)
        {
            task.ContinueWith(t =>
            {
                Exception e = t.Exception.InnerException ?? t.Exception;
                if (e.IsCritical())
                {
                    e.PreserveStackTrace();
                    ThreadPool.QueueUserWorkItem(state => { throw (Exception)state; }, e);
                    return;
                }
                Trace.WriteLine(e);
            }, TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
            return task;
        }
    }
}

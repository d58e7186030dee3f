/*
 * Sorts exceptions into critical ones, which the build task's output handler rethrows, and the
 * rest, which it logs instead.
 */
using System;
using System.Threading;

namespace UnrealScript.Build.Tasks
{
    static class Utilities
    {
        public static bool IsCritical(this Exception ex)
        {
            // Any exception matching none of these types returns false.
            return ex is AccessViolationException || ex is OutOfMemoryException || ex is ExecutionEngineException || ex is StackOverflowException || ex is ThreadAbortException || ex is InvalidProgramException;
        }
    }
}

namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using System.Reflection;
  using System.Runtime.ExceptionServices;

  /// <summary>
  /// Helper extensions for <see cref="System.Exception"/>s.
  /// </summary>
  public static class ExceptionExtensions
  {
    /// <summary>
    /// Bound once by reflection to a non-public instance method of Exception; the cast and binding
    /// fail at type initialisation if that method is absent.
    /// </summary>
    private static readonly Action<Exception> _internalPreserveStackTrace =
         (Action<Exception>)Delegate.CreateDelegate(
               typeof(Action<Exception>),
               typeof(Exception).GetMethod(
                     "InternalPreserveStackTrace",
                     BindingFlags.Instance | BindingFlags.NonPublic));

    /// <summary>
    /// Critical exceptions are ones the process cannot reliably recover from, so callers should let
    /// them propagate instead of swallowing them.
    /// </summary>
    public static bool IsCritical(this Exception e)
    {
      if (e is AccessViolationException ||
        e is StackOverflowException ||
        e is ExecutionEngineException ||
        e is OutOfMemoryException ||
        e is BadImageFormatException ||
        e is AppDomainUnloadedException)
      {
        return true;
      }

      return false;
    }

    /// <summary>Preserves the stack trace of a given exception.</summary>
    /// <param name="e">The exception which contains the stack trace to preserve.</param>
    public static void PreserveStackTrace(this Exception e)
    {
      // Call this before rethrowing the same exception object so that the throw keeps the original
      // stack trace instead of replacing it.
      _internalPreserveStackTrace(e);
    }
  }
}

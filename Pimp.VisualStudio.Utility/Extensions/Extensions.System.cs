using Microsoft.VisualStudio;
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Pimp.VisualStudio.Utility.Extensions {
    /// <summary>
    /// Extension helpers over EnvDTE.Properties.
    /// </summary>
    public static class DtePropertiesExtensions {

        /// <summary>
        /// Return the named property from EnvDTE.Properties, or null if it does not exist.
        /// </summary>
        public static object GetProperty(this EnvDTE.Properties properties, string name) {
            if (properties == null || String.IsNullOrEmpty(name)) {
                return null;
            }

            // Reading the properties or a value can throw a COM exception; that case is reported
            // as null, the same as a missing name.
            try {
                // The first property whose name matches exactly, case-sensitively, wins;
                // duplicates after it are ignored.
                return properties.OfType<EnvDTE.Property>().FirstOrDefault(p => p.Name == name)?.Value;
            }
            catch (System.Runtime.InteropServices.COMException) {
                return null;
            }
        }
    }

    /// <summary>
    /// Helpers for classifying exceptions and rethrowing them with their trace kept.
    /// </summary>
    public static class ExceptionExtensions {
        /// <summary>
        /// Bound once by reflection to a non-public framework method; if that method is absent,
        /// type initialisation fails on first use of this class.
        /// </summary>
        private static readonly Action<Exception> _internalPreserveStackTrace = (Action<Exception>)Delegate.CreateDelegate(
            typeof(Action<Exception>),
            typeof(Exception).GetMethod("InternalPreserveStackTrace", BindingFlags.Instance | BindingFlags.NonPublic));

        /// <summary>Indicates whether the specific exception is a critical framework exception.</summary>
        public static bool IsCritical(this Exception e) {
            // These exceptions signal a process or runtime state that callers should not catch and
            // carry on from.
            return (e is AccessViolationException) ||
                (e is StackOverflowException) ||
                (e is ExecutionEngineException) ||
                (e is OutOfMemoryException) ||
                (e is BadImageFormatException) ||
                (e is AppDomainUnloadedException);
        }

        /// <summary>
        /// Preserves the current stack trace of the exception so that it is kept when the exception is rethrown.
        /// </summary>
        public static void PreserveStackTrace(this Exception e) {
            // Call before rethrowing with "throw e" so the original stack trace stays attached.
            _internalPreserveStackTrace.Invoke(e);
        }
    }
}

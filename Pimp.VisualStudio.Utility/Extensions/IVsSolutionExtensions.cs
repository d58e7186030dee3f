/*
 * Turns IVsSolution project enumeration and property queries into typed extension methods.
 * GetProjectHierarchies wraps the COM IEnumHierarchies enumerator in a C# iterator that pulls one
 * hierarchy per Next call until the enumerator reports S_FALSE. Each property reader makes one
 * GetProperty call with a __VSPROPID or __VSPROPID2 id, checks the HRESULT, and only then converts
 * the boxed value by type test or "as" cast. No state is kept between calls, so every reader
 * queries the solution afresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Pimp.VisualStudio.Utility.Extensions
{
    /// <summary>
    /// Typed readers of IVsSolution properties. Missing or wrongly typed values become null, false
    /// or -1 rather than exceptions.
    /// </summary>
    public static class IVsSolutionExtensions
    {
        /// <summary>
        /// Limits enumeration to projects loaded in the solution and delegates to the overload that
        /// takes flags.
        /// </summary>
        public static IEnumerable<IVsHierarchy> GetProjectHierarchies(this IVsSolution solution)
        {
            return GetProjectHierarchies(solution, __VSENUMPROJFLAGS.EPF_LOADEDINSOLUTION);
        }

        /// <summary>
        /// An empty GUID with the given flags enumerates every matching project type. The sequence
        /// is lazy, so failures surface during iteration, not at the call.
        /// </summary>
        public static IEnumerable<IVsHierarchy> GetProjectHierarchies(this IVsSolution solution, __VSENUMPROJFLAGS options)
        {
            // Because this method is an iterator, the null check does not run when the method is
            // called; it throws only on the first MoveNext of the returned sequence.
            if (solution == null)
            {
                throw new ArgumentNullException("solution");
            }

            // Held in a local because GetProjectEnum takes the GUID by ref.
            var guid = Guid.Empty;
            IEnumHierarchies enumHierarchies;
            // A failed GetProjectEnum or a null enumerator gives an empty sequence rather than an
            // exception.
            if (ErrorHandler.Succeeded(solution.GetProjectEnum((uint)options, ref guid, out enumHierarchies)) && enumHierarchies != null)
            {
                // A one-slot buffer means each Next call fetches at most one hierarchy, so fetched
                // is either 0 or 1.
                var buffer = new IVsHierarchy[1];
                uint fetched;

                int hr;
                do
                {
                    // Next returns S_FALSE (1) once the enumeration is exhausted; that batch may
                    // still hold items, so they are yielded before the loop ends.
                    hr = enumHierarchies.Next((uint)buffer.Length, buffer, out fetched);
                    // Only real failures throw here; S_FALSE counts as success.
                    ErrorHandler.ThrowOnFailure(hr);

                    // Bounded by fetched rather than the buffer length, so a final S_FALSE call
                    // that fetched 0 yields nothing and a stale slot from the previous round is
                    // never returned again.
                    for (var i = 0; i < fetched; i++)
                    {
                        yield return buffer[i];
                    }
                }
                while (hr != VSConstants.S_FALSE);
            }
        }

        /// <summary>
        /// Returns the boxed value with no type check; callers must cast it themselves, and null
        /// also stands for a failed query.
        /// </summary>
        public static object SolutionPropertyPages(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_SolutionPropertyPages, out value);
            return ErrorHandler.Succeeded(hr) ? value : null;
        }
        
        /// <summary>
        /// Needs both a successful HRESULT and a boxed int; a value of any other type also gives
        /// -1.
        /// </summary>
        public static int CountOfProjectsBeingLoaded(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_CountOfProjectsBeingLoaded, out value);
            // -1 distinguishes a failed query from a count of zero.
            return ErrorHandler.Succeeded(hr) && value is int ? (int)value : -1;
        }

        /// <summary>
        /// A false result cannot be told apart from a failed read or a value that is not a bool.
        /// </summary>
        public static bool IsSolutionSaveAsRequired(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_IsSolutionSaveAsRequired, out value);
            return ErrorHandler.Succeeded(hr)
                && value is bool
                && (bool)value;
        }        

        public static bool IsSolutionOpening(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_IsSolutionOpening, out value);
            return ErrorHandler.Succeeded(hr)
                && value is bool
                && (bool)value;
        }        

        /// <summary>
        /// The "as string" cast turns a value of another type into null even when GetProperty
        /// succeeded, so null covers both cases.
        /// </summary>
        public static string SolutionNodeCaption(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_SolutionNodeCaption, out value);
            return ErrorHandler.Succeeded(hr) ? (value as string) : null;
        }

        public static string SolutionFileNameBeingLoaded(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_SolutionFileNameBeingLoaded, out value);
            return ErrorHandler.Succeeded(hr) ? (value as string) : null;
        }

        /// <summary>
        /// Passed through uncast like the other object readers; its runtime type depends on what
        /// the solution returns.
        /// </summary>
        public static object FileDefaultCodePage(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_FileDefaultCodePage, out value);
            return ErrorHandler.Succeeded(hr) ? value : null;
        }

        /// <summary>
        /// Same pass-through pattern: null on failure, otherwise the raw boxed object.
        /// </summary>
        public static object OpenProjectFilter(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_OpenProjectFilter, out value);
            return ErrorHandler.Succeeded(hr) ? value : null;
        }

        public static object RegisteredProjectExtensions(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_RegisteredProjExtns, out value);
            return ErrorHandler.Succeeded(hr) ? value : null;
        }        

        /// <summary>
        /// Follows the CountOfProjectsBeingLoaded pattern: an int value on success, -1 otherwise.
        /// </summary>
        public static int ProjectCount(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_ProjectCount, out value);
            // -1 means the count could not be read, not an empty solution.
            return ErrorHandler.Succeeded(hr) && value is int ? (int)value : - 1;
        }

        public static bool IsSolutionOpen(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_IsSolutionOpen, out value);
            return ErrorHandler.Succeeded(hr)
                && value is bool
                && (bool)value;
        }
        
        public static bool IsSolutionDirty(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_IsSolutionDirty, out value);
            return ErrorHandler.Succeeded(hr)
                && value is bool
                && (bool)value;
        }       

        /// <summary>
        /// Same string pattern as SolutionNodeCaption; null means a failed call or a non-string
        /// value.
        /// </summary>
        public static string SolutionBaseName(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_SolutionBaseName, out value);
            return ErrorHandler.Succeeded(hr) ? (value as string) : null;
        }

        public static string UserOptionsFileName(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_UserOptionsFileName, out value);
            return ErrorHandler.Succeeded(hr) ? (value as string) : null;            
        }

        /// <summary>
        /// Returns whatever string the solution reports for this property, unchanged; null when the
        /// read fails.
        /// </summary>
        public static string SolutionFileName(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_SolutionFileName, out value);
            return ErrorHandler.Succeeded(hr) ? (value as string) : null;            
        }        

        public static string SolutionDirectory(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID.VSPROPID_SolutionDirectory, out value);
            return ErrorHandler.Succeeded(hr) ? (value as string) : null;            
        }

        /// <summary>
        /// The __VSPROPID2 ids are cast to int just like the __VSPROPID ones, because GetProperty
        /// takes a plain int property id.
        /// </summary>
        public static bool IsOpenNotificationPending(this IVsSolution solution)
        {
            object value;
            // Each of these properties is read as a bool, and anything else counts as false.
            var hr = solution.GetProperty((int)__VSPROPID2.VSPROPID_IsOpenNotificationPending, out value);
            return ErrorHandler.Succeeded(hr)
                && value is bool
                && (bool)value;
        }

        public static bool IsSolutionOpeningDocs(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID2.VSPROPID_IsSolutionOpeningDocs, out value);
            return ErrorHandler.Succeeded(hr)
                && value is bool
                && (bool)value;
        }

        /// <summary>
        /// Reports whether the solution says a project is closing; a failed query reads the same as
        /// false.
        /// </summary>
        public static bool IsAProjectClosing(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID2.VSPROPID_IsAProjectClosing, out value);
            return ErrorHandler.Succeeded(hr)
                && value is bool
                && (bool)value;
        }

        public static bool IsSolutionClosing(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID2.VSPROPID_IsSolutionClosing, out value);
            return ErrorHandler.Succeeded(hr)
                && value is bool
                && (bool)value;
        }

        /// <summary>
        /// Last of the bool readers; as with the others, an error HRESULT or a non-bool value
        /// yields false rather than throwing.
        /// </summary>
        public static bool IsSolutionNodeHidden(this IVsSolution solution)
        {
            object value;
            var hr = solution.GetProperty((int)__VSPROPID2.VSPROPID_IsSolutionNodeHidden, out value);
            return ErrorHandler.Succeeded(hr)
                && value is bool
                && (bool)value;
        }
    }
}

/*
 * Wraps IVsProject calls that report through HRESULTs and out parameters into plain return values,
 * mapping failure to null, false, ADDRESULT_Failure or VSITEMID_NIL, while the dependency and
 * configuration helpers throw instead. Shorter overloads of AddItem, GetDependencies,
 * GetDependencyCount, IsDependentOn, GetActiveConfiguration and OpenItem fill in defaults and
 * forward to the fullest overload. Those defaults are the project root as the add location, the
 * Primary logical view, a forced dependency recalculation, and VSServices.SolutionBuildManager as
 * the build manager. GetDependencies asks GetDependencyCount how large an array to allocate and
 * then fills it. OpenItem by file name first resolves an item id through IsDocumentInProject, then
 * opens by that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Pimp.VisualStudio.Utility.Extensions
{
    public static class IVsProjectExtensions
    {
        /// <summary>
        /// Direct cast, which throws InvalidCastException if the project object does not also
        /// implement IVsHierarchy; the dependency, configuration and file-name helpers depend on it
        /// to reach hierarchy-based APIs.
        /// </summary>
        public static IVsHierarchy AsHierarchy(this IVsProject project)
        {
            return (IVsHierarchy)project;
        }

        public static VSADDRESULT AddItem(this IVsProject project, string fileName)
        {
            // VSITEMID_ROOT places the file directly under the project node.
            return AddItem(project, fileName, VSConstants.VSITEMID_ROOT);
        }

        /// <summary>
        /// Adds one existing file under the given item by opening it; an empty item name and no
        /// dialog owner go with that operation. A failed HRESULT maps to ADDRESULT_Failure rather
        /// than throwing.
        /// </summary>
        public static VSADDRESULT AddItem(this IVsProject project, string fileName, uint location)
        {
            const VSADDITEMOPERATION operation = VSADDITEMOPERATION.VSADDITEMOP_OPENFILE;
            const string itemName = "";
            var fileNames = new[] { fileName };
            var dialogOwner = IntPtr.Zero;
            // The interop call writes the outcome for each file into this array, and one file
            // needs one slot.
            var result = new VSADDRESULT[1];
            var hr = project.AddItem(location, operation, itemName, (uint)fileNames.Length, fileNames, dialogOwner, result);
            return ErrorHandler.Succeeded(hr) ? result[0] : VSADDRESULT.ADDRESULT_Failure;
        }

        /// <summary>
        /// Asks the project for a name not yet used under itemIdLoc, built from suggestedRoot and
        /// extension; null if the call fails.
        /// </summary>
        public static string GenerateUniqueItemName(this IVsProject project, uint itemIdLoc, string extension, string suggestedRoot)
        {
            string result;
            var hr = project.GenerateUniqueItemName(itemIdLoc, extension, suggestedRoot, out result);
            return ErrorHandler.Succeeded(hr) ? result : null;
        }

        /// <summary>
        /// Returns the item's service provider, or null on a failed HRESULT.
        /// </summary>
        public static Microsoft.VisualStudio.OLE.Interop.IServiceProvider GetItemContext(this IVsProject project, uint itemId)
        {
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider result;
            var hr = project.GetItemContext(itemId, out result);
            return ErrorHandler.Succeeded(hr) ? result : null;
        }

        /// <summary>
        /// Defaults to recalculating dependencies before reading them.
        /// </summary>
        public static IEnumerable<IVsProject> GetDependencies(this IVsProject project)
        {
            return GetDependencies(project, true);
        }

        public static IEnumerable<IVsProject> GetDependencies(this IVsProject project, bool forceUpdate)
        {
            return GetDependencies(project, forceUpdate, VSServices.SolutionBuildManager);
        }

        /// <summary>
        /// A null build manager gives null, not an empty sequence, while failed HRESULTs from
        /// recalculation or the fetch throw. Recalculation only runs when the manager also
        /// implements IVsSolutionBuildManager2.
        /// </summary>
        public static IEnumerable<IVsProject> GetDependencies(this IVsProject project, bool forceUpdate, IVsSolutionBuildManager buildManager)
        {
            if (buildManager == null)
            {
                return null;
            }

            var buildManager2 = buildManager as IVsSolutionBuildManager2;
            if (forceUpdate && buildManager2 != null)
            {
                ErrorHandler.ThrowOnFailure(buildManager2.CalculateProjectDependencies());
            }

            // Sizing pass: a count of 3 allocates three slots, and the second call writes up to
            // three hierarchies and the number it actually wrote.
            var dependencies = new IVsHierarchy[project.GetDependencyCount(buildManager)];
            var actualCount = new uint[1];
            ErrorHandler.ThrowOnFailure(buildManager.GetProjectDependencies(project.AsHierarchy(), (uint)dependencies.Length, dependencies, actualCount));
            // Trims to the reported count so unfilled slots are dropped; Take and Cast are lazy,
            // so each IVsProject cast happens during enumeration.
            return dependencies.Take((int)actualCount[0]).Cast<IVsProject>();
        }

        public static int GetDependencyCount(this IVsProject project)
        {
            return project.GetDependencyCount(VSServices.SolutionBuildManager);
        }

        /// <summary>
        /// A zero-length null buffer makes the build manager report only how many dependencies
        /// exist; a failed query counts as zero instead of throwing.
        /// </summary>
        public static int GetDependencyCount(this IVsProject project, IVsSolutionBuildManager buildManager)
        {
            var count = new uint[1];
            if (ErrorHandler.Failed(buildManager.GetProjectDependencies(project.AsHierarchy(), 0, null, count)))
            {
                return 0;
            }
            return (int)count[0];
        }

        public static bool IsDependentOn(this IVsProject project, IVsProject other)
        {
            return project.IsDependentOn(other, true);
        }

        public static bool IsDependentOn(this IVsProject project, IVsProject other, bool forceUpdate)
        {
            return project.IsDependentOn(other, forceUpdate, VSServices.SolutionBuildManager);
        }

        /// <summary>
        /// Unlike GetDependencies, a null build manager throws here rather than returning a value.
        /// </summary>
        public static bool IsDependentOn(this IVsProject project, IVsProject other, bool forceUpdate, IVsSolutionBuildManager buildManager)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            if (buildManager == null)
            {
                throw new ArgumentNullException("buildManager");
            }

            var buildManager2 = buildManager as IVsSolutionBuildManager2;
            if (forceUpdate && buildManager2 != null)
            {
                ErrorHandler.ThrowOnFailure(buildManager2.CalculateProjectDependencies());
            }

            // With IVsSolutionBuildManager2 the manager answers the question directly, and a
            // nonzero flag means project depends on other.
            if (buildManager2 != null)
            {
                int dependency;
                ErrorHandler.ThrowOnFailure(buildManager2.QueryProjectDependency(project.AsHierarchy(), other.AsHierarchy(), out dependency));

                return dependency != 0;
            }
            else
            {
                // Without IVsSolutionBuildManager2 no recalculation is possible, so forceUpdate
                // false is passed and the enumerated dependencies are searched for other with
                // default equality.
                return project.GetDependencies(false, buildManager).Contains(other);
            }
        }

        public static IVsProjectCfg GetActiveConfiguration(this IVsProject project)
        {
            return project.GetActiveConfiguration(VSServices.SolutionBuildManager);
        }

        public static IVsProjectCfg GetActiveConfiguration(this IVsProject project, IVsSolutionBuildManager buildManager)
        {
            if (buildManager == null)
            {
                throw new ArgumentNullException("buildManager");
            }

            // Null when no active configuration is found, as the FindActiveProjectCfg extension
            // maps a failed HRESULT to null.
            return buildManager.FindActiveProjectCfg(project.AsHierarchy());
        }

        public static string GetProjectFileName(this IVsProject project)
        {
            return project.AsHierarchy().GetCanonicalName(VSConstants.VSITEMID_ROOT);
        }

        /// <summary>
        /// The moniker string for the item, or null on a failed HRESULT.
        /// </summary>
        public static string GetDocumentMoniker(this IVsProject project, uint itemId)
        {
            string result;
            var hr = project.GetMkDocument(itemId, out result);
            return ErrorHandler.Succeeded(hr) ? result : null;
        }

        /// <summary>
        /// VSITEMID_NIL stands for both a file not in the project and a failed lookup.
        /// </summary>
        public static uint FindDocument(this IVsProject project, string fileName)
        {
            uint itemId;
            return project.IsDocumentInProject(fileName, out itemId) ? itemId : VSConstants.VSITEMID_NIL;
        }

        public static bool IsDocumentInProject(this IVsProject project, string fileName)
        {
            uint itemId;
            return project.IsDocumentInProject(fileName, out itemId);
        }

        public static bool IsDocumentInProject(this IVsProject project, string fileName, out uint itemId)
        {
            // The interop call requires a priority slot, but this overload discards it.
            var priority = new VSDOCUMENTPRIORITY[1];
            int found;
            // Both the HRESULT and the found flag must succeed, so an S_OK with found zero still
            // gives false.
            return ErrorHandler.Succeeded(project.IsDocumentInProject(fileName, out found, priority, out itemId)) && found != 0;
        }

        public static bool IsDocumentInProject(this IVsProject project, string fileName, out VSDOCUMENTPRIORITY priority, out uint itemId)
        {
            var priorities = new VSDOCUMENTPRIORITY[1];
            int found;
            if (ErrorHandler.Succeeded(project.IsDocumentInProject(fileName, out found, priorities, out itemId)))
            {
                priority = priorities[0];
                return found != 0;
            }
            // On a failed HRESULT the priority is reported as DP_Unsupported.
            priority = VSDOCUMENTPRIORITY.DP_Unsupported;
            return false;
        }

        public static IVsWindowFrame OpenItem(this IVsProject project, string fileName)
        {
            return project.OpenItem(fileName, LogicalViewID.Primary);
        }

        public static IVsWindowFrame OpenItem(this IVsProject project, string fileName, string logicalViewId)
        {
            uint itemId;
            // Null when the file is not in the project, and then no open is attempted.
            return project.IsDocumentInProject(fileName, out itemId) ? project.OpenItem(itemId, logicalViewId) : null;
        }

        public static IVsWindowFrame OpenItem(this IVsProject project, uint itemId)
        {
            return project.OpenItem(itemId, LogicalViewID.Primary);
        }

        public static IVsWindowFrame OpenItem(this IVsProject project, uint itemId, string logicalViewId)
        {
            // logicalViewId must parse as a GUID string, or new Guid throws FormatException before
            // any COM call.
            var rguidLogicalView = new Guid(logicalViewId);
            IVsWindowFrame frame;
            var hr = project.OpenItem(itemId, ref rguidLogicalView, VSConstants.DOCDATAEXISTING_UNKNOWN, out frame);
            // Null frame on a failed HRESULT.
            return ErrorHandler.Succeeded(hr) ? frame : null;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Pimp.VisualStudio.Utility.Extensions
{
    /// <summary>
    /// Typed readers of IVsHierarchy item properties. A failed query or a value of another type
    /// reads as VSITEMID_NIL, null or false rather than an exception.
    /// </summary>
    public static class IVsHierarchyExtensions
    {
        public static uint GetFirstChild(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetItemIdProperty(hierarchy, itemId, __VSHPROPID.VSHPROPID_FirstChild);
        }

        public static uint GetNextSibling(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetItemIdProperty(hierarchy, itemId, __VSHPROPID.VSHPROPID_NextSibling);
        }

        public static uint GetFirstVisibleChild(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetItemIdProperty(hierarchy, itemId, __VSHPROPID.VSHPROPID_FirstVisibleChild);
        }

        public static uint GetNextVisibleSibling(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetItemIdProperty(hierarchy, itemId, __VSHPROPID.VSHPROPID_NextVisibleSibling);
        }

        public static uint GetParent(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetItemIdProperty(hierarchy, itemId, __VSHPROPID.VSHPROPID_Parent);
        }

        public static string GetCaption(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetPropertyValue(hierarchy, itemId, __VSHPROPID.VSHPROPID_Caption) as string;
        }

        public static string GetName(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetPropertyValue(hierarchy, itemId, __VSHPROPID.VSHPROPID_Name) as string;
        }

        /// <summary>
        /// For a file item this is its full path; at the root, the project file.
        /// </summary>
        public static string GetCanonicalName(this IVsHierarchy hierarchy, uint itemId)
        {
            string name;
            var hr = hierarchy.GetCanonicalName(itemId, out name);
            return ErrorHandler.Succeeded(hr) ? name : null;
        }

        public static bool IsExpanded(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetBoolProperty(hierarchy, itemId, __VSHPROPID.VSHPROPID_Expanded);
        }

        public static bool IsExpandable(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetBoolProperty(hierarchy, itemId, __VSHPROPID.VSHPROPID_Expandable);
        }

        public static bool ExpandByDefault(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetBoolProperty(hierarchy, itemId, __VSHPROPID.VSHPROPID_ExpandByDefault);
        }

        public static bool GetHandlesOwnReload(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetBoolProperty(hierarchy, itemId, __VSHPROPID.VSHPROPID_HandlesOwnReload);
        }

        /// <summary>
        /// The automation object of the root: for a project, its EnvDTE.Project.
        /// </summary>
        public static object GetExtensibilityObject(this IVsHierarchy hierarchy)
        {
            return hierarchy.GetExtensibilityObject(VSConstants.VSITEMID_ROOT);
        }

        public static object GetExtensibilityObject(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetPropertyValue(hierarchy, itemId, __VSHPROPID.VSHPROPID_ExtObject);
        }

        public static object GetItemDocCookie(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetPropertyValue(hierarchy, itemId, __VSHPROPID.VSHPROPID_ItemDocCookie);
        }

        public static IVsUserContext GetUserContext(this IVsHierarchy hierarchy, uint itemId)
        {
            return GetPropertyValue(hierarchy, itemId, __VSHPROPID.VSHPROPID_UserContext) as IVsUserContext;
        }

        /// <summary>
        /// The hierarchy nested at the item (a project under a solution folder, for example) and
        /// the item id it has there; pHier is null when the item nests nothing.
        /// </summary>
        public static VSITEMSELECTION GetNestedItem(this IVsHierarchy hierarchy, uint itemId)
        {
            var selection = new VSITEMSELECTION { itemid = VSConstants.VSITEMID_NIL };
            var iid = typeof(IVsHierarchy).GUID;
            IntPtr nested;
            uint nestedItemId;
            if (ErrorHandler.Succeeded(hierarchy.GetNestedHierarchy(itemId, ref iid, out nested, out nestedItemId)) && nested != IntPtr.Zero)
            {
                try
                {
                    selection.pHier = Marshal.GetObjectForIUnknown(nested) as IVsHierarchy;
                    selection.itemid = nestedItemId;
                }
                finally
                {
                    Marshal.Release(nested);
                }
            }

            return selection;
        }

        /// <summary>
        /// Every item below the root, depth first, each before its children. The walk is lazy.
        /// </summary>
        public static IEnumerable<HierarchyItem> GetHierarchyItems(this IVsHierarchy hierarchy)
        {
            return GetDescendants(new HierarchyItem(hierarchy, VSConstants.VSITEMID_ROOT));
        }

        private static IEnumerable<HierarchyItem> GetDescendants(HierarchyItem item)
        {
            return item.Children.SelectMany(child => new[] { child }.Concat(GetDescendants(child)));
        }

        private static object GetPropertyValue(IVsHierarchy hierarchy, uint itemId, __VSHPROPID property)
        {
            object value;
            var hr = hierarchy.GetProperty(itemId, (int)property, out value);
            return ErrorHandler.Succeeded(hr) ? value : null;
        }

        /// <summary>
        /// Item ids come back boxed as int (VSITEMID_NIL is then -1) or as uint.
        /// </summary>
        private static uint GetItemIdProperty(IVsHierarchy hierarchy, uint itemId, __VSHPROPID property)
        {
            var value = GetPropertyValue(hierarchy, itemId, property);
            if (value is int)
                return unchecked((uint)(int)value);
            if (value is uint)
                return (uint)value;
            return VSConstants.VSITEMID_NIL;
        }

        /// <summary>
        /// Hierarchies answer flags as bool or as a nonzero int.
        /// </summary>
        private static bool GetBoolProperty(IVsHierarchy hierarchy, uint itemId, __VSHPROPID property)
        {
            var value = GetPropertyValue(hierarchy, itemId, property);
            if (value is bool)
                return (bool)value;
            return value is int && (int)value != 0;
        }
    }
}

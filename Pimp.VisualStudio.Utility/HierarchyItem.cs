/*
 * Wraps one node of a Visual Studio hierarchy as a pair of hierarchy and item id, and exposes that
 * node's properties and neighbours through extension calls on `IVsHierarchy`. No property value is
 * cached: each getter queries the hierarchy again, so results reflect its current state.
 * Navigation properties (`Children`, `VisibleChildren`, `Parent`, `NestedItem`) return new
 * wrappers around the same or a nested hierarchy, so a tree can be walked without touching raw
 * item ids.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio.Utility.Extensions;
using VSITEMSELECTION = Microsoft.VisualStudio.Shell.Interop.VSITEMSELECTION;

namespace Pimp.VisualStudio.Utility
{
    public class HierarchyItem
    {
        /// <summary>
        /// Only the selection's hierarchy and item id are kept; any other selection data is
        /// dropped.
        /// </summary>
        public HierarchyItem(VSITEMSELECTION item)
            : this(item.pHier, item.itemid)
        {
        }

        public HierarchyItem(IVsHierarchy hierarchy, uint itemId)
        {
            Hierarchy = hierarchy;
            ItemId = itemId;
        }

        public IVsHierarchy Hierarchy { get; private set; }

        public uint ItemId { get; private set; }

        /// <summary>
        /// Children are produced lazily, one wrapper per step, and every new enumeration walks the
        /// hierarchy from the start again.
        /// </summary>
        public IEnumerable<HierarchyItem> Children
        {
            get
            {
                // Starts at the first child and follows sibling links until `VSITEMID_NIL`, so an
                // item without children yields an empty sequence.
                for (uint child = Hierarchy.GetFirstChild(ItemId); child != VSConstants.VSITEMID_NIL; child = Hierarchy.GetNextSibling(child))
                    yield return new HierarchyItem(Hierarchy, child);
            }
        }

        public IEnumerable<HierarchyItem> VisibleChildren
        {
            get
            {
                // Same walk as `Children`, but through the visible-child and visible-sibling
                // lookups.
                for (uint child = Hierarchy.GetFirstVisibleChild(ItemId); child != VSConstants.VSITEMID_NIL; child = Hierarchy.GetNextVisibleSibling(child))
                    yield return new HierarchyItem(Hierarchy, child);
            }
        }

        public string Caption
        {
            get { return Hierarchy.GetCaption(ItemId); }
        }

        public bool Expanded
        {
            get { return Hierarchy.IsExpanded(ItemId); }
        }

        public bool Expandable
        {
            get { return Hierarchy.IsExpandable(ItemId); }
        }

        public bool ExpandByDefault
        {
            get { return Hierarchy.ExpandByDefault(ItemId); }
        }

        public bool HandlesOwnReload
        {
            get { return Hierarchy.GetHandlesOwnReload(ItemId); }
        }

        public object ExtensibilityObject
        {
            get { return Hierarchy.GetExtensibilityObject(ItemId); }
        }

        public object ItemDocCookie
        {
            get { return Hierarchy.GetItemDocCookie(ItemId); }
        }

        public HierarchyItem Parent
        {
            get
            {
                uint parentId = Hierarchy.GetParent(ItemId);
                // A `VSITEMID_NIL` parent, as for a root item, is reported as null rather than as
                // a wrapper.
                if (parentId == VSConstants.VSITEMID_NIL)
                    return null;

                return new HierarchyItem(Hierarchy, parentId);
            }
        }

        public string Name
        {
            get { return Hierarchy.GetName(ItemId); }
        }

        public string CanonicalName
        {
            get { return Hierarchy.GetCanonicalName(ItemId); }
        }

        /// <summary>
        /// Method form of `CanonicalName`; it returns the same value.
        /// </summary>
        public string GetCanonicalName()
        {
            return CanonicalName;
        }

        public HierarchyItem NestedItem
        {
            get
            {
                VSITEMSELECTION selection = Hierarchy.GetNestedItem(ItemId);
                // A null hierarchy in the returned selection means the item has no nested
                // hierarchy, so null is returned instead of a wrapper.
                if (selection.pHier == null)
                    return null;

                return new HierarchyItem(selection);
            }
        }

        public IVsUserContext UserContext
        {
            get { return Hierarchy.GetUserContext(ItemId); }
        }
    }
}

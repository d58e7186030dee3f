// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): a node of the project
// hierarchy (the project itself, a folder or a file), linked to its parent, first child and next sibling.
using System;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using OleConstants = Microsoft.VisualStudio.OLE.Interop.Constants;

namespace Microsoft.VisualStudio.Package
{
    public abstract class HierarchyNode
    {
        /// <summary>The project root, whose id is VSITEMID_ROOT.</summary>
        protected HierarchyNode()
        {
            ID = VSConstants.VSITEMID_ROOT;
            OleServiceProvider = new OleServiceProvider();
        }

        protected HierarchyNode(ProjectNode root, ProjectElement element)
        {
            if (root == null)
                throw new ArgumentNullException("root");

            ProjectManager = root;
            ItemNode = element;
            OleServiceProvider = new OleServiceProvider();
            ID = root.RegisterNode(this);
        }

        public ProjectNode ProjectManager { get; internal set; }

        public ProjectElement ItemNode { get; private set; }

        public uint ID { get; private set; }

        /// <summary>The services of this item, which the host gets through IVsProject.GetItemContext.</summary>
        public OleServiceProvider OleServiceProvider { get; private set; }

        public HierarchyNode Parent { get; private set; }

        public HierarchyNode FirstChild { get; private set; }

        public HierarchyNode NextSibling { get; private set; }

        /// <summary>The full path of the item (a folder's ends with a separator).</summary>
        public abstract string Url { get; }

        public abstract string Caption { get; }

        public virtual int ImageIndex
        {
            get { return -1; }
        }

        public virtual object GetIconHandle(bool open)
        {
            return null;
        }

        /// <summary>The automation (EnvDTE) object of the node.</summary>
        public virtual object GetAutomationObject()
        {
            return null;
        }

        /// <summary>The object the Properties window shows for the node.</summary>
        internal virtual object BrowseObject
        {
            get { return null; }
        }

        protected virtual bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            return false;
        }

        /// <summary>
        /// Delete is offered where the node can be deleted; every other command is left to the host.
        /// </summary>
        protected virtual int QueryStatusOnNode(Guid cmdGroup, uint cmd, IntPtr pCmdText, ref QueryStatusResult result)
        {
            if (cmdGroup == VsMenus.guidStandardCommandSet97 && cmd == (uint)VSConstants.VSStd97CmdID.Delete
                && (CanDeleteItem(__VSDELETEITEMOPERATION.DELITEMOP_DeleteFromStorage) || CanDeleteItem(__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject)))
            {
                result |= QueryStatusResult.SUPPORTED | QueryStatusResult.ENABLED;
                return VSConstants.S_OK;
            }

            return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;
        }

        internal int QueryStatus(Guid cmdGroup, uint cmd, IntPtr pCmdText, ref QueryStatusResult result)
        {
            return QueryStatusOnNode(cmdGroup, cmd, pCmdText, ref result);
        }

        internal bool CanDelete(__VSDELETEITEMOPERATION deleteOperation)
        {
            return CanDeleteItem(deleteOperation);
        }

        /// <summary>
        /// Takes the node and its children out of the hierarchy and the project file, and with
        /// <paramref name="removeFromStorage"/> deletes them from disk too.
        /// </summary>
        public virtual void Remove(bool removeFromStorage)
        {
            while (FirstChild != null)
                FirstChild.Remove(removeFromStorage);

            if (ItemNode != null)
                ItemNode.RemoveFromProjectFile();
            if (removeFromStorage)
                DeleteFromStorage();

            ProjectManager.OnItemDeleted(this);
            if (Parent != null)
                Parent.RemoveChild(this);
            ProjectManager.UnregisterNode(this);
        }

        protected virtual void DeleteFromStorage()
        {
        }

        /// <summary>Adds a child in its sorted place: folders first, then by caption.</summary>
        internal void AddChild(HierarchyNode node)
        {
            node.Parent = this;
            HierarchyNode previous = null;
            for (HierarchyNode n = FirstChild; n != null && Compare(n, node) <= 0; n = n.NextSibling)
                previous = n;

            if (previous == null)
            {
                node.NextSibling = FirstChild;
                FirstChild = node;
            }
            else
            {
                node.NextSibling = previous.NextSibling;
                previous.NextSibling = node;
            }

            ProjectManager.OnItemAdded(this, previous, node);
        }

        private static int Compare(HierarchyNode a, HierarchyNode b)
        {
            bool aFolder = a is FolderNode, bFolder = b is FolderNode;
            if (aFolder != bFolder)
                return aFolder ? -1 : 1;
            return String.Compare(a.Caption, b.Caption, StringComparison.OrdinalIgnoreCase);
        }

        internal void RemoveChild(HierarchyNode node)
        {
            if (FirstChild == node)
            {
                FirstChild = node.NextSibling;
            }
            else
            {
                for (HierarchyNode n = FirstChild; n != null; n = n.NextSibling)
                {
                    if (n.NextSibling == node)
                    {
                        n.NextSibling = node.NextSibling;
                        break;
                    }
                }
            }

            node.Parent = null;
            node.NextSibling = null;
        }

        /// <summary>The value of a __VSHPROPID property, or null where the node has none.</summary>
        internal virtual object GetProperty(int propId)
        {
            switch ((__VSHPROPID)propId)
            {
                case __VSHPROPID.VSHPROPID_Parent:
                    return Parent == null ? VSConstants.VSITEMID_NIL : Parent.ID;
                case __VSHPROPID.VSHPROPID_FirstChild:
                case __VSHPROPID.VSHPROPID_FirstVisibleChild:
                    return FirstChild == null ? VSConstants.VSITEMID_NIL : FirstChild.ID;
                case __VSHPROPID.VSHPROPID_NextSibling:
                case __VSHPROPID.VSHPROPID_NextVisibleSibling:
                    return NextSibling == null ? VSConstants.VSITEMID_NIL : NextSibling.ID;
                case __VSHPROPID.VSHPROPID_Name:
                case __VSHPROPID.VSHPROPID_Caption:
                case __VSHPROPID.VSHPROPID_EditLabel:
                    return Caption;
                case __VSHPROPID.VSHPROPID_SaveName:
                    return Url;
                case __VSHPROPID.VSHPROPID_Expandable:
                    return FirstChild != null;
                case __VSHPROPID.VSHPROPID_IconIndex:
                    return ImageIndex >= 0 ? (object)ImageIndex : null;
                case __VSHPROPID.VSHPROPID_IconHandle:
                    return GetIconHandle(false);
                case __VSHPROPID.VSHPROPID_OpenFolderIconHandle:
                    return GetIconHandle(true);
                case __VSHPROPID.VSHPROPID_ExtObject:
                    return GetAutomationObject();
                case __VSHPROPID.VSHPROPID_BrowseObject:
                    return BrowseObject;
                case __VSHPROPID.VSHPROPID_ParentHierarchy:
                    return ProjectManager.ParentHierarchy;
                case __VSHPROPID.VSHPROPID_ParentHierarchyItemid:
                    return ProjectManager.ParentHierarchy == null ? null : (object)ProjectManager.ParentHierarchyItemId;
            }

            return null;
        }
    }
}

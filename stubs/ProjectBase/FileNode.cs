// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): the file, folder and
// reference-container nodes.
using System;
using System.IO;
using Microsoft.VisualStudio.Package.Automation;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Package
{
    public class FileNode : HierarchyNode
    {
        private OAFileItem _automationObject;

        public FileNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
        }

        public override string Url
        {
            get { return ProjectManager.GetFullPath(ItemNode.GetMetadata(ProjectFileConstants.Include)); }
        }

        public override string Caption
        {
            get { return Path.GetFileName(Url); }
        }

        internal override object BrowseObject
        {
            // This stub builds a new properties object on each read; MPF's node creates its browse
            // object once and keeps it.
            get { return new FileNodeProperties(this); }
        }

        public override object GetAutomationObject()
        {
            if (_automationObject == null)
                _automationObject = new OAFileItem(ProjectManager.GetAutomationObject() as OAProject, this);
            return _automationObject;
        }

        protected override bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            return ProjectManager.CanProjectDeleteItems;
        }

        protected override void DeleteFromStorage()
        {
            if (File.Exists(Url))
                File.Delete(Url);
        }
    }

    public class FolderNode : HierarchyNode
    {
        private readonly string _relativePath;

        /// <param name="relativePath">The folder's path relative to the project folder.</param>
        public FolderNode(ProjectNode root, string relativePath, ProjectElement element)
            : base(root, element)
        {
            if (relativePath == null)
                throw new ArgumentNullException("relativePath");

            _relativePath = relativePath;
        }

        public override string Url
        {
            get
            {
                string path = ProjectManager.GetFullPath(_relativePath);
                return path.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) ? path : path + Path.DirectorySeparatorChar;
            }
        }

        public override string Caption
        {
            get { return Path.GetFileName(Url.TrimEnd(Path.DirectorySeparatorChar)); }
        }

        internal override object BrowseObject
        {
            get { return new FolderNodeProperties(this); }
        }

        protected override bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            return ProjectManager.CanProjectDeleteItems;
        }

        protected override void DeleteFromStorage()
        {
            if (Directory.Exists(Url))
                Directory.Delete(Url, true);
        }
    }

    /// <summary>The node that holds a project's references; UnrealScript projects have none.</summary>
    public abstract class ReferenceContainerNode : HierarchyNode
    {
        /// <summary>
        /// This container adds nothing to the base node, unlike MPF's, which loads the project's
        /// references into child nodes.
        /// </summary>
        protected ReferenceContainerNode(ProjectNode root)
            : base(root, null)
        {
        }
    }
}

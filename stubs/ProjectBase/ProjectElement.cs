// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): one MSBuild item of the
// project file behind a hierarchy node, or a virtual one for a folder that no item names.
using System;
using Microsoft.Build.BuildEngine;

namespace Microsoft.VisualStudio.Package
{
    public class ProjectElement
    {
        private readonly ProjectNode _project;
        private readonly string _include;
        private readonly string _itemName;

        public ProjectElement(ProjectNode project, BuildItem item)
        {
            if (project == null)
                throw new ArgumentNullException("project");
            if (item == null)
                throw new ArgumentNullException("item");

            _project = project;
            Item = item;
        }

        /// <summary>A virtual element: it stands for a path and is not written to the project file.</summary>
        public ProjectElement(ProjectNode project, string include, string itemName)
        {
            if (project == null)
                throw new ArgumentNullException("project");

            _project = project;
            _include = include;
            _itemName = itemName;
        }

        /// <summary>The MSBuild item, or null for a virtual element.</summary>
        public BuildItem Item { get; private set; }

        public string ItemName
        {
            get { return Item != null ? Item.Name : _itemName; }
        }

        /// <summary>
        /// <see cref="ProjectFileConstants.Include"/> gives the item's path (a wildcard item's own file);
        /// any other name gives the evaluated metadata.
        /// </summary>
        public string GetMetadata(string name)
        {
            if (String.Equals(name, ProjectFileConstants.Include, StringComparison.OrdinalIgnoreCase))
                return Item != null ? Item.FinalItemSpec : _include;

            return Item != null ? Item.GetEvaluatedMetadata(name) : null;
        }

        /// <summary>
        /// Takes the item out of the project file. An item that a wildcard Include brought in stays:
        /// removing it would remove the whole pattern.
        /// </summary>
        internal void RemoveFromProjectFile()
        {
            if (Item != null && Item.Include.IndexOf('*') < 0)
            {
                _project.BuildProject.RemoveItem(Item);
                _project.SetProjectFileDirty(true);
            }
        }
    }
}

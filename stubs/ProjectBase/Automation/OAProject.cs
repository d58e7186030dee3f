// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): the automation (EnvDTE)
// objects of a project and its files. What the project system reads is served; the rest of the EnvDTE
// surface is not supported.
using System;
using System.IO;
using System.Runtime.InteropServices;
using EnvDTE;

namespace Microsoft.VisualStudio.Package.Automation
{
    /// <summary>
    /// OAProject and OAFileItem expose a ProjectNode and its FileNodes to EnvDTE callers: names,
    /// file names and dirty state read through to the nodes, Save goes to the project's Save, and a
    /// file item's DTE comes from its project. Unlike MPF, where setting Name renames the project
    /// and ProjectItems and Properties return collections, this stub throws NotSupportedException
    /// for these and many other members.
    /// </summary>
    [ComVisible(true)]
    public class OAProject : EnvDTE.Project
    {
        public OAProject(ProjectNode project)
        {
            if (project == null)
                throw new ArgumentNullException("project");

            Project = project;
        }

        public ProjectNode Project { get; private set; }

        public virtual CodeModel CodeModel
        {
            get { return null; }
        }

        public string Name
        {
            get { return Project.Caption; }
            set { throw new NotSupportedException(); }
        }

        public string FileName
        {
            get { return Project.FileName; }
        }

        public string FullName
        {
            get { return Project.FileName; }
        }

        public string UniqueName
        {
            get { return Project.FileName; }
        }

        public string Kind
        {
            get { return Project.ProjectGuid.ToString("B"); }
        }

        public bool IsDirty
        {
            get
            {
                int dirty;
                Project.IsDirty(out dirty);
                return dirty != 0;
            }
            set { Project.SetProjectFileDirty(value); }
        }

        public bool Saved
        {
            get { return !IsDirty; }
            set { IsDirty = !value; }
        }

        public void Save(string fileName)
        {
            ErrorHandler.ThrowOnFailure(Project.Save(fileName, 1, 0));
        }

        public void SaveAs(string newFileName)
        {
            Save(newFileName);
        }

        public object Object
        {
            get { return null; }
        }

        public DTE DTE
        {
            get { return Project.GetService(typeof(DTE)) as DTE; }
        }

        public ProjectItems ProjectItems { get { throw new NotSupportedException(); } }
        public Projects Collection { get { throw new NotSupportedException(); } }
        public object ExtenderNames { get { throw new NotSupportedException(); } }
        public string ExtenderCATID { get { throw new NotSupportedException(); } }
        public Properties Properties { get { throw new NotSupportedException(); } }
        public Globals Globals { get { throw new NotSupportedException(); } }
        public ProjectItem ParentProjectItem { get { throw new NotSupportedException(); } }
        public ConfigurationManager ConfigurationManager { get { throw new NotSupportedException(); } }
        public object get_Extender(string extenderName) { throw new NotSupportedException(); }
        public void Delete() { throw new NotSupportedException(); }
    }

    [ComVisible(true)]
    public class OAFileItem : EnvDTE.ProjectItem
    {
        private readonly OAProject _project;

        public OAFileItem(OAProject project, FileNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            _project = project;
            Node = node;
        }

        public FileNode Node { get; private set; }

        public virtual FileCodeModel FileCodeModel
        {
            get { return null; }
        }

        public EnvDTE.Project ContainingProject
        {
            get { return _project; }
        }

        public string Name
        {
            get { return Node.Caption; }
            set { throw new NotSupportedException(); }
        }

        public short FileCount
        {
            get { return 1; }
        }

        public string get_FileNames(short index)
        {
            return Node.Url;
        }

        public string Kind
        {
            get { return EnvDTE.Constants.vsProjectItemKindPhysicalFile; }
        }

        public DTE DTE
        {
            get { return _project == null ? null : _project.DTE; }
        }

        public void Remove()
        {
            Node.Remove(false);
        }

        public void Delete()
        {
            Node.Remove(true);
        }

        public object Object
        {
            get { return Node; }
        }

        public bool IsDirty { get { return false; } set { throw new NotSupportedException(); } }
        public bool Saved { get { return true; } set { throw new NotSupportedException(); } }
        public ProjectItems Collection { get { throw new NotSupportedException(); } }
        public ProjectItems ProjectItems { get { throw new NotSupportedException(); } }
        public Properties Properties { get { throw new NotSupportedException(); } }
        public Document Document { get { throw new NotSupportedException(); } }
        public EnvDTE.Project SubProject { get { throw new NotSupportedException(); } }
        public ConfigurationManager ConfigurationManager { get { throw new NotSupportedException(); } }
        public object ExtenderNames { get { throw new NotSupportedException(); } }
        public string ExtenderCATID { get { throw new NotSupportedException(); } }
        public bool get_IsOpen(string viewKind) { throw new NotSupportedException(); }
        /// <summary>
        /// Throws here, while MPF's file item opens the file in the given view.
        /// </summary>
        public Window Open(string viewKind) { throw new NotSupportedException(); }
        public void ExpandView() { throw new NotSupportedException(); }
        public void Save(string fileName) { throw new NotSupportedException(); }
        public bool SaveAs(string newFileName) { throw new NotSupportedException(); }
        public object get_Extender(string extenderName) { throw new NotSupportedException(); }
    }
}

// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): the VSLangProj automation
// object of a project. An UnrealScript project has no references, so their collection and events are null.
using System;
using System.Runtime.InteropServices;
using EnvDTE;
using VSLangProj;

namespace Microsoft.VisualStudio.Package.Automation
{
    /// <summary>
    /// Gives the VSLangProj view of a ProjectNode, taking Project and DTE from the node's
    /// automation object.
    /// </summary>
    [ComVisible(true)]
    public class OAVSProject : VSProject
    {
        private readonly ProjectNode _project;

        public OAVSProject(ProjectNode project)
        {
            if (project == null)
                throw new ArgumentNullException("project");

            _project = project;
        }

        public EnvDTE.Project Project
        {
            get { return (EnvDTE.Project)_project.GetAutomationObject(); }
        }

        public DTE DTE
        {
            get { return Project.DTE; }
        }

        /// <summary>
        /// Null here, unlike MPF, which returns the project's reference collection, so callers must
        /// expect null.
        /// </summary>
        public References References
        {
            get { return null; }
        }

        public VSProjectEvents Events
        {
            get { return null; }
        }

        public BuildManager BuildManager { get { throw new NotSupportedException(); } }
        public ProjectItem WebReferencesFolder { get { throw new NotSupportedException(); } }
        public string TemplatePath { get { throw new NotSupportedException(); } }
        public bool WorkOffline { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public Imports Imports { get { throw new NotSupportedException(); } }
        public ProjectItem CreateWebReferencesFolder() { throw new NotSupportedException(); }
        public ProjectItem AddWebReference(string url) { throw new NotSupportedException(); }
        public void Refresh() { throw new NotSupportedException(); }
        public void CopyProject(string destFolder, string destUncPath, prjCopyProjectOption copyProjectOption, string username, string password) { throw new NotSupportedException(); }
        public void Exec(prjExecCommand command, int bSuppressUI, object varIn, out object pVarOut) { throw new NotSupportedException(); }
        public void GenerateKeyPairFiles(string strPublicPrivateFile, string strPublicOnlyFile = "0") { throw new NotSupportedException(); }
        public string GetUniqueFilename(object pDispatch, string bstrRoot, string bstrDesiredExt) { throw new NotSupportedException(); }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Build.BuildEngine;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Designer.Interfaces;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Package.Automation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeDom;
using PackageScanner = VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache.PackageScanner;
using VSLangProj;
using DBGMODE = Microsoft.VisualStudio.Shell.Interop.DBGMODE;
using IOLEDataObject = Microsoft.VisualStudio.OLE.Interop.IDataObject;
using Project = EnvDTE.Project;
using ProjectItem = EnvDTE.ProjectItem;
using Threading = System.Threading;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
    /// <summary>
    /// This implements a project node 
    /// </summary>
    [ComVisible(true), Guid("0B8192DC-01D0-4bcf-BF64-E9C21D7B71E9")]
    public class UcProjectNode : ProjectNode
    {
        /// <summary>
        /// Shared scanner with no base paths and no extensions, used whenever the project settings
        /// give no usable content folder or extension. It is never disposed, because every project
        /// that lacks a real scanner points at this one instance.
        /// </summary>
        private static PackageScanner DefaultPackageScanner = new PackageScanner(new string[0], new string[0]);

        /// <summary>
        /// Maps the hash of a node's lower-cased Url to its hierarchy item id. The key is only a
        /// hash, so two different paths that happen to collide overwrite each other's entry, and
        /// the last node created wins.
        /// </summary>
        private readonly Dictionary<int, uint> _itemIds = new Dictionary<int, uint>();

        #region Fields
        /// <summary>
        /// The user build project.
        /// </summary>
        private Microsoft.Build.BuildEngine.Project _userBuildProject;

        /// <summary>
        /// Icon for this project node.
        /// </summary>
        private Icon _projectIcon;

        /// <summary>
        /// The CodeDomProvider object for this project
        /// </summary>
        private IVSMDCodeDomProvider _codeDomProvider;

        /// <summary>
        /// The VS UC project object
        /// </summary>
        private VSProject _vsProject;

        /// <summary>
        /// Reference to the automation object.
        /// </summary>
        private Automation.OAUcProject _automationObject;

        private Dictionary<string, HierarchyNode> _folders;

        private bool _reloading;
        private PackageScanner _packageScanner;

        /// <summary>
        /// Holds the property page panels that are currently open so the pages can reach one
        /// another. Each setter subscribes to the panel's Disposed event and clears its own field,
        /// so a closed panel is never handed out again.
        /// </summary>
        internal class BuildOptions
        {
            private PropertyPages.UcGeneralPropertyPagePanel _general;
            private PropertyPages.UcBuildPropertyPagePanel _build;
            private PropertyPages.UcDebugPropertyPagePanel _debug;

            public PropertyPages.UcGeneralPropertyPagePanel General
            {
                get { return _general; }
                set
                {
                    _general = value;
                    if (_general != null)
                        _general.Disposed += (sender, e) => _general = null;
                }
            }

            public PropertyPages.UcBuildPropertyPagePanel Build
            {
                get { return _build; }
                set
                {
                    _build = value;
                    if (_build != null)
                        _build.Disposed += (sender, e) => _build = null;
                }
            }

            public PropertyPages.UcDebugPropertyPagePanel Debug
            {
                get { return _debug; }
                set
                {
                    _debug = value;
                    if (_debug != null)
                        _debug.Disposed += (sender, e) => _debug = null;
                }
            }
        }

        #endregion

        #region Initialization
        [DebuggerNonUserCode]
        public UcProjectNode(ProjectPackage package)
        {
            CanProjectDeleteItems = true;
            SharedBuildOptions = new BuildOptions();

            // Registered in the constructor so automation callers can resolve VSProject as soon as
            // the node exists. The code model services are only added in Load, once the project
            // file has been read.
            OleServiceProvider.AddService(typeof(VSProject), CreateServices, false);
            InitializeCATIDs();

            // Starts on the shared empty scanner, so PackageScanner is never null before the first
            // Reload has read the content paths.
            _packageScanner = DefaultPackageScanner;
        }

        /// <summary>
        /// Provides the project specific CATIDs
        /// </summary>
        private void InitializeCATIDs()
        {
            AddCATIDMapping(typeof(Automation.OAUcFileItem), typeof(Automation.OAUcFileItem).GUID);
            // Folder properties are mapped to a fixed CATID rather than to the type's own GUID,
            // unlike the file item and file property mappings.
            AddCATIDMapping(typeof(FolderNodeProperties), new Guid("537B725E-0E3F-44ee-A30E-3E36BDC1C3FA"));
            AddCATIDMapping(typeof(FileNodeProperties), typeof(FileNodeProperties).GUID);
        }

        public PackageScanner PackageScanner
        {
            get
            {
                return _packageScanner;
            }
        }

        #endregion

        internal BuildOptions SharedBuildOptions { get; private set; }

        /// <summary>
        /// Gets the codedom provider to use when generating code.
        /// </summary>
        public IVSMDCodeDomProvider CodeDomProvider
        {
            get
            {
                if (_codeDomProvider == null)
                {
                    //Set the base code provider
                    _codeDomProvider = new VSMDUcProvider(VSProject);
                }

                return _codeDomProvider;
            }
        }

        /// <summary>
        /// Gets the VS project automation object.
        /// </summary>
        protected internal VSProject VSProject
        {
            get
            {
                if (this._vsProject == null)
                {
                    this._vsProject = new OAVSProject(this);
                }
                return _vsProject;
            }
        }

        public override int ImageIndex
        {
            [DebuggerNonUserCode]
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// This overrides the base class function to set your own guid.
        /// </summary>
        public override Guid ProjectGuid
        {
            [DebuggerNonUserCode]
            get { return typeof(UcProjectFactory).GUID; }
        }

        public override string ProjectType
        {
            [DebuggerNonUserCode, SuppressMessage("Microsoft.Maintainability", "CA1908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "Not that it's super important, but this string IS constant.")]
            get { return "UnrealScript"; }
        }

        /// <summary>
        /// Gets the project icon we need to display
        /// </summary>
        private Icon ProjectIcon
        {
            get
            {
                if (_projectIcon == null)
                {
                    _projectIcon = UcHelperMethods.GetFileIcon(FileName, false);
                }

                return _projectIcon;
            }
        }

        /// <summary>
        /// Gets the user build project.
        /// </summary>
        /// <remarks>
        /// The user build file name is computed based on the project build file name.
        /// </remarks>
        public Microsoft.Build.BuildEngine.Project UserBuildProject
        {
            get
            {
                // This getter does not create a user project when the .user file is missing, so it
                // returns null until one is created or loaded. IsDirty and Save rely on that null
                // meaning there is no user file to handle.
                if (this._userBuildProject == null && File.Exists(UserFileName))
                {
                    // Load the user build file
                    return this.GetOrCreateUserBuildProject();
                }

                return this._userBuildProject;
            }
        }

        /// <summary>
        /// Computes the path of the user build file associated with this project.
        /// </summary>
        /// <value>The name of the user file.</value>
        private string UserFileName
        {
            get
            {
                return this.FileName + PerUserFileExtension;
            }
        }

        /// <summary>
        /// Gets or this creates user build project object.
        /// </summary>
        /// <returns></returns>
        public Microsoft.Build.BuildEngine.Project GetOrCreateUserBuildProject()
        {
            // Creates the user project even when no file exists yet. Save then writes it out to
            // FileName + PerUserFileExtension.
            if (this._userBuildProject == null)
            {
                this._userBuildProject = new Microsoft.Build.BuildEngine.Project();
                if (File.Exists(this.UserFileName))
                {
                    this._userBuildProject.Load(this.UserFileName);
                }
            }

            return this._userBuildProject;
        }

        /// <summary>
        /// Gets whether the project supports the project designer.
        /// </summary>
        [DebuggerNonUserCode]
        protected override bool SupportsProjectDesigner
        {
            get { return true; }
        }

        #region overridden methods
        /// <summary>
        /// Creates the ProjectElement for the new file if there is none
        /// </summary>
        /// <param name="file">The source of a file which MsBuild will use to identify the kind of MsBuild item to create</param>
        /// <returns>A ProjectElement describing the newly added file</returns>
        [DebuggerNonUserCode]
        protected internal override ProjectElement AddFileToMsBuild(string file)
        {
            ProjectElement result = null;
            String source = Path.GetFullPath(Path.Combine(this.BaseURI.AbsoluteUrl, file));

            try
            {
                BuildItem existingItem = null;

                // Marks the project dirty first, so that EvaluatedItems reflects any recent edits
                // before the search below runs.
                BuildProject.MarkProjectAsDirty(); // Force reevaluation of the msbuild project

                // Try to check if the file exists, iterate over all items and get the element with Include=file.
                var relevantItems = BuildProject.EvaluatedItems.Cast<BuildItem>().Where(item => item.FinalItemSpec.ToLowerInvariant().Contains(Path.GetFileName(file).ToLowerInvariant()));

                // Iterate over all files and find the one we are trying to add
                foreach (BuildItem item in relevantItems)
                {
                    // Wildcard specs are skipped because they cannot be turned into one full path.
                    // A file covered only by a wildcard include therefore gets a new explicit item
                    // of its own.
                    if (!item.FinalItemSpec.Contains('*') && Path.GetFullPath(Path.Combine(this.BaseURI.AbsoluteUrl, item.FinalItemSpec)).Equals(source, StringComparison.OrdinalIgnoreCase))
                    {
                        existingItem = item;
                        break;
                    }
                }

                // Use the existing element if one was found
                if (existingItem != null)
                {
                    result = this.GetProjectElement(existingItem);
                }
            }
            catch
            {
                // Failures while looking for an existing item are ignored; a new item is created below.
            }

            // If we cannot find an existing ProjectElement. We promote those items into <Config> or <Localization> group if possible
            if (result == null)
            {
                string relPath = PackageUtilities.MakeRelativeIfRooted(@file, this.BaseURI);
                if (IsConfigFile(relPath))
                {
                    result = this.CreateMsBuildFileItem(relPath, "Config");
                }
                else if (IsLocalizationFile(relPath))
                {
                    result = this.CreateMsBuildFileItem(relPath, "Localization");
                }
                else if (IsCodeFile(relPath))
                {
                    result = CreateMsBuildFileItem(relPath, "Compile");
                }
                else
                {
                    result = base.AddFileToMsBuild(@file);
                }
            }

            return result;
        }

        /// <summary>
        /// Defines whether a particular file has an item type of 'Compile'
        /// </summary>
        /// <param name="fileName">filename to verify if it is a code file</param>
        /// <returns>true if the item type is Compile</returns>
        [DebuggerNonUserCode]
        public override bool IsCodeFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            if (string.Equals(Path.GetExtension(fileName), ".uc", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        [DebuggerNonUserCode]
        public virtual bool IsConfigFile(string fileName)
        {
            // Throws if fileName is null, because Path.GetExtension(null) returns null and
            // ToLowerInvariant is then called on it. IsCodeFile checks for null and empty input,
            // but this method does not.
            return Path.GetExtension(fileName).ToLowerInvariant() == ".ini";
        }

        /// <summary>
        /// Defines whether a particular file is an editable resource or not
        /// </summary>
        /// <param name="fileName">filename to verify if it is a resource</param>
        /// <returns>false, UC resources are not embedded</returns>
        [DebuggerNonUserCode]
        public override bool IsEmbeddedResource(string fileName)
        {
            return false;
        }

        [DebuggerNonUserCode]
        public virtual bool IsLocalizationFile(string fileName)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            // Matching is exact after lower-casing, so "Foo.INT" counts as localization. ".int"
            // appears twice in the list, which makes no difference to the result.
            return new[] { ".int", ".deu", ".esn", ".fra", ".int", ".ita", ".jpn" }.Any(@extension => ext == @extension);
        }

        /// <summary>
        /// Tells whether the node is of type FileNode
        /// </summary>
        /// <param name="type">type of node</param>
        /// <returns>true if node is a file node</returns>
        [DebuggerNonUserCode]
        protected override bool IsItemTypeFileType(string type)
        {
            //Check if the type of the node is a file node
            if (string.Equals(type, BuildAction.Config.ToString(), StringComparison.OrdinalIgnoreCase) ||
                string.Equals(type, BuildAction.ConfigTemplate.ToString(), StringComparison.OrdinalIgnoreCase) ||
                string.Equals(type, BuildAction.Localization.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            //If not found, let the base class determine it.
            return base.IsItemTypeFileType(type);
        }

        /// <summary>
        /// Gets an object that relates to a certain HierarchyNode.
        /// </summary>
        /// <returns>An object that relates to a certain HierarchyNode.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "The system type is serializable."), DebuggerNonUserCode]
        public override object GetAutomationObject()
        {
            if (this._automationObject == null)
            {
                this._automationObject = new Automation.OAUcProject(this);
            }

            return this._automationObject;
        }

        /// <summary>
        /// Returns a list of the project's property pages
        /// </summary>
        /// <returns>Array of CLSID's of the projects' property pages</returns>
        [DebuggerNonUserCode]
        protected override Guid[] GetConfigurationIndependentPropertyPages()
        {
            return new[]{
                typeof(PropertyPages.UcGeneralPropertyPage).GUID,
                typeof(PropertyPages.UcBuildEventsPropertyPage).GUID
            };
        }

        [DebuggerNonUserCode]
        protected override Guid[] GetConfigurationDependentPropertyPages()
        {
            return new[]{
                typeof(PropertyPages.UcBuildPropertyPage).GUID,
                typeof(PropertyPages.UcDebugPropertyPage).GUID
            };
        }

        [DebuggerNonUserCode]
        public override void AddFileFromTemplate(string source, string target)
        {
            base.AddFileFromTemplate(source, target);
        }
        #endregion

        /// <summary>
        /// This is called as the first step of Save As operation. Since the rest of<br/>
        /// the operation relies on the value of the Url, this is a good place to override<br/>
        /// the behavior
        /// </summary>
        /// <param name="formatlist">The format list filter for the project file</param>
        /// <returns>VSConstants.S_OK if successful</returns>
        [DebuggerNonUserCode]
        public override int GetFormatList(out string formatlist)
        {
            // The resource string contains a placeholder that is replaced with "\0". Visual
            // Studio's format list uses NUL characters to separate its entries.
            formatlist = String.Format(CultureInfo.CurrentCulture, Resources.ProjectFileExtensionFilter, "\0");
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Gets the handle to the project icon to display when projects are grouped by type<br/>
        /// NOTE: If using an IntPtr in the derived method, do _not_ release it. Use Marshal.ReleaseComObject<br/>
        /// for all other types.
        /// </summary>
        /// <param name="open">True to retrieve the open project image, false for the<br/>
        /// regular image</param>
        /// <returns>Window handle to the image list to use</returns>
        [DebuggerNonUserCode]
        public override object GetIconHandle(bool open)
        {
            return ProjectIcon != null ? ProjectIcon.Handle : base.GetIconHandle(open);
        }

        #region Virtual non-overridden methods

        /// <summary>
        /// Create a config provider.
        /// </summary>
        /// <returns>UcConfigProvider.</returns>
        [DebuggerNonUserCode]
        protected override ConfigProvider CreateConfigProvider()
        {
            return new UcConfigProvider(this);
        }

        /// <summary>
        /// Creates a file node based on an msbuild item.
        /// </summary>
        /// <param name="item">The msbuild item to create a node for.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "The string types involved are serializable."), DebuggerNonUserCode]
        public override FileNode CreateFileNode(ProjectElement item)
        {
            if (item == null) throw new ArgumentNullException("item");

            string strFilePath = item.GetMetadata(ProjectFileConstants.Include);
            var node = new UcFileNode(this, item);
            // Registers the node under the hash of its lower-cased Url, which makes the lookup
            // case-insensitive. For example, "C:\P\A.uc" and "c:\p\a.UC" map to the same slot.
            _itemIds[node.Url.ToLowerInvariant().GetHashCode()] = node.ID;

            node.OleServiceProvider.AddService(typeof(Project), CreateServices, false);
            node.OleServiceProvider.AddService(typeof(ProjectItem), node.ServiceCreator, false);
            node.OleServiceProvider.AddService(typeof(VSProject), CreateServices, false);
            // The CodeDom provider service is only offered on .uc nodes. Config and localization
            // files get the project, project item and VSProject services only.
            if (IsCodeFile(strFilePath))
                node.OleServiceProvider.AddService(typeof(SVSMDCodeDomProvider), CreateServices, false);

            return node;
        }

        /// <summary>
        /// Create a node.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "The string types involved are serializable."), DebuggerNonUserCode]
        public override HierarchyNode CreateFolderNodes(string path)
        {
            // For some reason Reload assumes that all nodes created by CreateFolderNodes are not collapsed
            // so we have to cache the created hierarchy at least for the top-level folders
            HierarchyNode hier;
            // _folders is only non-null while _reloading is true, because Reload creates it and
            // clears it again in its finally block. Both flags must stay in that order, or this
            // lookup will dereference null.
            if (_reloading && _folders.TryGetValue(path, out hier))
                return hier;

            hier = base.CreateFolderNodes(path);

            if (_reloading)
                _folders[path] = hier;

            return hier;
        }

        /// <summary>
        /// creates folder nodes for real folders.
        /// </summary>
        /// <param name="path">full path to the folder</param>
        /// <param name="element">msbuild element <Folder></param>
        /// <returns>HierarchyNode representing Folder</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "The string types involved are serializable."), DebuggerNonUserCode]
        protected internal override FolderNode CreateFolderNode(string path, ProjectElement element)
        {
            if (element == null) throw new ArgumentNullException("element");

            var node = new UcFolderNode(this, path, element);
            _itemIds[node.Url.ToLowerInvariant().GetHashCode()] = node.ID;
            return node;
        }

        /// <summary>
        /// UC projects have no reference container node.
        /// </summary>
        /// <returns>null</returns>
        [DebuggerNonUserCode]
        protected override ReferenceContainerNode CreateReferenceContainerNode()
        {
            return null;
        }

        /// <summary>
        /// Opens documents in DocumentManager
        /// </summary>
        /// <param name="itemId">The id of the item to be opened.</param>
        /// <param name="logicalView">A Guid that represents the logical view with which the file should be opened.</param>
        /// <param name="punkDocDataExisting">Identifies how to open the file. Can be a pointer to the IUnknown interface,<br/>
        /// or NULL if the file is not already open. If the document is already open, DocumentManager.OpenExisting()<br/>
        /// will be called</param>
        /// <param name="frame">A reference to the window frame in which the file is opened</param>
        /// <returns>Specifies the action taken by the OpenItem operation</returns>
        [DebuggerNonUserCode]
        public override int OpenItem(uint itemId, ref System.Guid logicalView, IntPtr punkDocDataExisting, out IVsWindowFrame frame)
        {
            return base.OpenItem(itemId, ref logicalView, punkDocDataExisting, out frame);
        }

        /// <summary>
        /// Opens an item with the specified editor.
        /// </summary>
        /// <param name="itemId">ItemId of the Node</param>
        /// <param name="editorFlags">Editor flags</param>
        /// <param name="editorType">ID of the Editor Factory to create the editor or GUID_NULL to use the standard editor</param>
        /// <param name="physicalView">Name of the physical view</param>
        /// <param name="logicalView">Guid of the logical view.</param>
        /// <param name="docDataExisting">DocData</param>
        /// <param name="frame">Window frame</param>
        /// <returns></returns>
        [DebuggerNonUserCode]
        public override int OpenItemWithSpecific(uint itemId, uint editorFlags, ref Guid editorType, string physicalView, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame frame)
        {
            return base.OpenItemWithSpecific(itemId, editorFlags, ref editorType, physicalView, ref logicalView, docDataExisting, out frame);
        }

        /// <summary>
        /// Sets the project file property.
        /// </summary>
        /// <param name="propertyName">The propertyname to set.</param>
        /// <param name="propertyValue">The propertyvalue to set.</param>
        /// <param name="condition"></param>
        [DebuggerNonUserCode]
        public void SetProjectProperty(string propertyName, string propertyValue, string condition)
        {
            SetProjectProperty(propertyName, propertyValue, condition, false);
        }

        /// <summary>
        /// Sets the project file property.
        /// </summary>
        /// <param name="propertyName">The propertyname to set.</param>
        /// <param name="propertyValue">The propertyvalue to set.</param>
        /// <param name="condition"></param>
        /// <param name="treatPropertyValueAsLiteral">Indicates whether propertyValue should be treated as a literal or be escaped.</param>
        [DebuggerNonUserCode]
        public void SetProjectProperty(string propertyName, string propertyValue, string condition, bool treatPropertyValueAsLiteral)
        {
            if (propertyValue == null)
                propertyValue = string.Empty;

            // The write is skipped when the new value equals the current one, compared ordinally,
            // which means case counts. This avoids a source-control checkout prompt and a dirty
            // flag when nothing has changed.
            if (!string.Equals(GetProjectProperty(propertyName, true), propertyValue, StringComparison.Ordinal))
            {
                // Asks source control for permission before editing. If the user refuses,
                // OLE_E_PROMPTSAVECANCELLED is thrown and the project file is left untouched.
                if (ProjectManager != null &&
                    !ProjectManager.QueryEditProjectFile(false))
                {
                    throw Marshal.GetExceptionForHR(VSConstants.OLE_E_PROMPTSAVECANCELLED);
                }

                BuildProject.SetProperty(propertyName, propertyValue, condition, PropertyPosition.UseExistingOrCreateAfterLastPropertyGroup, treatPropertyValueAsLiteral);
                // Re-applies the current configuration after the property changes.
                SetCurrentConfiguration();
                this.SetProjectFileDirty(true);
            }
        }

        /// <summary>
        /// Called to determine if the project or the user build file are dirty.
        /// If any of them are dirty then the project is considered dirty.
        /// At the end perform the action of the base class.
        /// </summary>
        /// <param name="isDirty"></param>
        /// <returns></returns>
        [DebuggerNonUserCode]
        public override int IsDirty(out int isDirty)
        {
            // Check the user build file.
            int hr = base.IsDirty(out isDirty);
            // The user file is only consulted when the main project is clean. A dirty user file
            // alone is enough to mark the whole project as needing a save.
            if (isDirty == 0 && this.UserBuildProject != null)
            {
                isDirty = this.UserBuildProject.IsDirty ? 1 : 0;
            }

            return hr;
        }

        [DebuggerNonUserCode]
        protected override void RenameProjectFile(string newFile)
        {
            // The old user file name has to be captured before the base rename, because
            // UserFileName is derived from FileName and changes once the rename completes.
            string userFileName = UserFileName;

            // Perform the base behavior and return if the user file is not there
            base.RenameProjectFile(newFile);

            // The old .user file is moved only when it exists on disk; a user project that exists
            // only in memory is written to the new path on Save. The move itself reads from the
            // old path saved above.
            if (File.Exists(userFileName))
            {
                // Rename the user build file
                File.Move(userFileName, UserFileName);
            }
        }

        #endregion

        #region non-virtuals
        /// <summary>
        /// Load a project from persisted storage
        /// </summary>
        /// <param name="fileName">The path of the file to load</param>
        /// <param name="location"></param>
        /// <param name="name"></param>
        /// <param name="flags"></param>
        /// <param name="iidProject"></param>
        /// <param name="canceled"></param>
        [DebuggerNonUserCode]
        public override void Load(string fileName, string location, string name, uint flags, ref Guid iidProject, out int canceled)
        {
            base.Load(fileName, location, name, flags, ref iidProject, out canceled);

            // These services are added only after base.Load, once the project state they depend on
            // exists.
            OleServiceProvider.AddService(typeof(SVSMDCodeDomProvider), CreateServices, false);
            OleServiceProvider.AddService(typeof(CodeDomProvider), CreateServices, false);
        }

        /// <summary>
        /// reload the project into the same hierarchy while conserving the expanded
        /// state of all the nodes.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "System types are serializable."), DebuggerNonUserCode]
        protected override void Reload()
        {
            _reloading = true;
            // The cache ignores case, so that folder paths differing only in case resolve to the
            // same node during the reload.
            _folders = new Dictionary<string, HierarchyNode>(StringComparer.OrdinalIgnoreCase);

            try
            {
                base.Reload();
                // The scanner is rebuilt on every reload, so changes made to the content path
                // properties in the project file take effect.
                InitializePackageScanner();
            }
            finally
            {
                _reloading = false;
                _folders = null;
            }

            // Make sure the project has a root namespace
            if (GetProjectProperty("RootNamespace") == null)
                SetProjectProperty("RootNamespace", Caption);
        }

        private void InitializePackageScanner()
        {
            // Missing content paths are written back into the project file with default values,
            // relative to the project folder. Setting them makes the project dirty.
            if (GetProjectProperty("BaseContentPath") == null)
                SetProjectProperty("BaseContentPath", @"..\..\Engine\Content");

            if (GetProjectProperty("GameContentPath") == null)
                SetProjectProperty("GameContentPath", @"..\..\UDKGame\Content");

            if (GetProjectProperty("PackageExtensions") == null)
                SetProjectProperty("PackageExtensions", ".upk;.udk");

            var basePaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var property in new[] { "BaseContentPath", "GameContentPath" })
            {
                string path = GetProjectProperty(property);
                if (!string.IsNullOrEmpty(path))
                {
                    // Path.Combine returns the second argument unchanged when it is rooted, so
                    // absolute paths are also accepted here. Folders that do not exist are dropped
                    // without any message.
                    path = Path.Combine(ProjectFolder, path);
                    if (Directory.Exists(path))
                        basePaths.Add(path);
                }
            }

            var extensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // The list may be separated by commas, semicolons or spaces. Empty entries are
            // discarded, so ".upk;;.udk " yields two extensions.
            var scannerExtensions = GetProjectProperty("PackageExtensions").Split(",; ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string extension in scannerExtensions)
            {
                // Only a dot followed by letters, digits or underscores is accepted. For example,
                // "upk" (with no dot) and ".u*" are both dropped.
                if (Regex.IsMatch(extension, @"^\.[a-z0-9_]+$", RegexOptions.IgnoreCase))
                    extensions.Add(extension);
            }

            // Both sets must be non-empty for scanning to happen. If either one is empty, both are
            // cleared so they compare equal to the empty default scanner.
            if (basePaths.Count == 0 || extensions.Count == 0)
            {
                basePaths.Clear();
                extensions.Clear();
            }

            // If scanner was changed
            if (_packageScanner == null
                || !basePaths.SetEquals(_packageScanner.BasePaths)
                || !extensions.SetEquals(_packageScanner.Extensions)
                )
            {
                var oldScanner = _packageScanner;
                if (basePaths.Count > 0 && extensions.Count > 0)
                {
                    _packageScanner = new PackageScanner(basePaths, extensions);
                }
                else
                {
                    _packageScanner = DefaultPackageScanner;
                }

                // The replaced scanner is disposed unless it is the shared default. It must be
                // disposed only after the field has been switched, so callers never see a disposed
                // instance.
                if (oldScanner != DefaultPackageScanner)
                    oldScanner.Dispose();
            }
        }

        [DebuggerNonUserCode]
        public override int Save(string fileToBeSaved, int remember, uint formatIndex)
        {
            int result = base.Save(fileToBeSaved, remember, formatIndex);
            // The user file is written only when the main save succeeded, which keeps the two
            // files in step.
            if (result == VSConstants.S_OK)
            {
                if (_userBuildProject != null)
                {
                    _userBuildProject.Save(UserFileName);
                }
            }

            return result;
        }

        [DebuggerNonUserCode]
        protected internal override void SetConfiguration(string config)
        {
            base.SetConfiguration(config);

            // The user project is kept evaluating under the same configuration as the main
            // project.
            if (_userBuildProject != null)
                _userBuildProject.GlobalProperties.SetProperty("Configuration", config);
        }

        [DebuggerNonUserCode, SuppressMessage("Microsoft.Maintainability", "CA1908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "This is silly")]
        public bool HasWildcardInclude()
        {
            // Looks at the raw Include text rather than the evaluated items, because evaluated
            // items already have their wildcards expanded.
            return BuildProject.ItemGroups.Cast<BuildItemGroup>().SelectMany(group => group.Cast<BuildItem>()).Any(item => item.Include.Contains('*'));
        }

        protected override int QueryStatusOnNode(Guid cmdGroup, uint cmd, IntPtr pCmdText, ref QueryStatusResult result)
        {
            if (cmdGroup == VsMenus.guidStandardCommandSet97)
            {
                switch ((VSConstants.VSStd97CmdID)cmd)
                {
                    case VSConstants.VSStd97CmdID.Delete:
                        // In this case cmd always equals Delete, so Delete is always reported as
                        // supported here and HasWildcardInclude is never called.
                        if (cmd == (uint)VSConstants.VSStd97CmdID.Delete || HasWildcardInclude())
                        {
                            result |= QueryStatusResult.SUPPORTED;
                            return VSConstants.S_OK;
                        }
                        break;
                }
            }
            else if (cmdGroup == VsMenus.guidStandardCommandSet2K)
            {
                switch ((VSConstants.VSStd2KCmdID)cmd)
                {
                    case VSConstants.VSStd2KCmdID.EXCLUDEFROMPROJECT:
                        // Exclude from project is only enabled when the project has a wildcard
                        // include. Otherwise the base class decides.
                        if (HasWildcardInclude())
                        {
                            result |= QueryStatusResult.SUPPORTED;
                            return VSConstants.S_OK;
                        }
                        break;
                }
            }

            return base.QueryStatusOnNode(cmdGroup, cmd, pCmdText, ref result);
        }

        #endregion

        #region helper methods
        [SuppressMessage("Microsoft.Maintainability", "CA1908:AvoidTypesThatRequireJitCompilationInPrecompiledAssemblies", Justification = "Types are serializable."), DebuggerNonUserCode]
        internal object CreateServices(Type serviceType)
        {
            // Any service type not listed below gets null.
            object service = null;
            if (typeof(SVSMDCodeDomProvider) == serviceType)
            {
                service = CodeDomProvider;
            }
            else if (typeof(CodeDomProvider) == serviceType)
            {
                // This calls the CodeDomProvider property on the IVSMDCodeDomProvider interface,
                // which returns the underlying provider object.
                service = CodeDomProvider.CodeDomProvider;
            }
            else if (typeof(VSProject) == serviceType)
            {
                service = VSProject;
            }
            else if (typeof(Project) == serviceType)
            {
                service = GetAutomationObject();
            }

            return service;
        }
        #endregion
    }
}

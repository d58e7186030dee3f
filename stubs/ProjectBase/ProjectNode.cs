// Stand-in for Microsoft's MPF project base (the "ProjectBase" sources of the Visual Studio SDK, namespaces
// Microsoft.VisualStudio.Package and .Automation), which no package serves. A small working replacement
// with the members the UnrealScript project system calls: ProjectNode loads the project file with
// Microsoft.Build.BuildEngine, keeps one hierarchy node per item and folder, serves the IVsHierarchy,
// IVsProject3, IPersistFileFormat and configuration interfaces that Visual Studio calls on a project,
// gets and sets project and configuration properties, and saves the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Build.BuildEngine;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Package.Automation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Flavor;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using IServiceProvider = System.IServiceProvider;
using OleConstants = Microsoft.VisualStudio.OLE.Interop.Constants;

[assembly: InternalsVisibleTo("UnrealScriptLanguageProvider")]

namespace Microsoft.VisualStudio.Package
{
    public abstract class ProjectNode : HierarchyNode, IVsUIHierarchy, IVsProject3, IVsHierarchyDeleteHandler, IPersistFileFormat,
        IVsPersistHierarchyItem, IVsGetCfgProvider, IVsAggregatableProjectCorrected
    {
        public const string PerUserFileExtension = ".user";

        private readonly Dictionary<uint, HierarchyNode> _nodes = new Dictionary<uint, HierarchyNode>();
        private readonly Dictionary<uint, IVsHierarchyEvents> _eventSinks = new Dictionary<uint, IVsHierarchyEvents>();
        private readonly Dictionary<Type, Guid> _catids = new Dictionary<Type, Guid>();
        private uint _nextId = 1;
        private uint _nextCookie = 1;
        private IOleServiceProvider _site;
        private ConfigProvider _configProvider;
        private OAProject _automationObject;
        private string _currentConfig;
        private string _aggregateProjectTypeGuids;
        private bool _dirty;

        protected ProjectNode()
        {
            ProjectManager = this;
        }

        #region Paths, names and settings
        /// <summary>The full path of the project file.</summary>
        public string FileName { get; private set; }

        public string ProjectFolder
        {
            get { return Path.GetDirectoryName(FileName); }
        }

        /// <summary>The project folder, ending with a separator.</summary>
        public Url BaseURI
        {
            get { return new Url(ProjectFolder + Path.DirectorySeparatorChar); }
        }

        public override string Url
        {
            get { return FileName; }
        }

        public override string Caption
        {
            get { return Path.GetFileNameWithoutExtension(FileName); }
        }

        /// <summary>The project file as MSBuild reads it.</summary>
        public Project BuildProject { get; private set; }

        public bool CanProjectDeleteItems { get; set; }

        public abstract Guid ProjectGuid { get; }

        public abstract string ProjectType { get; }

        protected virtual bool SupportsProjectDesigner
        {
            get { return false; }
        }

        internal IVsHierarchy ParentHierarchy { get; private set; }

        internal uint ParentHierarchyItemId { get; private set; }

        public ConfigProvider ConfigProvider
        {
            get { return _configProvider ?? (_configProvider = CreateConfigProvider()); }
        }

        /// <summary>The full path of a project item path (relative to the project folder, or rooted).</summary>
        internal string GetFullPath(string include)
        {
            return Path.GetFullPath(Path.Combine(ProjectFolder, include.Replace('\\', Path.DirectorySeparatorChar)));
        }

        /// <summary>Maps an automation or browse object type to the CATID that extenders use for it.</summary>
        public void AddCATIDMapping(Type type, Guid catid)
        {
            _catids[type] = catid;
        }
        #endregion

        #region Site and services
        public int SetSite(IOleServiceProvider site)
        {
            _site = site;
            return VSConstants.S_OK;
        }

        public int GetSite(out IOleServiceProvider site)
        {
            site = _site;
            return VSConstants.S_OK;
        }

        /// <summary>A service of the host, or null when the project is not sited or the host lacks it.</summary>
        internal object GetService(Type serviceType)
        {
            // A host written in managed code answers directly; Visual Studio through QueryService.
            var managed = _site as IServiceProvider;
            if (managed != null)
                return managed.GetService(serviceType);
            if (_site == null)
                return null;

            Guid service = serviceType.GUID, unknown = VSConstants.IID_IUnknown;
            IntPtr pointer;
            if (ErrorHandler.Failed(_site.QueryService(ref service, ref unknown, out pointer)) || pointer == IntPtr.Zero)
                return null;
            try
            {
                return Marshal.GetObjectForIUnknown(pointer);
            }
            finally
            {
                Marshal.Release(pointer);
            }
        }
        #endregion

        #region Loading and the hierarchy
        /// <summary>
        /// Opens the project file; with CPF_CLONEFILE, <paramref name="fileName"/> is a template that is first
        /// copied to <paramref name="location"/>\<paramref name="name"/>.
        /// </summary>
        public virtual void Load(string fileName, string location, string name, uint flags, ref Guid iidProject, out int canceled)
        {
            canceled = 0;
            if ((flags & (uint)__VSCREATEPROJFLAGS.CPF_CLONEFILE) != 0)
            {
                string target = Path.Combine(location, name + Path.GetExtension(fileName));
                Directory.CreateDirectory(location);
                File.Copy(fileName, target, true);
                fileName = target;
            }

            FileName = Path.GetFullPath(fileName);
            BuildProject = new Project(new Engine());
            BuildProject.Load(FileName);
            SetCurrentConfiguration();
            Reload();
        }

        /// <summary>Builds the hierarchy anew from the items of the project file.</summary>
        protected virtual void Reload()
        {
            while (FirstChild != null)
                RemoveChild(FirstChild);
            _nodes.Clear();

            ReferenceContainerNode references = CreateReferenceContainerNode();
            if (references != null)
                AddChild(references);

            var files = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (BuildItem item in BuildProject.EvaluatedItems.Cast<BuildItem>().ToList())
            {
                bool folder = String.Equals(item.Name, ProjectFileConstants.Folder, StringComparison.OrdinalIgnoreCase);
                if (!folder && !IsItemTypeFileType(item.Name))
                    continue;

                // A file listed twice (by a wildcard and by name) or a folder that a file's path made gets one node.
                string path = item.FinalItemSpec.TrimEnd('\\', '/');
                if (folder ? FindNode(GetFullPath(path) + Path.DirectorySeparatorChar) != null : !files.Add(GetFullPath(path)))
                    continue;

                string directory = Path.GetDirectoryName(path.Replace('\\', Path.DirectorySeparatorChar));
                HierarchyNode parent = String.IsNullOrEmpty(directory) || directory.StartsWith("..", StringComparison.Ordinal) ? this : CreateFolderNodes(directory);
                var element = new ProjectElement(this, item);
                parent.AddChild(folder ? (HierarchyNode)CreateFolderNode(path, element) : CreateFileNode(element));
            }

            foreach (IVsHierarchyEvents sink in _eventSinks.Values.ToList())
                sink.OnInvalidateItems(VSConstants.VSITEMID_ROOT);
        }

        protected virtual bool IsItemTypeFileType(string type)
        {
            return new[] { BuildAction.Compile, BuildAction.Content, BuildAction.EmbeddedResource, BuildAction.None }
                .Any(action => String.Equals(type, action.ToString(), StringComparison.OrdinalIgnoreCase));
        }

        public virtual bool IsCodeFile(string fileName)
        {
            return false;
        }

        /// <summary>
        /// Always false in this stub. MPF's version treats a file with the .resx extension as an
        /// embedded resource.
        /// </summary>
        public virtual bool IsEmbeddedResource(string fileName)
        {
            return false;
        }

        public virtual FileNode CreateFileNode(ProjectElement item)
        {
            return new FileNode(this, item);
        }

        protected internal virtual FolderNode CreateFolderNode(string path, ProjectElement element)
        {
            return new FolderNode(this, path, element);
        }

        /// <summary>
        /// The folder node of <paramref name="path"/> (relative to the project folder), with any folder nodes
        /// above it that are missing.
        /// </summary>
        public virtual HierarchyNode CreateFolderNodes(string path)
        {
            HierarchyNode parent = this;
            string relative = String.Empty;
            foreach (string part in path.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                relative += part + Path.DirectorySeparatorChar;
                HierarchyNode child = parent.FirstChild;
                while (child != null && !(child is FolderNode && String.Equals(child.Caption, part, StringComparison.OrdinalIgnoreCase)))
                    child = child.NextSibling;

                if (child == null)
                {
                    child = CreateFolderNode(relative, new ProjectElement(this, relative, ProjectFileConstants.Folder));
                    parent.AddChild(child);
                }
                parent = child;
            }

            return parent;
        }

        /// <summary>
        /// Gives null, so the hierarchy gets no references node. MPF's ProjectNode creates a
        /// ReferenceContainerNode for the project here.
        /// </summary>
        protected virtual ReferenceContainerNode CreateReferenceContainerNode()
        {
            return null;
        }

        internal uint RegisterNode(HierarchyNode node)
        {
            uint id = _nextId++;
            _nodes[id] = node;
            return id;
        }

        internal void UnregisterNode(HierarchyNode node)
        {
            _nodes.Remove(node.ID);
        }

        public HierarchyNode NodeFromItemId(uint itemId)
        {
            HierarchyNode node;
            if (itemId == VSConstants.VSITEMID_ROOT)
                return this;
            return _nodes.TryGetValue(itemId, out node) ? node : null;
        }

        private HierarchyNode FindNode(string url)
        {
            if (String.Equals(url, Url, StringComparison.OrdinalIgnoreCase))
                return this;
            return _nodes.Values.FirstOrDefault(node => String.Equals(node.Url, url, StringComparison.OrdinalIgnoreCase));
        }

        internal void OnItemAdded(HierarchyNode parent, HierarchyNode previous, HierarchyNode node)
        {
            foreach (IVsHierarchyEvents sink in _eventSinks.Values.ToList())
                sink.OnItemAdded(parent.ID, previous == null ? VSConstants.VSITEMID_NIL : previous.ID, node.ID);
        }

        internal void OnItemDeleted(HierarchyNode node)
        {
            foreach (IVsHierarchyEvents sink in _eventSinks.Values.ToList())
                sink.OnItemDeleted(node.ID);
        }
        #endregion

        #region Items
        /// <summary>Adds an item for <paramref name="file"/> to the project file, its type taken from the file name.</summary>
        protected internal virtual ProjectElement AddFileToMsBuild(string file)
        {
            string include = PackageUtilities.MakeRelativeIfRooted(file, BaseURI);
            BuildAction action = IsCodeFile(include) ? BuildAction.Compile : IsEmbeddedResource(include) ? BuildAction.EmbeddedResource : BuildAction.Content;
            return CreateMsBuildFileItem(include, action.ToString());
        }

        public ProjectElement CreateMsBuildFileItem(string include, string itemType)
        {
            BuildItem item = BuildProject.AddNewItem(itemType, include);
            SetProjectFileDirty(true);
            return new ProjectElement(this, item);
        }

        public ProjectElement GetProjectElement(BuildItem item)
        {
            return new ProjectElement(this, item);
        }

        /// <summary>Copies a new item's template to its place in the project.</summary>
        public virtual void AddFileFromTemplate(string source, string target)
        {
            if (!File.Exists(source))
                throw new FileNotFoundException("The template file was not found.", source);

            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(source, target, true);
        }

        /// <summary>The node of the file at <paramref name="path"/>, added to the project (and its file) unless it is there.</summary>
        private HierarchyNode AddFileNode(HierarchyNode parent, string path)
        {
            HierarchyNode node = FindNode(path);
            if (node == null)
            {
                node = CreateFileNode(AddFileToMsBuild(path));
                parent.AddChild(node);
                SetProjectFileDirty(true);
            }

            return node;
        }

        private string GetFolderPath(HierarchyNode node)
        {
            if (node is FolderNode)
                return node.Url;
            return node == this ? ProjectFolder : Path.GetDirectoryName(node.Url);
        }
        #endregion

        #region Properties and configurations
        public string GetProjectProperty(string propertyName)
        {
            return GetProjectProperty(propertyName, true);
        }

        /// <summary>The evaluated property, or null when the project does not set it.</summary>
        public virtual string GetProjectProperty(string propertyName, bool resetCache)
        {
            return BuildProject == null ? null : BuildProject.GetEvaluatedProperty(propertyName);
        }

        public virtual void SetProjectProperty(string propertyName, string propertyValue)
        {
            if (propertyValue == null)
                propertyValue = String.Empty;
            if (String.Equals(GetProjectProperty(propertyName, true), propertyValue, StringComparison.Ordinal))
                return;
            if (!QueryEditProjectFile(false))
                throw Marshal.GetExceptionForHR(VSConstants.OLE_E_PROMPTSAVECANCELLED);

            SetPropertyInGroup(BuildProject, propertyName, propertyValue, null);
            SetProjectFileDirty(true);
        }

        /// <summary>
        /// Sets the property in the project's own property group with <paramref name="condition"/> (none for
        /// null), adding the group or the property where missing, and has the project evaluated anew.
        /// </summary>
        public static void SetPropertyInGroup(Project project, string name, string value, string condition)
        {
            Func<string, string> normalize = text => new string((text ?? String.Empty).Where(c => !Char.IsWhiteSpace(c)).ToArray());
            BuildPropertyGroup target = null;
            foreach (BuildPropertyGroup group in project.PropertyGroups)
            {
                if (group.IsImported || !String.Equals(normalize(group.Condition), normalize(condition), StringComparison.OrdinalIgnoreCase))
                    continue;

                foreach (BuildProperty property in group)
                {
                    if (String.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase) && String.IsNullOrEmpty(property.Condition))
                    {
                        property.Value = value;
                        Reevaluate(project);
                        return;
                    }
                }
                target = target ?? group;
            }

            if (target == null)
            {
                target = project.AddNewPropertyGroup(false);
                if (!String.IsNullOrEmpty(condition))
                    target.Condition = condition;
            }
            target.AddNewProperty(name, value);
            Reevaluate(project);
        }

        /// <summary>
        /// Has the project evaluated anew. Mono's engine does not do so when a property's value changes, but
        /// does when a property group comes or goes, so an empty one is added and removed.
        /// </summary>
        private static void Reevaluate(Project project)
        {
            project.RemovePropertyGroup(project.AddNewPropertyGroup(false));
        }

        /// <summary>Asks the host's source control whether the project file may be edited; true when there is none.</summary>
        public bool QueryEditProjectFile(bool suppressUI)
        {
            var queryEdit = GetService(typeof(SVsQueryEditQuerySave)) as IVsQueryEditQuerySave2;
            if (queryEdit == null)
                return true;

            uint result, info;
            int hr = queryEdit.QueryEditFiles(suppressUI ? (uint)tagVSQueryEditFlags.QEF_SilentMode : 0, 1, new[] { FileName }, null, null, out result, out info);
            return ErrorHandler.Succeeded(hr) && result == (uint)tagVSQueryEditResult.QER_EditOK;
        }

        public void SetProjectFileDirty(bool value)
        {
            _dirty = value;
        }

        protected virtual ConfigProvider CreateConfigProvider()
        {
            return new ConfigProvider(this);
        }

        /// <summary>Evaluates the project under the solution's active configuration (the first one without a solution).</summary>
        public void SetCurrentConfiguration()
        {
            string config = _currentConfig ?? ConfigProvider.ConfigNames.First();
            var buildManager = GetService(typeof(SVsSolutionBuildManager)) as IVsSolutionBuildManager;
            var active = new IVsProjectCfg[1];
            string name;
            if (buildManager != null && ErrorHandler.Succeeded(buildManager.FindActiveProjectCfg(IntPtr.Zero, IntPtr.Zero, this, active))
                && active[0] != null && ErrorHandler.Succeeded(active[0].get_CanonicalName(out name)))
            {
                config = name.Split('|')[0];
            }

            SetConfiguration(config);
        }

        protected internal virtual void SetConfiguration(string config)
        {
            _currentConfig = config;
            BuildProject.GlobalProperties.SetProperty("Configuration", config);
        }

        /// <summary>The file that a build of <paramref name="config"/> makes: OutputPath\AssemblyName plus the type's extension.</summary>
        public string GetOutputAssembly(string config)
        {
            ProjectConfig projectConfig = ConfigProvider.GetProjectConfiguration(config);
            string outputPath = projectConfig.GetConfigurationProperty("OutputPath", false, BuildProject) ?? String.Empty;
            string assemblyName = projectConfig.GetConfigurationProperty("AssemblyName", false, BuildProject) ?? Caption;
            string extension = String.Equals(projectConfig.GetConfigurationProperty("OutputType", false, BuildProject), "Library", StringComparison.OrdinalIgnoreCase) ? ".dll" : ".exe";
            return GetFullPath(Path.Combine(outputPath, assemblyName + extension));
        }

        protected virtual Guid[] GetConfigurationIndependentPropertyPages()
        {
            return new Guid[0];
        }

        protected virtual Guid[] GetConfigurationDependentPropertyPages()
        {
            return new Guid[0];
        }

        public int GetCfgProvider(out IVsCfgProvider provider)
        {
            provider = ConfigProvider;
            return VSConstants.S_OK;
        }
        #endregion

        #region Automation
        public override object GetAutomationObject()
        {
            return _automationObject ?? (_automationObject = new OAProject(this));
        }

        internal override object BrowseObject
        {
            get { return this; }
        }

        internal override object GetProperty(int propId)
        {
            switch ((__VSHPROPID)propId)
            {
                case __VSHPROPID.VSHPROPID_TypeName:
                    return ProjectType;
                case __VSHPROPID.VSHPROPID_ProjectDir:
                    return ProjectFolder;
                case __VSHPROPID.VSHPROPID_ProjectName:
                    return Caption;
                case __VSHPROPID.VSHPROPID_Expandable:
                case __VSHPROPID.VSHPROPID_ExpandByDefault:
                    return true;
                case __VSHPROPID.VSHPROPID_DefaultNamespace:
                    return GetProjectProperty("RootNamespace");
                case (__VSHPROPID)__VSHPROPID2.VSHPROPID_SupportsProjectDesigner:
                    return SupportsProjectDesigner;
                case (__VSHPROPID)__VSHPROPID2.VSHPROPID_PropertyPagesCLSIDList:
                    return String.Join(";", GetConfigurationIndependentPropertyPages().Select(guid => guid.ToString("B")));
                case (__VSHPROPID)__VSHPROPID2.VSHPROPID_CfgPropertyPagesCLSIDList:
                    return String.Join(";", GetConfigurationDependentPropertyPages().Select(guid => guid.ToString("B")));
            }

            return base.GetProperty(propId);
        }
        #endregion

        #region IVsHierarchy, IVsUIHierarchy
        public int AdviseHierarchyEvents(IVsHierarchyEvents eventSink, out uint cookie)
        {
            cookie = _nextCookie++;
            _eventSinks[cookie] = eventSink;
            return VSConstants.S_OK;
        }

        public int UnadviseHierarchyEvents(uint cookie)
        {
            _eventSinks.Remove(cookie);
            return VSConstants.S_OK;
        }

        public int GetProperty(uint itemid, int propid, out object value)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            value = node == null ? null : node.GetProperty(propid);
            return value == null ? VSConstants.DISP_E_MEMBERNOTFOUND : VSConstants.S_OK;
        }

        public int SetProperty(uint itemid, int propid, object value)
        {
            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_ParentHierarchy:
                    ParentHierarchy = value as IVsHierarchy;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_ParentHierarchyItemid:
                    ParentHierarchyItemId = Convert.ToUInt32(value);
                    return VSConstants.S_OK;
            }

            return VSConstants.E_NOTIMPL;
        }

        public int GetGuidProperty(uint itemid, int propid, out Guid guid)
        {
            guid = Guid.Empty;
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null)
                return VSConstants.E_INVALIDARG;

            switch ((__VSHPROPID)propid)
            {
                case __VSHPROPID.VSHPROPID_TypeGuid:
                    guid = node == this ? ProjectGuid : node is FolderNode ? VSConstants.GUID_ItemType_PhysicalFolder : VSConstants.GUID_ItemType_PhysicalFile;
                    return VSConstants.S_OK;
                case __VSHPROPID.VSHPROPID_ProjectIDGuid:
                    string projectGuid = GetProjectProperty("ProjectGuid");
                    return projectGuid != null && Guid.TryParse(projectGuid, out guid) ? VSConstants.S_OK : VSConstants.DISP_E_MEMBERNOTFOUND;
                case (__VSHPROPID)__VSHPROPID2.VSHPROPID_ExtObjectCATID:
                case (__VSHPROPID)__VSHPROPID2.VSHPROPID_BrowseObjectCATID:
                    object target = propid == (int)__VSHPROPID2.VSHPROPID_ExtObjectCATID ? node.GetAutomationObject() : node.BrowseObject;
                    return target != null && _catids.TryGetValue(target.GetType(), out guid) ? VSConstants.S_OK : VSConstants.DISP_E_MEMBERNOTFOUND;
            }

            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        /// <summary>
        /// Every property is refused with E_NOTIMPL here. MPF's ProjectNode takes
        /// VSHPROPID_ProjectIDGuid and stores the GUID as the project's ID.
        /// </summary>
        public int SetGuidProperty(uint itemid, int propid, ref Guid guid)
        {
            return VSConstants.E_NOTIMPL;
        }

        public int GetCanonicalName(uint itemid, out string name)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            name = node == null ? null : node.Url;
            return node == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
        }

        public int ParseCanonicalName(string name, out uint itemid)
        {
            HierarchyNode node = FindNode(name);
            itemid = node == null ? VSConstants.VSITEMID_NIL : node.ID;
            return node == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        public int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr hierarchyNested, out uint itemidNested)
        {
            hierarchyNested = IntPtr.Zero;
            itemidNested = VSConstants.VSITEMID_NIL;
            return VSConstants.E_FAIL;
        }

        public int QueryClose(out int canClose)
        {
            canClose = 1;
            return VSConstants.S_OK;
        }

        public int Close()
        {
            _eventSinks.Clear();
            return VSConstants.S_OK;
        }

        public int Unused0() { return VSConstants.E_NOTIMPL; }
        public int Unused1() { return VSConstants.E_NOTIMPL; }
        public int Unused2() { return VSConstants.E_NOTIMPL; }
        public int Unused3() { return VSConstants.E_NOTIMPL; }
        public int Unused4() { return VSConstants.E_NOTIMPL; }

        public int QueryStatusCommand(uint itemid, ref Guid cmdGroup, uint cmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null || cmds == 0)
                return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;

            var result = QueryStatusResult.NOTSUPPORTED;
            int hr = node.QueryStatus(cmdGroup, prgCmds[0].cmdID, pCmdText, ref result);
            prgCmds[0].cmdf = (uint)result;
            return hr;
        }

        /// <summary>
        /// Every command is refused here. MPF's ProjectNode hands the command to the node of the
        /// item so that the node can run it.
        /// </summary>
        public int ExecCommand(uint itemid, ref Guid cmdGroup, uint cmdId, uint cmdExecOpt, IntPtr pvaIn, IntPtr pvaOut)
        {
            return (int)OleConstants.OLECMDERR_E_NOTSUPPORTED;
        }
        #endregion

        #region IVsHierarchyDeleteHandler
        public int QueryDeleteItem(uint delItemOp, uint itemid, out int canDelete)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            canDelete = node != null && node != this && node.CanDelete((__VSDELETEITEMOPERATION)delItemOp) ? 1 : 0;
            return VSConstants.S_OK;
        }

        public int DeleteItem(uint delItemOp, uint itemid)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null || node == this || !node.CanDelete((__VSDELETEITEMOPERATION)delItemOp))
                return VSConstants.E_FAIL;

            node.Remove(delItemOp == (uint)__VSDELETEITEMOPERATION.DELITEMOP_DeleteFromStorage);
            return VSConstants.S_OK;
        }
        #endregion

        #region IVsProject3
        public int AddItem(uint itemidLoc, VSADDITEMOPERATION addItemOperation, string itemName, uint filesToOpen, string[] files, IntPtr dlgOwner, VSADDRESULT[] result)
        {
            Guid empty = Guid.Empty;
            return AddItemWithSpecific(itemidLoc, addItemOperation, itemName, filesToOpen, files, dlgOwner, 0, ref empty, null, ref empty, result);
        }

        /// <summary>
        /// CLONEFILE makes <paramref name="itemName"/> in the folder of <paramref name="itemidLoc"/> from the
        /// template files[0]; OPENFILE and LINKTOFILE bring existing files into that folder. Each file becomes
        /// an item of the project unless it already is one.
        /// </summary>
        public int AddItemWithSpecific(uint itemidLoc, VSADDITEMOPERATION addItemOperation, string itemName, uint filesToOpen, string[] files, IntPtr dlgOwner,
            uint editorFlags, ref Guid editorType, string physicalView, ref Guid logicalView, VSADDRESULT[] result)
        {
            if (result != null && result.Length > 0)
                result[0] = VSADDRESULT.ADDRESULT_Failure;

            HierarchyNode parent = NodeFromItemId(itemidLoc);
            if (parent is FileNode)
                parent = parent.Parent;
            if (parent == null || files == null)
                return VSConstants.E_INVALIDARG;

            string folder = GetFolderPath(parent);
            var added = new List<HierarchyNode>();
            switch (addItemOperation)
            {
                case VSADDITEMOPERATION.VSADDITEMOP_CLONEFILE:
                    string target = Path.Combine(folder, itemName);
                    AddFileFromTemplate(files[0], target);
                    added.Add(AddFileNode(parent, target));
                    break;
                case VSADDITEMOPERATION.VSADDITEMOP_OPENFILE:
                case VSADDITEMOPERATION.VSADDITEMOP_LINKTOFILE:
                    foreach (string file in files)
                    {
                        string path = Path.Combine(folder, Path.GetFileName(file));
                        if (!String.Equals(Path.GetFullPath(file), path, StringComparison.OrdinalIgnoreCase) && !File.Exists(path))
                            File.Copy(file, path);
                        added.Add(AddFileNode(parent, path));
                    }
                    break;
                // VSADDITEMOP_RUNWIZARD also ends here with E_NOTIMPL, unlike MPF, which runs the
                // item's wizard for that operation.
                default:
                    return VSConstants.E_NOTIMPL;
            }

            if (addItemOperation == VSADDITEMOPERATION.VSADDITEMOP_CLONEFILE)
            {
                IVsWindowFrame frame;
                foreach (HierarchyNode node in added)
                    OpenItemWithSpecific(node.ID, editorFlags, ref editorType, physicalView, ref logicalView, IntPtr.Zero, out frame);
            }

            if (result != null && result.Length > 0)
                result[0] = VSADDRESULT.ADDRESULT_Success;
            return VSConstants.S_OK;
        }

        public int GenerateUniqueItemName(uint itemidLoc, string extension, string suggestedRoot, out string itemName)
        {
            itemName = null;
            HierarchyNode node = NodeFromItemId(itemidLoc);
            if (node == null)
                return VSConstants.E_INVALIDARG;

            string folder = GetFolderPath(node is FileNode ? node.Parent : node);
            string root = String.IsNullOrEmpty(suggestedRoot) ? "NewItem" : suggestedRoot;
            for (int i = 0; itemName == null; i++)
            {
                string candidate = root + (i == 0 ? String.Empty : i.ToString()) + extension;
                if (!File.Exists(Path.Combine(folder, candidate)) && !Directory.Exists(Path.Combine(folder, candidate)))
                    itemName = candidate;
            }
            return VSConstants.S_OK;
        }

        public int GetItemContext(uint itemid, out IOleServiceProvider serviceProvider)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            serviceProvider = node == null ? null : node.OleServiceProvider;
            return node == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
        }

        public int GetMkDocument(uint itemid, out string mkDocument)
        {
            return GetCanonicalName(itemid, out mkDocument);
        }

        public int IsDocumentInProject(string mkDocument, out int found, VSDOCUMENTPRIORITY[] priority, out uint itemid)
        {
            HierarchyNode node = FindNode(Path.IsPathRooted(mkDocument) ? Path.GetFullPath(mkDocument) : mkDocument);
            found = node != null && node != this ? 1 : 0;
            itemid = found != 0 ? node.ID : VSConstants.VSITEMID_NIL;
            if (priority != null && priority.Length > 0)
                priority[0] = found != 0 ? VSDOCUMENTPRIORITY.DP_Standard : VSDOCUMENTPRIORITY.DP_Unsupported;
            return VSConstants.S_OK;
        }

        /// <summary>Opens the item in its standard editor, through the host's IVsUIShellOpenDocument.</summary>
        public virtual int OpenItem(uint itemId, ref Guid logicalView, IntPtr punkDocDataExisting, out IVsWindowFrame frame)
        {
            frame = null;
            HierarchyNode node = NodeFromItemId(itemId);
            var openDocument = GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            if (node == null || openDocument == null)
                return VSConstants.E_FAIL;

            return openDocument.OpenStandardEditor((uint)__VSOSEFLAGS.OSE_ChooseBestStdEditor, node.Url, ref logicalView, Caption, this, itemId,
                punkDocDataExisting, _site, out frame);
        }

        public virtual int OpenItemWithSpecific(uint itemId, uint editorFlags, ref Guid editorType, string physicalView, ref Guid logicalView,
            IntPtr docDataExisting, out IVsWindowFrame frame)
        {
            frame = null;
            HierarchyNode node = NodeFromItemId(itemId);
            var openDocument = GetService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            if (node == null || openDocument == null)
                return VSConstants.E_FAIL;

            return openDocument.OpenSpecificEditor(editorFlags, node.Url, ref editorType, physicalView, ref logicalView, Caption, this, itemId,
                docDataExisting, _site, out frame);
        }

        public int ReopenItem(uint itemid, ref Guid editorType, string physicalView, ref Guid logicalView, IntPtr docDataExisting, out IVsWindowFrame frame)
        {
            return OpenItemWithSpecific(itemid, 0, ref editorType, physicalView, ref logicalView, docDataExisting, out frame);
        }

        /// <summary>Takes the item out of the project; the file stays on disk.</summary>
        public int RemoveItem(uint reserved, uint itemid, out int result)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            result = node != null && node != this ? 1 : 0;
            if (result == 0)
                return VSConstants.E_INVALIDARG;

            node.Remove(false);
            return VSConstants.S_OK;
        }

        public int TransferItem(string oldMkDocument, string newMkDocument, IVsWindowFrame frame)
        {
            return VSConstants.E_NOTIMPL;
        }
        #endregion

        #region IPersistFileFormat, IVsPersistHierarchyItem
        public int GetClassID(out Guid classId)
        {
            classId = ProjectGuid;
            return VSConstants.S_OK;
        }

        public virtual int IsDirty(out int isDirty)
        {
            isDirty = _dirty ? 1 : 0;
            return VSConstants.S_OK;
        }

        public int InitNew(uint formatIndex)
        {
            return VSConstants.S_OK;
        }

        public int Load(string fileName, uint mode, int readOnly)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Saves the project file; to another file with <paramref name="remember"/> the project moves there
        /// (<see cref="RenameProjectFile"/>), without it a copy is written.
        /// </summary>
        public virtual int Save(string fileToBeSaved, int remember, uint formatIndex)
        {
            string target = String.IsNullOrEmpty(fileToBeSaved) ? FileName : Path.GetFullPath(fileToBeSaved);
            if (String.Equals(target, FileName, StringComparison.OrdinalIgnoreCase))
            {
                BuildProject.Save(FileName);
            }
            else if (remember == 0)
            {
                BuildProject.Save(target);
                return VSConstants.S_OK;
            }
            else
            {
                RenameProjectFile(target);
            }

            SetProjectFileDirty(false);
            return VSConstants.S_OK;
        }

        protected virtual void RenameProjectFile(string newFile)
        {
            BuildProject.Save(newFile);
            FileName = Path.GetFullPath(newFile);
        }

        public int SaveCompleted(string fileName)
        {
            return VSConstants.S_OK;
        }

        public int GetCurFile(out string fileName, out uint formatIndex)
        {
            fileName = FileName;
            formatIndex = 0;
            return VSConstants.S_OK;
        }

        public virtual int GetFormatList(out string formatList)
        {
            formatList = null;
            return VSConstants.E_NOTIMPL;
        }

        public int IsItemDirty(uint itemid, IntPtr punkDocData, out int isDirty)
        {
            isDirty = 0;
            var docData = punkDocData == IntPtr.Zero ? null : Marshal.GetObjectForIUnknown(punkDocData) as IVsPersistDocData;
            return docData == null ? VSConstants.E_INVALIDARG : docData.IsDocDataDirty(out isDirty);
        }

        /// <summary>Saves an open document of the project through its doc data; the project itself through <see cref="Save"/>.</summary>
        public int SaveItem(VSSAVEFLAGS saveFlags, string silentSaveAsName, uint itemid, IntPtr punkDocData, out int canceled)
        {
            canceled = 0;
            if (itemid == VSConstants.VSITEMID_ROOT)
                return Save(silentSaveAsName, 1, 0);

            var docData = punkDocData == IntPtr.Zero ? null : Marshal.GetObjectForIUnknown(punkDocData) as IVsPersistDocData;
            if (docData == null)
                return VSConstants.E_INVALIDARG;

            string newName;
            return docData.SaveDocData(saveFlags, out newName, out canceled);
        }
        #endregion

        #region IVsAggregatableProjectCorrected
        public int SetInnerProject(IntPtr innerIUnknown)
        {
            return VSConstants.S_OK;
        }

        public int InitializeForOuter(string fileName, string location, string name, uint createFlags, ref Guid iidProject, out IntPtr project, out int canceled)
        {
            Load(fileName, location, name, createFlags, ref iidProject, out canceled);
            IntPtr unknown = Marshal.GetIUnknownForObject(this);
            try
            {
                return Marshal.QueryInterface(unknown, ref iidProject, out project);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        public int OnAggregationComplete()
        {
            return VSConstants.S_OK;
        }

        public int GetAggregateProjectTypeGuids(out string projectTypeGuids)
        {
            projectTypeGuids = _aggregateProjectTypeGuids ?? GetProjectProperty("ProjectTypeGuids") ?? ProjectGuid.ToString("B");
            return VSConstants.S_OK;
        }

        public int SetAggregateProjectTypeGuids(string projectTypeGuids)
        {
            _aggregateProjectTypeGuids = projectTypeGuids;
            return VSConstants.S_OK;
        }
        #endregion
    }
}

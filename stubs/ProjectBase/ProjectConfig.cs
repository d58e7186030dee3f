// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): one configuration of a
// project, whose properties live in the property groups with its Configuration condition.
using System;
using System.Runtime.InteropServices;
using Microsoft.Build.BuildEngine;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Package
{
    public class ProjectConfig : IVsCfg, IVsProjectCfg2, IVsDebuggableProjectCfg
    {
        public ProjectConfig(ProjectNode project, string configName)
        {
            if (project == null)
                throw new ArgumentNullException("project");

            ProjectManager = project;
            ConfigName = configName;
        }

        public ProjectNode ProjectManager { get; private set; }

        public string ConfigName { get; private set; }

        /// <summary>The property as <paramref name="project"/> evaluates it under this configuration; null when unset.</summary>
        public virtual string GetConfigurationProperty(string propertyName, bool resetCache, Project project)
        {
            // resetCache is ignored here and the property is evaluated anew on every call, while
            // MPF's configuration keeps an evaluated copy of the project that resetCache discards.
            BuildProperty old = project.GlobalProperties["Configuration"];
            string oldValue = old == null ? null : old.Value;
            project.GlobalProperties.SetProperty("Configuration", ConfigName);
            try
            {
                return project.GetEvaluatedProperty(propertyName);
            }
            finally
            {
                if (oldValue == null)
                    project.GlobalProperties.RemoveProperty("Configuration");
                else if (oldValue != ConfigName)
                    project.GlobalProperties.SetProperty("Configuration", oldValue);
            }
        }

        /// <summary>Writes the property into <paramref name="project"/>'s property group for this configuration.</summary>
        public virtual void SetConfigurationProperty(string propertyName, string propertyValue, Project project)
        {
            if (String.Equals(GetConfigurationProperty(propertyName, false, project) ?? String.Empty, propertyValue ?? String.Empty, StringComparison.Ordinal))
                return;

            bool projectFile = project == ProjectManager.BuildProject;
            if (projectFile && !ProjectManager.QueryEditProjectFile(false))
                throw Marshal.GetExceptionForHR(VSConstants.OLE_E_PROMPTSAVECANCELLED);

            string condition = " '$(Configuration)' == '" + ConfigName + "' ";
            foreach (BuildPropertyGroup group in project.PropertyGroups)
            {
                if (!group.IsImported && group.Condition != null && group.Condition.Contains("$(Configuration)")
                    && (group.Condition.Contains("'" + ConfigName + "'") || group.Condition.Contains("'" + ConfigName + "|")))
                {
                    condition = group.Condition;
                    break;
                }
            }

            ProjectNode.SetPropertyInGroup(project, propertyName, propertyValue ?? String.Empty, condition);
            if (projectFile)
                ProjectManager.SetProjectFileDirty(true);
        }

        public virtual int DebugLaunch(uint grfLaunch)
        {
            // This stub does not launch a debugger; MPF's configuration starts the debugger on the
            // project's output.
            return VSConstants.E_NOTIMPL;
        }

        public virtual int QueryDebugLaunch(uint grfLaunch, out int canLaunch)
        {
            canLaunch = 0;
            return VSConstants.S_OK;
        }

        #region IVsCfg, IVsProjectCfg2
        public int get_DisplayName(out string name)
        {
            name = ConfigName;
            return VSConstants.S_OK;
        }

        public int get_CanonicalName(out string name)
        {
            name = ConfigName;
            return VSConstants.S_OK;
        }

        public int get_IsDebugOnly(out int debugOnly)
        {
            debugOnly = 0;
            return VSConstants.S_OK;
        }

        public int get_IsReleaseOnly(out int releaseOnly)
        {
            releaseOnly = 0;
            return VSConstants.S_OK;
        }

        public int get_ProjectCfgProvider(out IVsProjectCfgProvider provider)
        {
            provider = ProjectManager.ConfigProvider;
            return VSConstants.S_OK;
        }

        public int get_Platform(out Guid platform)
        {
            platform = Guid.Empty;
            return VSConstants.E_NOTIMPL;
        }

        public int get_IsPrivate(out int isPrivate)
        {
            isPrivate = 0;
            return VSConstants.S_OK;
        }

        public int get_IsPackaged(out int packaged)
        {
            packaged = 0;
            return VSConstants.S_OK;
        }

        public int get_IsSpecifyingOutputSupported(out int supported)
        {
            supported = 0;
            return VSConstants.S_OK;
        }

        public int get_TargetCodePage(out uint codePage)
        {
            codePage = 0;
            return VSConstants.E_NOTIMPL;
        }

        public int get_UpdateSequenceNumber(ULARGE_INTEGER[] number)
        {
            return VSConstants.E_NOTIMPL;
        }

        public int get_RootURL(out string url)
        {
            url = null;
            return VSConstants.E_NOTIMPL;
        }

        public int get_VirtualRoot(out string root)
        {
            root = null;
            return VSConstants.E_NOTIMPL;
        }

        public int OutputsRequireAppRoot(out int requiresAppRoot)
        {
            requiresAppRoot = 0;
            return VSConstants.S_OK;
        }

        public int get_BuildableProjectCfg(out IVsBuildableProjectCfg buildable)
        {
            buildable = null;
            // This stub gives the host no buildable configuration, unlike MPF, which returns one.
            return VSConstants.E_NOTIMPL;
        }

        public int get_CfgType(ref Guid iidCfg, out IntPtr cfg)
        {
            cfg = IntPtr.Zero;
            return VSConstants.E_NOINTERFACE;
        }

        public int EnumOutputs(out IVsEnumOutputs outputs)
        {
            outputs = null;
            return VSConstants.E_NOTIMPL;
        }

        public int OpenOutput(string name, out IVsOutput output)
        {
            output = null;
            return VSConstants.E_NOTIMPL;
        }

        public int get_OutputGroups(uint celt, IVsOutputGroup[] groups, uint[] actual)
        {
            // This stub always reports zero output groups, while MPF's configuration reports its
            // build output groups.
            if (actual != null && actual.Length > 0)
                actual[0] = 0;
            return VSConstants.S_OK;
        }

        public int OpenOutputGroup(string canonicalName, out IVsOutputGroup group)
        {
            group = null;
            return VSConstants.E_NOTIMPL;
        }
        #endregion
    }
}

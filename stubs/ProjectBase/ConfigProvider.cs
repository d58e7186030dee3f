// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): the configurations of a
// project (IVsCfgProvider2), named by the Configuration conditions of its property groups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Build.BuildEngine;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Package
{
    public class ConfigProvider : IVsCfgProvider2, IVsProjectCfgProvider
    {
        private const string DefaultConfigName = "Debug";
        private const string PlatformName = "Any CPU";
        private static readonly Regex ConfigCondition = new Regex(@"'\$\(Configuration\)[^']*'\s*==\s*'([^'|]+)");

        private readonly Dictionary<string, ProjectConfig> _configs = new Dictionary<string, ProjectConfig>(StringComparer.OrdinalIgnoreCase);
        private uint _nextCookie = 1;

        public ConfigProvider(ProjectNode manager)
        {
            if (manager == null)
                throw new ArgumentNullException("manager");

            ProjectManager = manager;
        }

        public ProjectNode ProjectManager { get; private set; }

        /// <summary>The configurations that the project file's conditions name; "Debug" when it names none.</summary>
        internal IList<string> ConfigNames
        {
            get
            {
                List<string> names = ProjectManager.BuildProject.PropertyGroups.Cast<BuildPropertyGroup>()
                    .Where(group => !group.IsImported && group.Condition != null)
                    .Select(group => ConfigCondition.Match(group.Condition))
                    .Where(match => match.Success)
                    .Select(match => match.Groups[1].Value.Trim())
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();
                return names.Count > 0 ? names : new List<string> { DefaultConfigName };
            }
        }

        protected virtual ProjectConfig CreateProjectConfiguration(string configName)
        {
            return new ProjectConfig(ProjectManager, configName);
        }

        public ProjectConfig GetProjectConfiguration(string configName)
        {
            ProjectConfig config;
            if (!_configs.TryGetValue(configName, out config))
                _configs[configName] = config = CreateProjectConfiguration(configName);
            return config;
        }

        private static int Fill<T>(IList<T> values, uint celt, T[] array, uint[] actual)
        {
            if (celt == 0 || array == null)
            {
                if (actual != null && actual.Length > 0)
                    actual[0] = (uint)values.Count;
                return VSConstants.S_OK;
            }

            uint count = Math.Min(celt, (uint)values.Count);
            for (int i = 0; i < count; i++)
                array[i] = values[i];
            if (actual != null && actual.Length > 0)
                actual[0] = count;
            return VSConstants.S_OK;
        }

        public int GetCfgs(uint celt, IVsCfg[] configs, uint[] actual, uint[] flags)
        {
            return Fill(ConfigNames.Select(name => (IVsCfg)GetProjectConfiguration(name)).ToList(), celt, configs, actual);
        }

        public int GetCfgNames(uint celt, string[] names, uint[] actual)
        {
            return Fill(ConfigNames, celt, names, actual);
        }

        public int GetPlatformNames(uint celt, string[] names, uint[] actual)
        {
            return Fill(new[] { PlatformName }, celt, names, actual);
        }

        public int GetSupportedPlatformNames(uint celt, string[] names, uint[] actual)
        {
            return GetPlatformNames(celt, names, actual);
        }

        public int GetCfgOfName(string configName, string platformName, out IVsCfg config)
        {
            config = GetProjectConfiguration(configName);
            return VSConstants.S_OK;
        }

        public int OpenProjectCfg(string canonicalName, out IVsProjectCfg config)
        {
            config = GetProjectConfiguration(canonicalName.Split('|')[0]);
            return VSConstants.S_OK;
        }

        /// <summary>Configurations are not added, deleted or renamed from the host.</summary>
        public int GetCfgProviderProperty(int propid, out object value)
        {
            // Every property reads false here, whatever propid asks for; MPF's provider answers
            // true where it supports adding, deleting and renaming configurations.
            value = false;
            return VSConstants.S_OK;
        }

        public int get_UsesIndependentConfigurations(out int uses)
        {
            uses = 1;
            return VSConstants.S_OK;
        }

        public int AdviseCfgProviderEvents(IVsCfgProviderEvents sink, out uint cookie)
        {
            // The sink is dropped: this stub hands out a fresh cookie and never raises an event,
            // whereas MPF's provider keeps its sinks and notifies them when configurations change.
            cookie = _nextCookie++;
            return VSConstants.S_OK;
        }

        public int UnadviseCfgProviderEvents(uint cookie)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Adding, deleting and renaming configurations are not supported in this stub, while MPF's
        /// provider edits the project file's property groups for them.
        /// </summary>
        public int AddCfgsOfCfgName(string configName, string cloneConfigName, int isPrivate) { return VSConstants.E_NOTIMPL; }
        public int DeleteCfgsOfCfgName(string configName) { return VSConstants.E_NOTIMPL; }
        public int RenameCfgsOfCfgName(string oldName, string newName) { return VSConstants.E_NOTIMPL; }
        public int AddCfgsOfPlatformName(string platformName, string clonePlatformName) { return VSConstants.E_NOTIMPL; }
        public int DeleteCfgsOfPlatformName(string platformName) { return VSConstants.E_NOTIMPL; }
    }
}

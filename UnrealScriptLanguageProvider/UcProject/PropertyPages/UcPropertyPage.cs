/*
 * Implements the COM IPropertyPage contract around a Windows Forms panel that is created lazily.
 * Visual Studio calls SetPageSite and SetObjects, Activate to move the panel into its own window,
 * Apply to save, and Deactivate to dispose the panel. Subclasses supply the panel and bind values
 * in both directions. The Get and Set helpers map the panel's strings, bools and ints onto all
 * selected configurations at once. Dirty state is held in one flag, and each change to it is
 * reported to the site.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages
{
    /// <summary>
    /// The COM property page that Visual Studio shows in the project properties. It reads and writes
    /// its values through the configurations it is given (UcProjectConfig), in the project file or
    /// the user file as the storage type says.
    /// </summary>
    [ComVisible(true)]
    internal abstract class UcPropertyPage : IPropertyPage
    {
        /// <summary>
        /// The Win32 show command that hides a window; Show treats every other value as visible.
        /// </summary>
        private const uint SW_HIDE = 0;

        private IPropertyPageSite _site;
        private UcPropertyPagePanel _panel;
        /// <summary>
        /// Starts empty rather than null, so the LINQ helpers and the Length checks work before
        /// SetObjects runs.
        /// </summary>
        private UcProjectConfig[] _configs = new UcProjectConfig[0];
        private bool _dirty;

        public string PageName { get; set; }

        public UcPropertyPagePanel PropertyPagePanel
        {
            // Created on first use, and created again after Deactivate disposes the panel and
            // clears the field.
            get { return _panel ?? (_panel = CreatePropertyPagePanel()); }
        }

        protected abstract UcPropertyPagePanel CreatePropertyPagePanel();

        /// <summary>Fills the panel from the stored values.</summary>
        protected abstract void BindProperties();

        /// <summary>Stores the panel's values; false keeps the page dirty.</summary>
        protected abstract bool ApplyChanges();

        public UcProjectNode ProjectManager
        {
            // The first configuration's project; null while no configuration is selected.
            get { return _configs.Length > 0 ? _configs[0].ProjectManager : null; }
        }

        public bool IsDirty
        {
            get { return _dirty; }
            set
            {
                // Returning early keeps the site from getting a repeated status notice on every
                // keystroke.
                if (_dirty == value)
                    return;

                _dirty = value;
                if (_site != null)
                    _site.OnStatusChange((uint)(value ? PROPPAGESTATUS.PROPPAGESTATUS_DIRTY | PROPPAGESTATUS.PROPPAGESTATUS_VALIDATE : PROPPAGESTATUS.PROPPAGESTATUS_CLEAN));
            }
        }

        /// <summary>The value the configurations share; empty where they differ.</summary>
        public string GetConfigProperty(string propertyName, _PersistStorageType storageType)
        {
            // Distinct merges values that agree. Debug and Release both "true" give one value, but
            // "true" and "false" give two and so an empty string. An empty selection also gives an
            // empty string.
            string[] values = _configs.Select(config => config.GetConfigurationProperty(propertyName, storageType, false)).Distinct().ToArray();
            return values.Length == 1 ? values[0] : String.Empty;
        }

        public bool GetConfigPropertyBoolean(string propertyName, _PersistStorageType storageType)
        {
            bool value;
            // An empty or unparsable value, including the mixed case, reads as false.
            return Boolean.TryParse(GetConfigProperty(propertyName, storageType), out value) && value;
        }

        /// <summary>The number, or UcProjectFileConstants.UnspecifiedValue when none is set.</summary>
        public int GetConfigPropertyInt32(string propertyName, _PersistStorageType storageType)
        {
            int value;
            return Int32.TryParse(GetConfigProperty(propertyName, storageType), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : UcProjectFileConstants.UnspecifiedValue;
        }

        public void SetConfigProperty(string propertyName, _PersistStorageType storageType, string value)
        {
            foreach (UcProjectConfig config in _configs)
                config.SetConfigurationProperty(propertyName, storageType, value);
        }

        public void SetConfigProperty(string propertyName, _PersistStorageType storageType, bool value)
        {
            SetConfigProperty(propertyName, storageType, value ? "true" : "false");
        }

        public void SetConfigProperty(string propertyName, _PersistStorageType storageType, int value)
        {
            // UnspecifiedValue is written as an empty string, so a value read back as unspecified
            // round-trips without storing a number.
            SetConfigProperty(propertyName, storageType, value == UcProjectFileConstants.UnspecifiedValue ? String.Empty : value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Sets a property for every configuration (outside the configuration groups).</summary>
        public void SetProperty(string propertyName, _PersistStorageType storageType, string value)
        {
            // Project-file values go to the project as a whole. Any other storage type goes to the
            // user build project, with null stored as an empty string.
            if (storageType == _PersistStorageType.PST_PROJECT_FILE)
                ProjectManager.SetProjectProperty(propertyName, value);
            else
                ProjectNode.SetPropertyInGroup(ProjectManager.GetOrCreateUserBuildProject(), propertyName, value ?? String.Empty, null);
        }

        #region IPropertyPage
        public void SetPageSite(IPropertyPageSite pageSite)
        {
            _site = pageSite;
        }

        /// <summary>
        /// Takes the project's configurations from the objects Visual Studio selects: configurations, or
        /// the project, which stands for its current configuration.
        /// </summary>
        public void SetObjects(uint count, object[] objects)
        {
            // Take uses count even when the array is longer. ToConfig returns null for unrelated
            // objects, and those nulls are dropped.
            _configs = (objects ?? new object[0]).Take((int)count).Select(ToConfig).Where(config => config != null).ToArray();
            // With no panel yet there is nothing to fill; Activate binds once it creates the
            // panel.
            if (_panel != null && _configs.Length > 0)
            {
                BindProperties();
                // Binding sets control text, which fires OnValueChanged and marks the page dirty,
                // so the flag is cleared after loading.
                IsDirty = false;
            }
        }

        private static UcProjectConfig ToConfig(object value)
        {
            var project = value as UcProjectNode;
            if (project == null)
                return value as UcProjectConfig;

            // A project stands for the configuration named by its global Configuration property.
            return (UcProjectConfig)project.ConfigProvider.GetProjectConfiguration(project.BuildProject.GlobalProperties["Configuration"].Value);
        }

        public void Activate(IntPtr parent, RECT[] rect, int modal)
        {
            // Reading PropertyPagePanel creates the panel and its window handle, and that window
            // is then placed inside the host's window.
            SetParent(PropertyPagePanel.Handle, parent);
            Move(rect);
            if (_configs.Length > 0)
                BindProperties();
            // Cleared even when nothing was bound, since binding's change events set the flag.
            IsDirty = false;
        }

        public void Deactivate()
        {
            if (_panel != null)
                _panel.Dispose();
            _panel = null;
        }

        public void GetPageInfo(PROPPAGEINFO[] pageInfo)
        {
            pageInfo[0].cb = (uint)Marshal.SizeOf(typeof(PROPPAGEINFO));
            pageInfo[0].pszTitle = PageName;
            // Reports the panel's own size as the page size: 560 by 300 once CreateTable has run.
            pageInfo[0].SIZE.cx = PropertyPagePanel.Width;
            pageInfo[0].SIZE.cy = PropertyPagePanel.Height;
        }

        public void Show(uint cmdShow)
        {
            PropertyPagePanel.Visible = cmdShow != SW_HIDE;
        }

        public void Move(RECT[] rect)
        {
            if (rect != null && rect.Length > 0)
                PropertyPagePanel.SetBounds(rect[0].left, rect[0].top, rect[0].right - rect[0].left, rect[0].bottom - rect[0].top);
        }

        public int IsPageDirty()
        {
            // IPropertyPage reports dirty as S_OK and clean as S_FALSE.
            return IsDirty ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        public int Apply()
        {
            // When ApplyChanges returns false the page stays dirty, so a later Apply tries again,
            // yet S_OK is still returned.
            if (IsDirty && ApplyChanges())
                IsDirty = false;
            return VSConstants.S_OK;
        }

        public void Help(string helpDir)
        {
        }

        public int TranslateAccelerator(MSG[] msg)
        {
            // S_FALSE handles no keystroke here and leaves each one to the host.
            return VSConstants.S_FALSE;
        }
        #endregion

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr child, IntPtr newParent);
    }
}

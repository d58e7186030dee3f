/*
 * A COM-visible property page titled "Build Events" that moves three project-file settings between
 * the project configuration and its panel. BindProperties copies the stored values into the panel.
 * ApplyChanges writes the panel's values back under the same keys and reports success.
 * CreatePropertyPagePanel supplies the panel that the typed PropertyPagePanel property casts back
 * from the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages
{
    [Guid("1D8CBC1B-CB5A-49b0-BF9B-7C78DC9D9668")]
    [ComVisible(true)]
    class UcBuildEventsPropertyPage : UcPropertyPage
    {
        public UcBuildEventsPropertyPage()
        {
            this.PageName = "Build Events";
        }

        public UcBuildEventsPropertyPagePanel PropertyPagePanel
        {
            get
            {
                // The cast holds only because CreatePropertyPagePanel below builds a
                // UcBuildEventsPropertyPagePanel; a factory returning another panel type would
                // make this throw InvalidCastException.
                return (UcBuildEventsPropertyPagePanel)base.PropertyPagePanel;
            }
        }

        protected override void BindProperties()
        {
            PropertyPagePanel.PreBuildEvent = GetConfigProperty("PreBuildEvent", _PersistStorageType.PST_PROJECT_FILE);
            PropertyPagePanel.PostBuildEvent = GetConfigProperty("PostBuildEvent", _PersistStorageType.PST_PROJECT_FILE);
            // RunPostBuildEvent is read as a string with GetConfigProperty, not with the boolean
            // getter used elsewhere.
            PropertyPagePanel.RunPostBuildEvent = GetConfigProperty("RunPostBuildEvent", _PersistStorageType.PST_PROJECT_FILE);
        }

        protected override bool ApplyChanges()
        {
            SetConfigProperty("PreBuildEvent", _PersistStorageType.PST_PROJECT_FILE, PropertyPagePanel.PreBuildEvent);
            SetConfigProperty("PostBuildEvent", _PersistStorageType.PST_PROJECT_FILE, PropertyPagePanel.PostBuildEvent);
            SetConfigProperty("RunPostBuildEvent", _PersistStorageType.PST_PROJECT_FILE, PropertyPagePanel.RunPostBuildEvent);

            // Always reports success; no value is checked before it is saved.
            return true;
        }

        protected override UcPropertyPagePanel CreatePropertyPagePanel()
        {
            return new UcBuildEventsPropertyPagePanel(this);
        }
    }
}

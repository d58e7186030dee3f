/*
 * A COM-visible "Build" property page that loads and saves three project-file settings: two
 * booleans read through GetConfigPropertyBoolean and a free-text argument string. While binding,
 * it also publishes its panel as SharedBuildOptions.Build on the project manager, when one is
 * present. ApplyChanges writes the same three keys back and always reports success.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages
{
    [Guid("DC41785B-B770-472b-BB3F-1A0DB62FB39F")]
    [ComVisible(true)]
    class UcBuildPropertyPage : UcPropertyPage
    {
        public UcBuildPropertyPage()
        {
            this.PageName = "Build";
        }

        public UcBuildPropertyPagePanel PropertyPagePanel
        {
            get
            {
                // Valid only because CreatePropertyPagePanel below returns a
                // UcBuildPropertyPagePanel.
                return (UcBuildPropertyPagePanel)base.PropertyPagePanel;
            }
        }

        protected override void BindProperties()
        {
            // When ProjectManager is null the panel is not published, but the three values below
            // are still loaded.
            if (ProjectManager != null) ProjectManager.SharedBuildOptions.Build = this.PropertyPagePanel;

            this.PropertyPagePanel.DebugMode = this.GetConfigPropertyBoolean("DebugSymbols", _PersistStorageType.PST_PROJECT_FILE);
            this.PropertyPagePanel.UseUnpublished = this.GetConfigPropertyBoolean("UccUseUnpublished", _PersistStorageType.PST_PROJECT_FILE);
            this.PropertyPagePanel.ExtraArguments = this.GetConfigProperty("BuildArgs", _PersistStorageType.PST_PROJECT_FILE);
        }

        protected override bool ApplyChanges()
        {
            SetConfigProperty("DebugSymbols", _PersistStorageType.PST_PROJECT_FILE, this.PropertyPagePanel.DebugMode);
            SetConfigProperty("UccUseUnpublished", _PersistStorageType.PST_PROJECT_FILE, this.PropertyPagePanel.UseUnpublished);
            // The keys DebugSymbols, UccUseUnpublished and BuildArgs must stay identical to those
            // read in BindProperties, or saved values would not load back.
            SetConfigProperty("BuildArgs", _PersistStorageType.PST_PROJECT_FILE, this.PropertyPagePanel.ExtraArguments);

            return true;
        }

        protected override UcPropertyPagePanel CreatePropertyPagePanel()
        {
            return new UcBuildPropertyPagePanel(this);
        }
    }
}

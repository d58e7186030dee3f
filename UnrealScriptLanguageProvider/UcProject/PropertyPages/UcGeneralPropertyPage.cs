/*
 * Loads the compiler path, the two content paths and the package extensions from the project file
 * into the page's panel, and writes them back when changes are applied. The base class builds the
 * panel through CreatePropertyPagePanel, and the typed PropertyPagePanel accessor casts it back to
 * the General panel type. Binding also makes the panel itself the General part of the shared build
 * options.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio.Shell.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages {
    [ComVisible(true)]
    [Guid("DE44F72E-5F3E-468e-96BD-17832ADB62C2")]
    class UcGeneralPropertyPage : UcPropertyPage {
        public UcGeneralPropertyPage() {
            PageName = "General";
        }

        /// <summary>
        /// This hides the base property, and the cast holds because CreatePropertyPagePanel returns
        /// this panel type.
        /// </summary>
        public new UcGeneralPropertyPagePanel PropertyPagePanel {
            get {
                return (UcGeneralPropertyPagePanel)base.PropertyPagePanel;
            }
        }

        protected override void BindProperties() {
            if (ProjectManager != null) {
                // The panel object is stored by reference, so later edits in it show through
                // SharedBuildOptions.General.
                ProjectManager.SharedBuildOptions.General = PropertyPagePanel;
            }

            PropertyPagePanel.ProjectFolder = ProjectManager.ProjectFolder;

            // Each key read here matches a key that ApplyChanges writes, in the same project-file
            // storage.
            PropertyPagePanel.UccPath = GetConfigProperty("UccPath", _PersistStorageType.PST_PROJECT_FILE);
            PropertyPagePanel.BaseContentPath = GetConfigProperty("BaseContentPath", _PersistStorageType.PST_PROJECT_FILE);
            PropertyPagePanel.GameContentPath = GetConfigProperty("GameContentPath", _PersistStorageType.PST_PROJECT_FILE);
            PropertyPagePanel.PackageExtensions = GetConfigProperty("PackageExtensions", _PersistStorageType.PST_PROJECT_FILE);
        }

        /// <summary>
        /// All four values are written back to the project file, where the package scanner and the build read
        /// them, and the result is always true.
        /// </summary>
        protected override bool ApplyChanges() {
            SetProperty("UccPath", _PersistStorageType.PST_PROJECT_FILE, PropertyPagePanel.UccPath);
            SetProperty("BaseContentPath", _PersistStorageType.PST_PROJECT_FILE, PropertyPagePanel.BaseContentPath);
            SetProperty("GameContentPath", _PersistStorageType.PST_PROJECT_FILE, PropertyPagePanel.GameContentPath);
            SetProperty("PackageExtensions", _PersistStorageType.PST_PROJECT_FILE, PropertyPagePanel.PackageExtensions);

            return true;
        }

        protected override UcPropertyPagePanel CreatePropertyPagePanel() {
            return new UcGeneralPropertyPagePanel(this);
        }
    }
}

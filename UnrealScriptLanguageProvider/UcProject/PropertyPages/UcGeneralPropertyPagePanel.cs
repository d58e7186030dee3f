/*
 * Lays out a file picker for the compiler, two folder pickers and a text box, and exposes their
 * text as string properties. ProjectFolder hands one root folder to all three pickers. Its getter
 * reads back only the compiler picker's root, which matches the others only while the root is
 * changed through this setter alone.
 */
using System.Windows.Forms;
using VelraVik.UnrealScriptLanguageProvider.UcProject.Controls;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages
{
    /// <summary>
    /// The General page: the script compiler, the content folders the package scanner reads, and the
    /// package extensions. Paths are kept relative to the project folder where possible.
    /// </summary>
    internal class UcGeneralPropertyPagePanel : UcPropertyPagePanel
    {
        private readonly FileBrowserTextBox _uccPath;
        private readonly FolderBrowserTextBox _baseContentPath;
        private readonly FolderBrowserTextBox _gameContentPath;
        private readonly TextBox _packageExtensions;

        public UcGeneralPropertyPagePanel(UcGeneralPropertyPage parentPropertyPage)
            : base(parentPropertyPage)
        {
            TableLayoutPanel table = CreateTable();
            _uccPath = AddRow(table, "Script compiler (UCC):", new FileBrowserTextBox { MakeRelative = true });
            _baseContentPath = AddRow(table, "Base content folder:", new FolderBrowserTextBox { MakeRelative = true });
            _gameContentPath = AddRow(table, "Game content folder:", new FolderBrowserTextBox { MakeRelative = true });
            // Free text: nothing in this panel splits or checks the list of extensions.
            _packageExtensions = AddRow(table, "Package extensions:", new TextBox());
        }

        public string ProjectFolder
        {
            get { return _uccPath.RootFolder; }
            set
            {
                // Each picker has MakeRelative turned on, so every picker gets the same root here.
                _uccPath.RootFolder = value;
                _baseContentPath.RootFolder = value;
                _gameContentPath.RootFolder = value;
            }
        }

        public string UccPath
        {
            get { return _uccPath.Text; }
            set { _uccPath.Text = value; }
        }

        public string BaseContentPath
        {
            get { return _baseContentPath.Text; }
            set { _baseContentPath.Text = value; }
        }

        public string GameContentPath
        {
            get { return _gameContentPath.Text; }
            set { _gameContentPath.Text = value; }
        }

        public string PackageExtensions
        {
            get { return _packageExtensions.Text; }
            set { _packageExtensions.Text = value; }
        }
    }
}

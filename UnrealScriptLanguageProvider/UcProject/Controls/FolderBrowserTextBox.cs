/*
 * Windows Forms control that pairs a text box with a browse button for entering a folder path,
 * optionally relative to RootFolder. The typed text is resolved against RootFolder into FullPath,
 * which sets both the text box colour (a warning colour when the folder does not exist) and the
 * browse dialog's starting folder. A folder chosen in the dialog is written back into the text
 * box, made relative to RootFolder when MakeRelative is set. Changes in the inner text box are
 * re-raised as this control's TextChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.Controls
{
    internal partial class FolderBrowserTextBox : UserControl
    {
        /// <summary>
        /// Stored value of RootFolder; it may be null, empty, relative or rooted.
        /// </summary>
        private string _rootFolder;

        /// <summary>
        /// The inner controls start with this control's enabled state, and OnEnabledChanged keeps
        /// them in step afterward.
        /// </summary>
        public FolderBrowserTextBox()
        {
            InitializeComponent();
            this.folderTextBox.Enabled = this.Enabled;
            this.browseButton.Enabled = this.Enabled;
        }

        /// <summary>
        /// Re-declared only to attach designer attributes to the inherited event; handlers go
        /// straight to the base event, which OnFolderTextBoxTextChanged raises.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public event EventHandler TextChanged
        {
            add { base.TextChanged += value; }
            remove { base.TextChanged -= value; }
        }

        [Bindable(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string RootFolder
        {
            // Every normal path returns the stored value, rooted or not; only an ArgumentException
            // from Path.IsPathRooted, which .NET Framework raises for invalid path characters,
            // returns an empty string instead.
            get
            {
                try
                {
                    if (!String.IsNullOrEmpty(_rootFolder))
                    {
                        if (Path.IsPathRooted(_rootFolder))
                        {
                            return _rootFolder;
                        }
                    }
                }
                catch (ArgumentException)
                {
                    return String.Empty;
                }

                return _rootFolder;
            }
            set
            {
                _rootFolder = value;
            }
        }

        [Bindable(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        [Description("When this property is 'true', the folder path will be made relative to RootFolder, when possible.")]
        public bool MakeRelative { get; set; }

        [Bindable(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            // The text lives in the inner text box, so setting it fires that box's TextChanged,
            // which is forwarded as this control's event.
            get
            {
                return this.folderTextBox.Text;
            }
            set
            {
                this.folderTextBox.Text = value;
            }
        }

        /// <summary>
        /// The text is combined with RootFolder and normalized, and an absolute text replaces the
        /// root in Path.Combine. With RootFolder C:\Game and text ..\Src, the result is C:\Src.
        /// Invalid, unsupported or overlong paths give an empty string, which Directory.Exists
        /// reports as missing.
        /// </summary>
        private string FullPath
        {
            get
            {
                try
                {
                    String fullPath = Text ?? String.Empty;
                    if (!String.IsNullOrEmpty(RootFolder))
                    {
                        fullPath = Path.Combine(RootFolder, fullPath);
                    }

                    return Path.GetFullPath(fullPath);
                }
                catch (ArgumentException)
                {
                    return String.Empty;
                }
                catch (NotSupportedException)
                {
                    return String.Empty;
                }
                catch (PathTooLongException)
                {
                    return String.Empty;
                }
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The height is pinned to the inner text box plus one pixel, whatever height the
            // caller asks for.
            if ((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
            {
                height = folderTextBox.Height + 1;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "The 'UIShell' service is a VSService which is covered by a LinkDemand")]
        private void OnBrowseButtonClick(object sender, EventArgs e)
        {
            string initialDirectory = null;
            bool useInitialDirectory = false;
            // The dialog opens at the current folder only when that folder exists; otherwise no
            // start folder is passed.
            if (Directory.Exists(FullPath))
            {
                initialDirectory = FullPath;
                useInitialDirectory = true;
            }

            string directory = ((IVsUIShell2)VSServices.UIShell).GetDirectoryViaBrowseDialog(Handle, typeof(FileBrowserTextBox).GUID, "Select folder", initialDirectory, useInitialDirectory);

            // GetDirectoryViaBrowseDialog may return null if the user clicked 'Cancel'
            if (directory != null)
            {
                // If relative paths are desired, make the selected path relative to the project folder
                if (MakeRelative && !String.IsNullOrEmpty(RootFolder))
                {
                    // The path is made relative only when the root resolves to an existing folder;
                    // otherwise the chosen absolute path is kept.
                    string projectFolder = Path.GetFullPath(RootFolder);
                    if (Directory.Exists(projectFolder))
                    {
                        // A trailing separator marks the root as a folder, so the relative path is
                        // computed from inside it.
                        if (!projectFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) &&
                            !projectFolder.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                        {
                            projectFolder = projectFolder + Path.DirectorySeparatorChar;
                        }

                        directory = new Url(projectFolder).MakeRelative(new Url(directory));
                    }
                }

                this.folderTextBox.Text = directory;
            }
        }

        /// <summary>
        /// Recolours the box for the new path and re-raises the change on this control, because
        /// Text forwards to the inner box and the base event would not otherwise fire.
        /// </summary>
        private void OnFolderTextBoxTextChanged(object sender, EventArgs e)
        {
            UpdateColor();
            OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Copies the new enabled state to both inner controls before recolouring, then lets the
        /// base class raise EnabledChanged.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            folderTextBox.Enabled = this.Enabled;
            browseButton.Enabled = this.Enabled;
            UpdateColor();
            this.browseButton.Invalidate();    // Make the browse button become obviously darker when not enabled

            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// When disabled, the box shows grey text on the control colour. When enabled, it shows
        /// normal text on a light background if FullPath names an existing folder, and light salmon
        /// otherwise, including when FullPath is empty.
        /// </summary>
        private void UpdateColor()
        {
            if (!Enabled)
            {
                folderTextBox.BackColor = SystemColors.Control;
                folderTextBox.ForeColor = SystemColors.GrayText;
            }
            else
            {
                folderTextBox.ForeColor = SystemColors.ControlText;
                folderTextBox.BackColor = Directory.Exists(FullPath) ? SystemColors.ControlLightLight : Color.LightSalmon;
            }
        }
    }
}

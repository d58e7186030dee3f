/*
 * Shows a file path in a text box beside a "..." button that opens a file dialog, and colors the
 * box by whether the file exists. A relative path is resolved against RootFolder through FullPath,
 * which both the coloring and the dialog use. Each edit in the inner box recolors it and raises
 * the control's own TextChanged, so handlers on the control also see text set by the browse
 * button. With MakeRelative set and an existing RootFolder, a chosen file is written back relative
 * to that folder. Enabling or disabling the control passes the state to both children and
 * recolors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.Controls
{
    /// <summary>
    /// A text box for a file path with a browse button, the file counterpart of FolderBrowserTextBox:
    /// a relative path is taken from RootFolder, and a missing file shows in salmon.
    /// </summary>
    [Guid("6D1C8F42-3B57-4A0E-9C1D-7E2F5A8B4C63")]
    internal class FileBrowserTextBox : UserControl
    {
        private readonly TextBox _fileTextBox = new TextBox { Dock = DockStyle.Fill };
        private readonly Button _browseButton = new Button { Text = "...", Dock = DockStyle.Right, Width = 29 };

        public FileBrowserTextBox()
        {
            Controls.Add(_fileTextBox);
            Controls.Add(_browseButton);
            Height = _fileTextBox.Height + 1;
            // OnTextChanged raises base.TextChanged, the event that the TextChanged declaration
            // below adds handlers to, so outside subscribers hear inner edits.
            _fileTextBox.TextChanged += (sender, e) => { UpdateColor(); OnTextChanged(EventArgs.Empty); };
            _browseButton.Click += OnBrowseButtonClick;
        }

        /// <summary>
        /// The event is declared again only so the designer lists it; add and remove go straight to
        /// the base event that the constructor's forwarding raises.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event EventHandler TextChanged
        {
            add { base.TextChanged += value; }
            remove { base.TextChanged -= value; }
        }

        public string RootFolder { get; set; }

        /// <summary>When true, a chosen file is stored relative to RootFolder where possible.</summary>
        [DefaultValue(false)]
        public bool MakeRelative { get; set; }

        /// <summary>
        /// Reads and writes go to the inner box, so setting Text in code also recolors and raises
        /// TextChanged.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return _fileTextBox.Text; }
            set { _fileTextBox.Text = value; }
        }

        /// <summary>The absolute path of the entered file; empty when it is no valid path.</summary>
        private string FullPath
        {
            get
            {
                try
                {
                    // Path.Combine returns Text unchanged when it is rooted, so absolute paths
                    // ignore RootFolder. Example: RootFolder C:\Proj and Text ..\bin\a.exe give
                    // C:\bin\a.exe. Empty Text with a RootFolder yields the folder itself, which
                    // File.Exists reports as missing.
                    return Path.GetFullPath(String.IsNullOrEmpty(RootFolder) ? Text ?? String.Empty : Path.Combine(RootFolder, Text ?? String.Empty));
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

        private void OnBrowseButtonClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                // File.Exists is false for the empty result of an invalid path, so such text
                // leaves the dialog at its defaults.
                if (File.Exists(FullPath))
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(FullPath);
                    dialog.FileName = Path.GetFileName(FullPath);
                }
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                string file = dialog.FileName;
                if (MakeRelative && !String.IsNullOrEmpty(RootFolder) && Directory.Exists(RootFolder))
                    file = new Url(Path.GetFullPath(RootFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar).MakeRelative(new Url(file));
                Text = file;
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            _fileTextBox.Enabled = Enabled;
            _browseButton.Enabled = Enabled;
            // Recoloring is needed here because the colors depend on Enabled as well as on the
            // path.
            UpdateColor();
            base.OnEnabledChanged(e);
        }

        private void UpdateColor()
        {
            _fileTextBox.ForeColor = Enabled ? SystemColors.ControlText : SystemColors.GrayText;
            // A disabled box is gray whatever its path; an enabled one shows salmon for any
            // missing file, including empty text.
            _fileTextBox.BackColor = !Enabled ? SystemColors.Control : File.Exists(FullPath) ? SystemColors.ControlLightLight : Color.LightSalmon;
        }
    }
}

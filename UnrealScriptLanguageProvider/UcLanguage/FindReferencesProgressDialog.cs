using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    /// <summary>
    /// Modal progress window of Find All References. It is shown on its own thread while the
    /// search runs on another, so Progress may be set from any thread. Closing it before the
    /// search has completed, or pressing Cancel, raises Canceled.
    /// </summary>
    public class FindReferencesProgressDialog : Form
    {
        private readonly ProgressBar _progressBar;
        private readonly Label _statusLabel;
        private readonly Button _cancelButton;
        private readonly int _fileCount;
        private bool _canceled;

        public FindReferencesProgressDialog(int fileCount)
        {
            _fileCount = fileCount;

            Text = "Find All References";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 96);

            _statusLabel = new Label
            {
                Location = new Point(12, 9),
                Size = new Size(336, 18),
            };
            _progressBar = new ProgressBar
            {
                Location = new Point(12, 30),
                Size = new Size(336, 20),
                Minimum = 0,
                Maximum = Math.Max(fileCount, 1),
            };
            _cancelButton = new Button
            {
                Text = "Cancel",
                Location = new Point(273, 61),
                Size = new Size(75, 23),
                DialogResult = DialogResult.Cancel,
            };
            _cancelButton.Click += (sender, e) => Cancel();

            Controls.Add(_statusLabel);
            Controls.Add(_progressBar);
            Controls.Add(_cancelButton);
            CancelButton = _cancelButton;

            UpdateStatus(0);
        }

        /// <summary>
        /// Raised once, when the user cancels the search.
        /// </summary>
        public event EventHandler Canceled;

        /// <summary>
        /// The number of files searched so far.
        /// </summary>
        public int Progress
        {
            get
            {
                return _progressBar.Value;
            }

            set
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => Progress = value));
                    return;
                }

                UpdateStatus(value);
            }
        }

        /// <summary>
        /// Set by the search when it ends; closing the window afterwards is no cancel.
        /// </summary>
        public bool Completed
        {
            get;
            set;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!Completed)
                Cancel();

            base.OnFormClosing(e);
        }

        private void Cancel()
        {
            if (_canceled)
                return;

            _canceled = true;
            var handler = Canceled;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void UpdateStatus(int progress)
        {
            progress = Math.Max(0, Math.Min(progress, _progressBar.Maximum));
            _progressBar.Value = progress;
            _statusLabel.Text = string.Format("Searching file {0} of {1}...", Math.Min(progress + 1, _fileCount), _fileCount);
        }
    }
}

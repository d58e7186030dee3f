/*
 * A dialog that builds a LicenseInfo, either from a typed studio name and key or by requesting one
 * from the licence service. The two radio buttons choose which group of fields is enabled, and the
 * OK handler reads only that group. The dialog closes with OK only after LicenseInfo is set. The
 * listed input and licence errors show a message box and keep it open.
 */
namespace Pimp.Licensing.UI {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using VelraVik.UnrealScriptLanguageProvider.Licensing;

    /// <summary>
    /// Asks for one licence: a studio name and product key the user already has, or a request for a
    /// new trial or non-commercial licence from the licence service. LicenseInfo holds the result
    /// once the dialog closes with OK; whether it is valid and activated is the licence's own
    /// affair.
    /// </summary>
    internal class AddLicenseForm : Form {
        private System.Windows.Forms.RadioButton radKey;
        private System.Windows.Forms.Label lblStudio;
        private System.Windows.Forms.TextBox txtStudio;
        private System.Windows.Forms.Label lblKey;
        private System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.RadioButton radRequest;
        private System.Windows.Forms.ComboBox cboKind;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.TextBox txtProject;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// UpdateStates runs after InitializeComponent so the request fields start disabled,
        /// matching radKey's initial checked state.
        /// </summary>
        public AddLicenseForm() {
            this.InitializeComponent();
            this.UpdateStates();
        }

        internal LicenseInfo LicenseInfo {
            get;
            private set;
        }

        private void btnOK_Click(object sender, EventArgs e) {
            try {
                if (this.radKey.Checked) {
                    this.LicenseInfo = new LicenseInfo(this.txtStudio.Text, this.txtKey.Text);
                } else {
                    // Index 0 is the "Evaluation" item, which maps to Trial. Any other selection
                    // means NonCommercial.
                    LicenseKind kind = this.cboKind.SelectedIndex == 0 ? LicenseKind.Trial : LicenseKind.NonCommercial;
                    // The wait cursor covers the request, which is given a 30-second timeout. The
                    // finally block resets it on every path.
                    this.UseWaitCursor = true;
                    this.LicenseInfo = LicenseInfo.RequestLicense(kind, this.txtName.Text, this.txtEmail.Text, this.txtProject.Text, TimeSpan.FromSeconds(30));
                }

                // This is reached only when no exception was thrown. A failed attempt leaves
                // DialogResult unset and the modal dialog open.
                this.DialogResult = DialogResult.OK;
            } catch (Exception ex) {
                // A malformed key, an empty studio name or a failed request leaves the dialog open.
                if (!(ex is ArgumentException || ex is FormatException || ex is LicenseException)) {
                    throw;
                }

                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            } finally {
                this.UseWaitCursor = false;
            }
        }

        private void radKey_CheckedChanged(object sender, EventArgs e) {
            this.UpdateStates();
        }

        private void UpdateStates() {
            bool key = this.radKey.Checked;
            this.txtStudio.Enabled = this.txtKey.Enabled = key;
            this.cboKind.Enabled = this.txtName.Enabled = this.txtEmail.Enabled = this.txtProject.Enabled = !key;
        }

        private static void Place(Control control, int x, int y, int width, int tabIndex) {
            control.Location = new System.Drawing.Point(x, y);
            control.Width = width;
            control.TabIndex = tabIndex;
        }

        /// <summary>
        /// Only radKey has a CheckedChanged handler. It fires both when radKey is checked and when
        /// it is cleared, so selecting radRequest also refreshes the states. btnOK has no
        /// DialogResult of its own, so only btnOK_Click closes the dialog with OK.
        /// </summary>
        private void InitializeComponent() {
            this.radKey = new System.Windows.Forms.RadioButton();
            this.lblStudio = new System.Windows.Forms.Label();
            this.txtStudio = new System.Windows.Forms.TextBox();
            this.lblKey = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.radRequest = new System.Windows.Forms.RadioButton();
            this.cboKind = new System.Windows.Forms.ComboBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblProject = new System.Windows.Forms.Label();
            this.txtProject = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radKey
            // 
            Place(this.radKey, 12, 12, 300, 0);
            this.radKey.Checked = true;
            this.radKey.Name = "radKey";
            this.radKey.Text = "I have a product key";
            this.radKey.CheckedChanged += new System.EventHandler(this.radKey_CheckedChanged);
            // 
            // lblStudio, txtStudio, lblKey, txtKey
            // 
            Place(this.lblStudio, 30, 42, 80, 1);
            this.lblStudio.Text = "Studio:";
            Place(this.txtStudio, 116, 39, 232, 2);
            this.txtStudio.Name = "txtStudio";
            Place(this.lblKey, 30, 68, 80, 3);
            this.lblKey.Text = "Product key:";
            Place(this.txtKey, 116, 65, 232, 4);
            this.txtKey.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 8.25F);
            this.txtKey.Name = "txtKey";
            // 
            // radRequest
            // 
            Place(this.radRequest, 12, 98, 300, 5);
            this.radRequest.Name = "radRequest";
            this.radRequest.Text = "Request a free licence";
            // 
            // cboKind, lblName, txtName, lblEmail, txtEmail, lblProject, txtProject
            // 
            Place(this.cboKind, 116, 125, 232, 6);
            this.cboKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboKind.Items.AddRange(new object[] { "Evaluation", "Non-commercial" });
            this.cboKind.Name = "cboKind";
            this.cboKind.SelectedIndex = 0;
            Place(this.lblName, 30, 154, 80, 7);
            this.lblName.Text = "Name:";
            Place(this.txtName, 116, 151, 232, 8);
            this.txtName.Name = "txtName";
            Place(this.lblEmail, 30, 180, 80, 9);
            this.lblEmail.Text = "E-mail:";
            Place(this.txtEmail, 116, 177, 232, 10);
            this.txtEmail.Name = "txtEmail";
            Place(this.lblProject, 30, 206, 80, 11);
            this.lblProject.Text = "Project:";
            Place(this.txtProject, 116, 203, 232, 12);
            this.txtProject.Name = "txtProject";
            // 
            // btnOK
            // 
            Place(this.btnOK, 192, 240, 75, 13);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            Place(this.btnCancel, 273, 240, 75, 14);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // AddLicenseForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 275);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.radKey, this.lblStudio, this.txtStudio, this.lblKey, this.txtKey, this.radRequest, this.cboKind,
            this.lblName, this.txtName, this.lblEmail, this.txtEmail, this.lblProject, this.txtProject, this.btnOK, this.btnCancel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLicenseForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add License";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

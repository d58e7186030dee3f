/*
 * Lists the licenses held by a LicenseManager in a four-column list and lets the user add or
 * remove them, or request an extension by mail. Each row keeps its LicenseInfo in the Tag, so
 * removal passes the same object back to the manager. RefreshLicenses rebuilds the list after each
 * add or remove, and whenever the manager raises IsActivatedChanged. That handler is attached in
 * the constructor and detached in OnClosed. UpdateStates sets the button states from the current
 * selection after each rebuild or selection change.
 */
namespace VelraVik.UnrealScriptLanguageProvider.Licensing {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Pimp.Licensing;
    using Pimp.Licensing.UI;

    internal class LicensingForm2 : Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lstLicenses;
        private System.Windows.Forms.ColumnHeader clmStudio;
        private System.Windows.Forms.ColumnHeader clmKey;
        private System.Windows.Forms.ColumnHeader clmType;
        private System.Windows.Forms.ColumnHeader clmStatus;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnExtend;

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public LicensingForm2(LicenseManager licenseManager) {
            if (licenseManager == null) {
                throw new ArgumentNullException("licenseManager");
            }

            this.LicenseManager = licenseManager;
            // The event keeps a reference to this form, so OnClosed must detach the handler.
            licenseManager.IsActivatedChanged += this.HandleLicenseManagerIsActivatedChanged;

            // RefreshLicenses must run after InitializeComponent; it clears the designer's sample
            // row and fills in the real licenses.
            this.InitializeComponent();
            this.RefreshLicenses();
        }

        internal LicenseManager LicenseManager {
            get;
            private set;
        }

        /// <summary>
        /// Builds one row per license, in the column order Studio, Key, Type, Status; the key is
        /// always shown masked, in a monospace font.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Generics are to be used.")]
        private static ListViewItem[] CreateLicenseItems(IEnumerable<LicenseInfo> licenses) {
            Contract.Requires(licenses != null);
            Contract.Ensures(Contract.Result<ListViewItem[]>() != null);

            return licenses.Select(license => new ListViewItem(
                new[] {
                    new ListViewItem.ListViewSubItem(null, license.StudioName),
                    new ListViewItem.ListViewSubItem(null, FormatShortKey(license.ShortKey, true), Color.Empty, Color.Empty, new Font(FontFamily.GenericMonospace, 8.25f)),
                    new ListViewItem.ListViewSubItem(null, GetLicenseKindDisplay(license)),
                    new ListViewItem.ListViewSubItem(null, GetStatusDisplay(license))
                }, -1) 
            { 
                // btnRemove_Click casts this Tag back to LicenseInfo, so it must stay the license
                // object.
                Tag = license 
            }).ToArray();
        }

        /// <summary>
        /// Null and any key not exactly 20 characters long come back unchanged; fixed-seat and
        /// non-commercial keys show "n/a". When masked, only the first four characters stay
        /// visible: "abcdefghijklmnopqrst" becomes "ABCD-****-****-****-****".
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "OK")]
        private static string FormatShortKey(string shortKey, bool mask) {
            if (shortKey == null || shortKey.Length != 20) {
                return shortKey;
            }

            var kind = LicenseInfo.ExtractLicenseKind(shortKey);
            if (kind == LicenseKind.FixedSeat || kind == LicenseKind.NonCommercial) {
                return "n/a";
            }

            if (mask) {
                return shortKey.Substring(0, 4).ToUpperInvariant() + "-" + "****" + "-" + "****" + "-" + "****" + "-" + "****";
            } else {
                // The dashes are inserted from the right (at 16, 12, 8, then 4), so each insert
                // leaves the earlier positions in place: "abcdefghijklmnopqrst" becomes
                // "ABCD-EFGH-IJKL-MNOP-QRST".
                for (var i = 16; i >= 3; i -= 4) {
                    shortKey = shortKey.Insert(i, "-");
                }
                return shortKey.ToUpperInvariant();
            }
        }

        private static string GetLicenseKindDisplay(LicenseInfo license) {
            Contract.Requires(license != null);

            if (!license.IsValid) {
                return "Invalid";
            }

            switch (license.Kind) {
                case LicenseKind.FixedSeat:
                case LicenseKind.RollingSeat:
                    return "Single User";
                // Shows "Project" alone, or "Project (name)" when a project name is set.
                case LicenseKind.LimitedStudio:
                    return string.IsNullOrEmpty(license.ProjectName) ? "Project" : string.Format("Project ({0})", license.ProjectName);
                case LicenseKind.UnlimitedStudio:
                    return "Site License";
                case LicenseKind.Trial:
                    return "Trial";
                case LicenseKind.NonCommercial:
                    return "Non-Commercial";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Returns -1 when there is no expiration or it has passed. Otherwise it returns the whole
        /// days left, rounded to the nearest day: 3 days 14 hours gives 4, and 3 days 11 hours
        /// gives 3. An expiration at exactly the current moment gives 0.
        /// </summary>
        [ContractVerification(false)]
        internal static int GetDaysRemaining(DateTimeOffset? expiration) {
            Contract.Ensures(Contract.Result<int>() == -1 || Contract.Result<int>() >= 0);

            var now = DateTimeOffset.Now;
            if (!expiration.HasValue || expiration.Value < now) {
                return -1;
            }

            var remaining = expiration.Value - now;
            var result = remaining.Days;
            if (remaining.Hours >= 12) {
                result++;
            }

            return result;
        }

        private static string GetStatusDisplay(LicenseInfo license) {
            Contract.Requires(license != null);

            // Seat and studio kinds report whether they are activated; trial and non-commercial
            // kinds report time left through GetDaysRemaining.
            switch (license.Kind) {
                    case LicenseKind.FixedSeat:
                    case LicenseKind.RollingSeat:
                    case LicenseKind.LimitedStudio:
                    case LicenseKind.UnlimitedStudio:
                        return license.IsActivated ? "Activated" : "Not activated";
                    case LicenseKind.Trial: {
                            var daysRemaining = GetDaysRemaining(license.Expiration);
                            if (daysRemaining < 0) {
                                return "Expired";
                            }

                            return string.Format("{0} days remaining", daysRemaining);
                        }
                    case LicenseKind.NonCommercial: {
                            var daysRemaining = GetDaysRemaining(license.Expiration);
                            // More than 30 days left reads "Active", 0 to 30 days asks for email
                            // validation, and -1 reads as expired.
                            var valid = daysRemaining > 30;

                            if (daysRemaining < 0) {
                                return "Expired (needs email validation)";
                            }

                            if (!valid) {
                                return "Needs email validation";
                            }
                            else {
                                return "Active";
                            }

                        }
                    default:
                        return "Unknown";
                }
        }

        protected override void OnClosed(EventArgs e) {
            this.LicenseManager.IsActivatedChanged -= this.HandleLicenseManagerIsActivatedChanged;
            base.OnClosed(e);
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);

            // When no license is listed, the add dialog opens as soon as the form appears.
            if (this.lstLicenses.Items.Count == 0) {
                this.ShowAddLicenseForm();
            }
        }

        private void HandleLicenseManagerIsActivatedChanged(object sender, EventArgs e) {
            this.RefreshLicenses();
        }

        private void ShowAddLicenseForm() {
            var form = new AddLicenseForm();
            // Only an OK result adds the license; cancelling changes nothing.
            if (form.ShowDialog(this) == DialogResult.OK) {
                this.LicenseManager.AddLicense(form.LicenseInfo);
                this.RefreshLicenses();
            }
        }

        private void btnAdd_Click(object sender, EventArgs e) {
            this.ShowAddLicenseForm();
        }

        private void btnRemove_Click(object sender, EventArgs e) {
            if (lstLicenses.SelectedItems.Count == 0) {
                return;
            }

            string message = "Are you sure you want to permanently remove the selected license(s)? This action cannot be undone.";
            string caption = "Confirm License Removal";

            // Only Yes removes anything; the default button is the second one, so Enter does not
            // remove.
            if (MessageBox.Show(message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                // The tags are copied into an array first, so the set of licenses to remove is
                // fixed before the manager changes.
                foreach (var item in lstLicenses.SelectedItems.Cast<ListViewItem>().Select(i => (LicenseInfo)i.Tag).ToArray()) {
                    LicenseManager.RemoveLicense(item);
                }
                this.RefreshLicenses();
            }

            this.UpdateStates();
        }

        /// <summary>
        /// Builds a mailto URI from a fixed recipient and subject with an empty body, and passes it
        /// to Process.Start, which opens the default mail handler.
        /// </summary>
        private void btnExtend_Click(object sender, EventArgs e) {
            String recipient = "bizdev@northwind.example";
            String subject = "nFringe Trial Extension Request";
            String body = "";
            System.Diagnostics.Process.Start(String.Format("mailto:{0}?subject={1}&body={2}", recipient, subject, body));
        }

        private void lstLicenses_SelectedIndexChanged(object sender, EventArgs e) {
            this.UpdateStates();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void RefreshLicenses() {
            // Off the list's thread, the call is queued on the UI thread with BeginInvoke, and
            // this call returns without waiting.
            if (this.lstLicenses.InvokeRequired) {
                MethodInvoker method = new MethodInvoker(this.RefreshLicenses);
                this.lstLicenses.BeginInvoke(method);
                return;
            }

            // The selection is restored by index, for indices still in range only, so it follows
            // row position and not the license. For example, if index 0 is removed, the row that
            // moves up into index 0 becomes selected.
            var selected = this.lstLicenses.SelectedIndices.Cast<int>().ToArray();

            this.lstLicenses.Items.Clear();
            this.lstLicenses.Items.AddRange(CreateLicenseItems(this.LicenseManager.Licenses));

            foreach (var i in selected.Where(i => i < this.lstLicenses.Items.Count)) {
                this.lstLicenses.SelectedIndices.Add(i);
            }

            this.UpdateStates();
        }

        private void UpdateStates() {
            // Uses the blocking Invoke, so the caller waits until the buttons are updated.
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(this.UpdateStates));
                return;
            }

            this.btnRemove.Enabled = this.lstLicenses.SelectedIndices.Count > 0;

            var canExtend = false;
            // Extend is enabled only when exactly one row is selected and its Type column reads
            // "Trial", the text GetLicenseKindDisplay gives valid trials; renaming that text
            // disables the button.
            if (lstLicenses.SelectedItems.Count == 1) {
                var selectedItem = lstLicenses.SelectedItems[0];
                if (selectedItem.SubItems.Count > 2) {
                    canExtend = string.Equals(selectedItem.SubItems[2].Text, "Trial");
                }
            }
            btnExtend.Enabled = canExtend;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list starts with one sample row, which the constructor replaces. Close returns OK
        /// and is also the CancelButton, so Escape closes the form.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
            new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "Company"),
            new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "AAAA-AAAA-AAAA-AAAA-AAAA", System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)))),
            new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "Project: Game Name"),
            new System.Windows.Forms.ListViewItem.ListViewSubItem(null, "200 days remaining")}, -1);
            this.label1 = new System.Windows.Forms.Label();
            this.lstLicenses = new System.Windows.Forms.ListView();
            this.clmStudio = new System.Windows.Forms.ColumnHeader();
            this.clmKey = new System.Windows.Forms.ColumnHeader();
            this.clmType = new System.Windows.Forms.ColumnHeader();
            this.clmStatus = new System.Windows.Forms.ColumnHeader();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnExtend = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Licenses:";
            // 
            // lstLicenses
            // 
            this.lstLicenses.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lstLicenses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmStudio,
            this.clmKey,
            this.clmType,
            this.clmStatus});
            this.lstLicenses.FullRowSelect = true;
            this.lstLicenses.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lstLicenses.Location = new System.Drawing.Point(12, 25);
            this.lstLicenses.Name = "lstLicenses";
            this.lstLicenses.Size = new System.Drawing.Size(496, 96);
            this.lstLicenses.TabIndex = 2;
            this.lstLicenses.UseCompatibleStateImageBehavior = false;
            this.lstLicenses.View = System.Windows.Forms.View.Details;
            this.lstLicenses.SelectedIndexChanged += new System.EventHandler(this.lstLicenses_SelectedIndexChanged);
            // 
            // clmStudio
            // 
            this.clmStudio.Text = "Studio";
            this.clmStudio.Width = 70;
            // 
            // clmKey
            // 
            this.clmKey.Text = "Key";
            this.clmKey.Width = 174;
            // 
            // clmType
            // 
            this.clmType.Text = "Type";
            this.clmType.Width = 120;
            // 
            // clmStatus
            // 
            this.clmStatus.Text = "Status";
            this.clmStatus.Width = 111;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(15, 127);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Add...";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Location = new System.Drawing.Point(96, 127);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(433, 127);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnExtend
            // 
            this.btnExtend.Location = new System.Drawing.Point(177, 127);
            this.btnExtend.Name = "btnExtend";
            this.btnExtend.Size = new System.Drawing.Size(116, 23);
            this.btnExtend.TabIndex = 7;
            this.btnExtend.Text = "Request Extension";
            this.btnExtend.UseVisualStyleBackColor = true;
            this.btnExtend.Click += new System.EventHandler(this.btnExtend_Click);
            // 
            // LicensingForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(520, 162);
            this.Controls.Add(this.btnExtend);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lstLicenses);
            this.Controls.Add(this.label1);
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "LicensingForm2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Northwind nFringe Licensing";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

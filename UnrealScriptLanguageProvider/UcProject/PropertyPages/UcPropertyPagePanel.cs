using System;
using System.Windows.Forms;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages
{
    /// <summary>
    /// The Windows Forms contents of a property page; every edit marks its page dirty.
    /// </summary>
    internal class UcPropertyPagePanel : UserControl
    {
        public UcPropertyPagePanel(UcPropertyPage parentPropertyPage)
        {
            ParentPropertyPage = parentPropertyPage;
        }

        public UcPropertyPage ParentPropertyPage { get; private set; }

        /// <summary>
        /// Adds a labelled row to <paramref name="table"/> and follows the control's edits.
        /// </summary>
        protected T AddRow<T>(TableLayoutPanel table, string label, T control) where T : Control
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount);
            control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            table.Controls.Add(control, 1, table.RowCount++);
            control.TextChanged += OnValueChanged;
            var checkBox = control as CheckBox;
            if (checkBox != null)
                checkBox.CheckedChanged += OnValueChanged;
            return control;
        }

        /// <summary>A two-column table that fills the panel.</summary>
        protected TableLayoutPanel CreateTable()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Controls.Add(table);
            Size = new System.Drawing.Size(560, 300);
            return table;
        }

        /// <summary>Marks the page dirty; a panel without a page ignores edits.</summary>
        protected void OnValueChanged(object sender, EventArgs e)
        {
            if (ParentPropertyPage != null)
                ParentPropertyPage.IsDirty = true;
        }
    }
}

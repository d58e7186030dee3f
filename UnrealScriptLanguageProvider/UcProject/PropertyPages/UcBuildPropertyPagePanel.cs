/*
 * Builds a two-column table of two check boxes and a text box, and passes their state through as
 * properties for the owning page to load and store. AddRow also hooks CheckedChanged on check
 * boxes, so ticking either one marks the page dirty just as typing does.
 */
using System.Windows.Forms;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages
{
    /// <summary>
    /// The Build page: debug information, unpublished packages, and extra compiler arguments.
    /// </summary>
    internal class UcBuildPropertyPagePanel : UcPropertyPagePanel
    {
        private readonly CheckBox _debugMode;
        private readonly CheckBox _useUnpublished;
        private readonly TextBox _extraArguments;

        public UcBuildPropertyPagePanel(UcBuildPropertyPage parentPropertyPage)
            : base(parentPropertyPage)
        {
            TableLayoutPanel table = CreateTable();
            _debugMode = AddRow(table, "Debug information:", new CheckBox { Text = "Compile with debug information (-debug)" });
            _useUnpublished = AddRow(table, "Packages:", new CheckBox { Text = "Use unpublished packages (-useunpublished)" });
            _extraArguments = AddRow(table, "Additional arguments:", new TextBox());
        }

        public bool DebugMode
        {
            // A plain Checked bool has no mixed state, so when it is filled from
            // GetConfigPropertyBoolean, configurations that differ show as unchecked.
            get { return _debugMode.Checked; }
            set { _debugMode.Checked = value; }
        }

        public bool UseUnpublished
        {
            get { return _useUnpublished.Checked; }
            set { _useUnpublished.Checked = value; }
        }

        public string ExtraArguments
        {
            get { return _extraArguments.Text; }
            set { _extraArguments.Text = value; }
        }
    }
}

/*
 * Lays out three labelled rows for the build-event settings and exposes each control's text as a
 * string property for the owning page to read and write. Every row goes through AddRow, so any
 * edit marks the parent page dirty, and so does text set through these properties.
 */
using System.Windows.Forms;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages
{
    /// <summary>
    /// The Build Events page: the commands run before and after the compiler, and when the latter runs.
    /// </summary>
    internal class UcBuildEventsPropertyPagePanel : UcPropertyPagePanel
    {
        private readonly TextBox _preBuildEvent;
        private readonly TextBox _postBuildEvent;
        private readonly ComboBox _runPostBuildEvent;

        public UcBuildEventsPropertyPagePanel(UcBuildEventsPropertyPage parentPropertyPage)
            : base(parentPropertyPage)
        {
            TableLayoutPanel table = CreateTable();
            // A multi-line box 80 pixels high with a vertical scroll bar, so that a command line
            // of several lines fits.
            _preBuildEvent = AddRow(table, "Pre-build event command line:", new TextBox { Multiline = true, Height = 80, ScrollBars = ScrollBars.Vertical });
            _postBuildEvent = AddRow(table, "Post-build event command line:", new TextBox { Multiline = true, Height = 80, ScrollBars = ScrollBars.Vertical });
            _runPostBuildEvent = AddRow(table, "Run the post-build event:", new ComboBox());
            // The three entries are only choices: the combo box keeps its default editable style,
            // so RunPostBuildEvent can read or set text outside this list.
            _runPostBuildEvent.Items.AddRange(new object[] { "Always", "OnBuildSuccess", "OnOutputUpdated" });
        }

        public string PreBuildEvent
        {
            get { return _preBuildEvent.Text; }
            set { _preBuildEvent.Text = value; }
        }

        public string PostBuildEvent
        {
            get { return _postBuildEvent.Text; }
            set { _postBuildEvent.Text = value; }
        }

        public string RunPostBuildEvent
        {
            get { return _runPostBuildEvent.Text; }
            set { _runPostBuildEvent.Text = value; }
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages
{
    /// <summary>
    /// The control shown by the Keywords options page. The keyword sets are not edited here: they
    /// come from the built-in list and from the solution's Core\ScriptModifiers.xml, which this
    /// control names.
    /// </summary>
    public class KeywordOptionsControl : UserControl
    {
        private readonly Label _descriptionLabel;

        public KeywordOptionsControl(OptionsPageKeywords page)
        {
            Page = page;

            _descriptionLabel = new Label
            {
                Dock = DockStyle.Fill,
                Text = "UnrealScript keywords and modifiers come from the built-in list. To add keywords for a " +
                       "solution, put a ScriptModifiers.xml with the same layout (<Keywords><Category Name=\"...\">" +
                       "<Keyword>...</Keyword></Category></Keywords>) in the solution's Core folder; it is read " +
                       "again whenever a solution or project opens.",
            };

            Controls.Add(_descriptionLabel);
            Size = new Size(400, 200);
        }

        public OptionsPageKeywords Page
        {
            get;
            private set;
        }
    }
}

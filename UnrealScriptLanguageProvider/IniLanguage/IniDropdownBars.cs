/*
 * Supplies the tooltip text for the two navigation dropdowns of ini files; the dropdown contents
 * come from the ANTLR base class.
 */
namespace VelraVik.UnrealScriptLanguageProvider.IniLanguage {
    using Antlr.VisualStudio.Package;

    using Microsoft.VisualStudio.Package;

    /// <summary>
    /// A class to handle the type/member dropdown bars.
    /// </summary>
    internal class IniDropdownBars : AntlrTypeAndMemberDropdownBars {
        internal IniDropdownBars(LanguageService languageService)
            : base(languageService) {
        }

        /// <summary>
        /// Combo 0 gets the sections tip and combo 1 the items tip; any other index gets an empty
        /// string, and S_OK is returned in every case.
        /// </summary>
        public override int GetComboTipText(int combo, out string text) {
            if (combo == 0) {
                text = "Configuration Sections";
            }
            else if (combo == 1) {
                text = "Configuration Items";
            }
            else {
                text = "";
            }

            return Microsoft.VisualStudio.VSConstants.S_OK;
        }
    }
}

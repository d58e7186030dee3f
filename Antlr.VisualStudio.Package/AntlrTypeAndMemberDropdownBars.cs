/*
 * Bridges the editor's untyped ArrayList dropdown contents to the source's typed
 * GetTypesAndMembers. The current entries are copied into lists, and the source updates them along
 * with the selected indexes. The ArrayLists are refilled only when the source reports success.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Fills the navigation bar from the types and members the last parse put into the source, and
    /// selects the ones at the caret.
    /// </summary>
    public class AntlrTypeAndMemberDropdownBars : TypeAndMemberDropdownBars
    {
        public AntlrTypeAndMemberDropdownBars(LanguageService languageService)
            : base(languageService)
        {
        }

        public override bool OnSynchronizeDropdowns(LanguageService languageService, IVsTextView textView, int line, int col, ArrayList dropDownTypes, ArrayList dropDownMembers, ref int selectedType, ref int selectedMember)
        {
            AntlrSource source = languageService.GetSource(textView) as AntlrSource;
            // A view not backed by an AntlrSource returns false and keeps its dropdowns as they
            // are.
            if (source == null)
                return false;

            // Cast throws if an entry is not a DropDownMember.
            List<DropDownMember> types = dropDownTypes.Cast<DropDownMember>().ToList();
            List<DropDownMember> members = dropDownMembers.Cast<DropDownMember>().ToList();
            if (!source.GetTypesAndMembers(line, col, types, members, ref selectedType, ref selectedMember))
                return false;

            // The lists are replaced only after success, so a false result leaves the old entries
            // in place.
            dropDownTypes.Clear();
            dropDownTypes.AddRange(types);
            dropDownMembers.Clear();
            dropDownMembers.AddRange(members);
            return true;
        }
    }
}

/*
 * Holds the display data for one NavigateTo search result: its name, extra information,
 * description items and icon, all fixed at construction. When the result is chosen, NavigateTo
 * opens the file named by the stored code span in the code view and selects that span.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Language.NavigateTo.Interfaces;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.QuickSearch
{
    public sealed class UcNavigateToItemDisplay : INavigateToItemDisplay
    {
        private readonly string _name;
        private readonly string _additionalInformation;
        private readonly ReadOnlyCollection<DescriptionItem> _description;
        /// <summary>
        /// Supplies both the file that NavigateTo opens and, through Seek, the span it scrolls to
        /// and selects.
        /// </summary>
        private readonly CodeSpan _position;
        private readonly Icon _icon;

        public UcNavigateToItemDisplay(string name, string additionalInformation,
            ReadOnlyCollection<DescriptionItem> description, CodeSpan position, Icon icon)
        {
            _name = name;
            _additionalInformation = additionalInformation;
            _description = description;
            _position = position;
            _icon = icon;
        }

        public string AdditionalInformation
        {
            get { return _additionalInformation; }
        }

        public string Description
        {
            // Always null; the description reaches the caller only through DescriptionItems.
            get { return null; }
        }

        public ReadOnlyCollection<DescriptionItem> DescriptionItems
        {
            get { return _description; }
        }

        public Icon Glyph
        {
            get { return _icon; }
        }

        public string Name
        {
            get { return _name; }
        }

        public void NavigateTo()
        {
            IVsUIHierarchy uiHierarchy;
            uint itemID;
            IVsWindowFrame windowFrame;
            IVsTextView textView;

            // Opens the file in the code logical view, using a service provider built from the
            // shell's OLE service provider.
            VsShellUtilities.OpenDocument(new ServiceProvider(VSServices.OleServiceProvider),
                _position.FileName, VSConstants.LOGVIEWID.Code_guid,
                out uiHierarchy, out itemID, out windowFrame, out textView);

            // When no text view comes back, the document is only opened and nothing is selected.
            if (textView != null)
            {
                TextSpan textSpan = _position.Seek;

                // Scrolls the span into view before selecting it; ThrowOnFailure turns a failing
                // HRESULT from either call into an exception.
                ErrorHandler.ThrowOnFailure(textView.EnsureSpanVisible(textSpan));
                ErrorHandler.ThrowOnFailure(textView.SetSelection(textSpan.iStartLine, textSpan.iStartIndex,
                    textSpan.iEndLine, textSpan.iEndIndex));
            }
        }
    }
}

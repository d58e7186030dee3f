using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Language.CallHierarchy;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CallHierarchy
{
	/// <summary>
	/// One place in a source file that a call-hierarchy item stands for (a definition or a call
	/// site); lines and columns are zero-based.
	/// </summary>
	internal class ItemDetails : ICallHierarchyItemDetails
	{
		public ItemDetails(string file, int line, int column)
		{
			File = file;
			StartLine = line;
			StartColumn = column;
		}

		public string File { get; private set; }

		public int StartLine { get; private set; }

		public int StartColumn { get; private set; }

		public void NavigateTo()
		{
			IVsUIHierarchy uiHierarchy;
			uint itemID;
			IVsWindowFrame windowFrame;
			IVsTextView textView;

			VsShellUtilities.OpenDocument(new ServiceProvider(VSServices.OleServiceProvider), File,
				VSConstants.LOGVIEWID.Code_guid, out uiHierarchy, out itemID, out windowFrame, out textView);
			if (textView != null)
			{
				ErrorHandler.ThrowOnFailure(textView.SetCaretPos(StartLine, StartColumn));
				ErrorHandler.ThrowOnFailure(textView.CenterLines(StartLine, 1));
			}
		}
	}
}

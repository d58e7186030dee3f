using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Language.CallHierarchy;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CallHierarchy
{
	/// <summary>
	/// Call-hierarchy entry for one cached method: its callers (with their call sites), callees and
	/// overrides come from the cache and the library's call scanning. Searches run to the end in
	/// StartSearch, so there is nothing left to cancel, suspend or resume.
	/// </summary>
	internal class MemberItem : ICallHierarchyMemberItem
	{
		// Fields
		private readonly UcLanguageService _languageService;
		private readonly Cache.UcCachedMethod _method;
		private readonly ImageSource _glyph;

		// Constructors
		public MemberItem(UcLanguageService languageService, Cache.UcCachedMethod method, ImageSource glyph)
		{
			// All three arguments are required, so the properties below can read the fields
			// without null checks.
			if (languageService == null)
				throw new ArgumentNullException("languageService");
			if (method == null)
				throw new ArgumentNullException("method");
			if (glyph == null)
				throw new ArgumentNullException("glyph");
			_languageService = languageService;
			_method = method;
			_glyph = glyph;
		}

		// Properties
		public string MemberName
		{
			get
			{
				return _method.Name;
			}
		}
		public string ContainingNamespaceName
		{
			get
			{
				// Script types have no namespace, so the view gets an empty string rather than
				// null.
				return string.Empty;
			}
		}
		public string ContainingTypeName
		{
			get
			{
				// Assumes the cached method always has a parent type; a null Parent would throw
				// here.
				return _method.Parent.Name;
			}
		}

		public IEnumerable<Microsoft.VisualStudio.Language.CallHierarchy.ICallHierarchyItemDetails> Details
		{
			get { yield return Definition(_method); }
		}

		public ImageSource DisplayGlyph
		{
			get
			{
				return _glyph;
			}
		}

		public string NameSeparator
		{
			get
			{
				return ".";
			}
		}
		public string SortText
		{
			get
			{
				// Lower-cased so sorting ignores case, matching the case-insensitive name lookups
				// in the cache.
				return _method.UniqueName.ToLowerInvariant();
			}
		}

		public IEnumerable<CallHierarchySearchCategory> SupportedSearchCategories
		{
			get
			{
				// Each category is a (name, display name) pair; StartSearch receives the first
				// value as categoryName.
				yield return new CallHierarchySearchCategory("Callees", "Callees");
				yield return new CallHierarchySearchCategory("Callers", "Callers");
				yield return new CallHierarchySearchCategory("InterfaceImplementations", "Interface implementations");
				yield return new CallHierarchySearchCategory("Overrides", "Overrides");
			}
		}

		public bool SupportsFindReferences
		{
			get
			{
				return true;
			}
		}
		public bool SupportsNavigateTo
		{
			get
			{
				return true;
			}
		}

		public bool Valid
		{
			get
			{
				// The item stays valid while its class is cached and still has the method.
				UcCachedType type = UcCache.ResolveType(_method.Parent.Name);
				return type != null && type.FindMember(_method.Name, StringComparison.OrdinalIgnoreCase) != null;
			}
		}

		private UcLibrary Library
		{
			get { return _languageService.LibraryManager == null ? null : _languageService.LibraryManager.Library as UcLibrary; }
		}

		// Methods
		public void FindReferences()
		{
			// Shown as the view filter shows them: the results go to the library, and the
			// find-symbol window reads them back from it.
			UcLibrary library = Library;
			if (library == null)
				return;
			library.SetFindReferencesResults(library.FindAllReferences(_method)
				.Select(a => (AntlrLibraryNode)new LibraryReferenceNode(_languageService, null, a.FileName, a.Line) { ValidReference = true })
				.ToList());
			IVsFindSymbol findSymbol = _languageService.GetService(typeof(SVsObjectSearch)) as IVsFindSymbol;
			if (findSymbol != null)
			{
				findSymbol.DoSearch(new Guid(SymbolScopeGuids80.All), new[]
				{
					new VSOBSEARCHCRITERIA2
					{
						dwCustom = AntlrLibrary.FindReferencesResults,
						eSrchType = VSOBSEARCHTYPE.SO_ENTIREWORD,
						grfOptions = (uint)_VSOBSEARCHOPTIONS2.VSOBSO_LISTREFERENCES,
						szName = _method.Name
					}
				});
			}
		}

		public void ItemSelected()
		{
			IVsCodeDefView codeDefView = VSServices.CodeDefView;
			// IsVisible returns 0 (S_OK) when the window is shown, so the branch runs only for a
			// visible code definition window.
			if (codeDefView != null && codeDefView.IsVisible() == VSConstants.S_OK)
			{
				ItemDetails definition = Definition(_method);
				codeDefView.SetContext(new CodeDefViewContext(_method.Name, definition.File, definition.StartLine, definition.StartColumn));
			}
		}
		public void NavigateTo()
		{
			Definition(_method).NavigateTo();
		}

		public void CancelSearch(string categoryName)
		{
		}

		public void ResumeSearch(string categoryName)
		{
		}

		/// <summary>
		/// Callers are the methods holding a reference to this one, each with its call sites;
		/// callees and overrides are those the library's member node finds, each with its
		/// definition. The cache keeps no implemented interfaces, so that search ends with none. A
		/// failing search is reported to the callback.
		/// </summary>
		public void StartSearch(string categoryName, CallHierarchySearchScope searchScope, ICallHierarchySearchCallback callback)
		{
			try
			{
				UcLibrary library = Library;
				if (library != null)
				{
					var node = new UcLibraryMemberNode(_languageService, _method);
					switch (categoryName)
					{
					case "Callers":
						foreach (var caller in library.FindCallers(_method))
							callback.AddResult(NewNameItem(caller.Key, caller.Select(a => new ItemDetails(a.FileName, a.Line, a.Column)).ToList()));
						break;
					case "Callees":
						AddMethods(callback, node.CallsFrom);
						break;
					case "Overrides":
						AddMethods(callback, node.Overrides);
						break;
					}
				}
				callback.SearchSucceeded();
			}
			catch (Exception ex)
			{
				callback.SearchFailed(ex.Message);
			}
		}

		public void SuspendSearch(string categoryName)
		{
		}

		private void AddMethods(ICallHierarchySearchCallback callback, IEnumerable<AntlrLibraryNode> nodes)
		{
			foreach (UcLibraryMemberNode node in nodes.OfType<CallBrowserNode>().Select(n => n.Node).OfType<UcLibraryMemberNode>())
			{
				var method = node.CachedElement as Cache.UcCachedMethod;
				if (method != null)
					callback.AddResult(NewNameItem(method, new[] { Definition(method) }));
			}
		}

		private NameItem NewNameItem(Cache.UcCachedMethod method, IEnumerable<ItemDetails> details)
		{
			return new NameItem(method.Parent.Name + NameSeparator + method.Name, method.UniqueName.ToLowerInvariant(), _glyph, details);
		}

		private static ItemDetails Definition(Cache.UcCachedMethod method)
		{
			CodeSpan location = method.Location;
			return new ItemDetails(location.FileName, location.Seek.iStartLine, location.Seek.iStartIndex);
		}

		/// <summary>The place the code definition window shows for a selected item.</summary>
		private sealed class CodeDefViewContext : IVsCodeDefViewContext
		{
			private readonly string _symbol;
			private readonly string _file;
			private readonly uint _line;
			private readonly uint _column;

			public CodeDefViewContext(string symbol, string file, int line, int column)
			{
				_symbol = symbol;
				_file = file;
				_line = (uint)line;
				_column = (uint)column;
			}

			public int GetCount(out uint pcItems)
			{
				pcItems = 1;
				return VSConstants.S_OK;
			}

			public int GetSymbolName(uint iItem, out string pbstrSymbolName)
			{
				pbstrSymbolName = _symbol;
				return VSConstants.S_OK;
			}

			public int GetFileName(uint iItem, out string pbstrFilename)
			{
				pbstrFilename = _file;
				return VSConstants.S_OK;
			}

			public int GetLine(uint iItem, out uint piLine)
			{
				piLine = _line;
				return VSConstants.S_OK;
			}

			public int GetCol(uint iItem, out uint piCol)
			{
				piCol = _column;
				return VSConstants.S_OK;
			}
		}
	}
}

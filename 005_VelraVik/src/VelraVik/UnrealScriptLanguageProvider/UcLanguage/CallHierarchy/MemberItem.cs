using System;
using System.Collections.Generic;
using System.Windows.Media;
using Microsoft.VisualStudio.Language.CallHierarchy;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CallHierarchy
{
	/// <summary>
	/// Call-hierarchy entry for one cached method; only the name, glyph, sort and category members
	/// return values, the others throw NotImplementedException.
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
			get { throw new NotImplementedException(); }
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
			get { throw new NotImplementedException(); }
		}

		// Methods
		public void FindReferences()
		{
			throw new NotImplementedException();
		}

		public void ItemSelected()
		{
			IVsCodeDefView codeDefView = VSServices.CodeDefView;
			// IsVisible returns 0 (S_OK) when the window is shown, so the branch runs only for a
			// visible code definition window.
			if (codeDefView != null && codeDefView.IsVisible() == 0)
			{
				throw new NotImplementedException("TODO: Update the code definition window.");
			}
		}
		public void NavigateTo()
		{
			throw new NotImplementedException();
		}

		public void CancelSearch(string categoryName)
		{
			throw new NotImplementedException();
		}

		public void ResumeSearch(string categoryName)
		{
			throw new NotImplementedException();
		}

		public void StartSearch(string categoryName, CallHierarchySearchScope searchScope, ICallHierarchySearchCallback callback)
		{
			throw new NotImplementedException();
		}

		public void SuspendSearch(string categoryName)
		{
			throw new NotImplementedException();
		}
	}
}

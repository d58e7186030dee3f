/*
 * Holds one call-hierarchy result: a display name, a sort key, a glyph and the detail locations
 * shown beneath it. All four are required and stored as given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Microsoft.VisualStudio.Language.CallHierarchy;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CallHierarchy
{
	internal class NameItem : ICallHierarchyNameItem
	{
		// Fields
		private readonly IEnumerable<ItemDetails> _details;
		private readonly ImageSource _glyph;
		private readonly string _name;
		private readonly string _sortText;

		// Constructors
		public NameItem(string name, string sortText, ImageSource glyph, IEnumerable<ItemDetails> details)
		{
			// Null arguments throw here, so none of the read-only properties can return null.
			if (name == null)
				throw new ArgumentNullException("name");
			if (sortText == null)
				throw new ArgumentNullException("sortText");
			if (glyph == null)
				throw new ArgumentNullException("glyph");
			if (details == null)
				throw new ArgumentNullException("details");
			_name = name;
			_sortText = sortText;
			_glyph = glyph;
			// The details sequence is stored without copying, so a lazy sequence is enumerated
			// again each time Details is read.
			_details = details;
		}

		// Properties
		public IEnumerable<Microsoft.VisualStudio.Language.CallHierarchy.ICallHierarchyItemDetails> Details
		{
			get
			{
				return _details;
			}
		}

		public ImageSource DisplayGlyph
		{
			get
			{
				return _glyph;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}
		public string SortText
		{
			get
			{
				return _sortText;
			}
		}
	}
}

/*
 * Base for cached symbols: each element's id is the hash of its lower-cased unique name, and its
 * file id the hash of its lower-cased file path, matching the keys UcCache uses. A static table
 * maps each id back to the first spelling seen, so UniqueName returns that spelling even when
 * later elements used different case. Filename goes through UcCache.GetFileName, so it stays null
 * until the file is published. By default FindMember finds nothing, ContainsLocation tests
 * Location inclusively, and GetLocation gives the definition position when a location is set.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Package;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
	public abstract class UcCachedElementBase : ICachedElement
	{
		public abstract string Name { get; }

		private int _uniqueid;
		private int _fileid;
		private CodeSpan _location;
		private string _description;

		public abstract override string ToString();

		/// <summary>
		/// Shared across all elements; the first spelling added for an id wins.
		/// </summary>
		private static Dictionary<int, string> _names = new Dictionary<int, string>();

		public UcCachedElementBase(string uniqueName, string filename)
		{
			// A null filename is hashed as the empty string, so all such elements share one file
			// id.
			if (filename == null)
				filename = string.Empty;
			_fileid = filename.ToLowerInvariant().GetHashCode();
			_uniqueid = uniqueName.ToLowerInvariant().GetHashCode();
			lock (_names)
				if (!_names.ContainsKey(_uniqueid))
					_names.Add(_uniqueid, uniqueName);
		}
		public UcCachedElementBase(string uniquename, int fileid)
		{
			_fileid = fileid;
			_uniqueid = uniquename.ToLowerInvariant().GetHashCode();
			lock (_names)
				if (!_names.ContainsKey(_uniqueid))
					_names.Add(_uniqueid, uniquename);
		}

		public int UniqueId
		{
			get { return _uniqueid; }
		}
		public string UniqueName
		{
			get { lock (_names) { return _names[_uniqueid]; } }
		}
        public int FileId 
		{
			get { return _fileid; }
		}
        public string Filename 
		{
			get { return UcCache.GetFileName(_fileid); }
		}
		public CodeSpan Location
		{
			get { return _location; }
			set { _location = value; }
		}
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

        public ICachedElement FindMember(string memberName, StringComparison comparisonType)
        {
        	return FindMember(memberName, comparisonType, false);
        }
		public virtual ICachedElement FindMember(string memberName, StringComparison comparisonType, bool includeInherited)
		{
			return null;
		}

		public virtual bool ContainsLocation(int line, int col)
		{
			return TextSpanHelper.ContainsInclusive(Location.Span, line, col);
		}

		public virtual TextSpan GetLocation(VSConstants.VSStd97CmdID cmd)
		{
			switch (cmd)
			{
				case VSConstants.VSStd97CmdID.GotoDefn:
					if (!Location.IsEmpty)
						return Location.Seek;
					break;
			}
			// An empty span means no location for this command.
			return new TextSpan();
		}

	}
}

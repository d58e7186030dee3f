/*
 * Common base of cached elements. It turns the lowercased unique name and file path into integer
 * ids by hashing, and these ids are the keys UcCache uses. A static table maps each id back to a
 * readable name. The class also carries location and description, and it supplies defaults for
 * member lookup, position tests and Go To Definition.
 */
using System.Collections.Generic;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    public abstract class UcCachedElementBase : ICachedElement
    {
        private int _uniqueid;
        private int _fileid;
        private CodeSpan _location;
        private string _description;
        /// <summary>
        /// Shared by every element, and the first spelling registered for an id wins. UniqueName
        /// therefore returns that casing even for a later element whose name differs only in case.
        /// </summary>
        private static Dictionary<int, string> _names = new Dictionary<int, string>();

        /// <summary>
        /// A null filename is treated as an empty string before hashing.
        /// </summary>
        public UcCachedElementBase(string uniqueName, string filename)
        {
            if (filename == null)
            {
                filename = string.Empty;
            }

            _fileid = filename.ToLowerInvariant().GetHashCode();
            _uniqueid = uniqueName.ToLowerInvariant().GetHashCode();
            lock (_names)
            {
                if (!_names.ContainsKey(_uniqueid))
                {
                    _names.Add(_uniqueid, uniqueName);
                }
            }
        }

        /// <summary>
        /// Used by members that take the file id straight from their container, so no path is
        /// needed.
        /// </summary>
        public UcCachedElementBase(string uniquename, int fileid)
        {
            _fileid = fileid;
            _uniqueid = uniquename.ToLowerInvariant().GetHashCode();
            lock (_names)
            {
                if (!_names.ContainsKey(_uniqueid))
                {
                    _names.Add(_uniqueid, uniquename);
                }
            }
        }

        public int UniqueId
        {
            get { return _uniqueid; }
        }

        public string UniqueName
        {
            get
            {
                lock (_names)
                {
                    return _names[_uniqueid];
                }
            }
        }

        public int FileId
        {
            get { return _fileid; }
        }

        #region ICachedElement Members

        public abstract string Name { get; }

        /// <summary>
        /// Resolved through UcCache, so this is null until a file with this id has been published
        /// by ApplyUpdate.
        /// </summary>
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

        public abstract override string ToString();

        #endregion

        public ICachedElement FindMember(string memberName, System.StringComparison comparisonType)
        {
            return FindMember(memberName, comparisonType, false);
        }

        /// <summary>
        /// By default there are no members; UcCachedMethod overrides this.
        /// </summary>
        public virtual ICachedElement FindMember(string memberName, System.StringComparison comparisonType, bool includeInherited)
        {
            return null;
        }

        /// <summary>
        /// The test includes both ends of the span; GetElementScope uses it to choose a scope.
        /// </summary>
        public virtual bool ContainsLocation(int line, int col)
        {
            return Microsoft.VisualStudio.Package.TextSpanHelper.ContainsInclusive(Location.Span, line, col);
        }

        /// <summary>
        /// Go To Definition returns Seek only when a location is set; every other case gets an
        /// empty TextSpan.
        /// </summary>
        public virtual Microsoft.VisualStudio.TextManager.Interop.TextSpan GetLocation(Microsoft.VisualStudio.VSConstants.VSStd97CmdID cmd)
        {
            if (cmd == Microsoft.VisualStudio.VSConstants.VSStd97CmdID.GotoDefn && !Location.IsEmpty)
            {
                return Location.Seek;
            }

            return new Microsoft.VisualStudio.TextManager.Interop.TextSpan();
        }
    }
}

/*
 * Base for cached UnrealScript types. It holds the type's name, the package derived from its
 * source file path, its own members and named objects, and a reference to its base type. The base
 * type is looked up through UcCache at construction, with an unresolved placeholder when lookup
 * fails, and it is resolved again on every BaseType read. Inherited members, member lookup and the
 * derivation checks all walk that base chain from the direct base outward.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    abstract class UcCachedType : UcCachedElementBase
    {
        private Name _name;
        private Name _package;
        private List<UcCachedElementBase> _members = new List<UcCachedElementBase>();
        private List<NamedObject> _namedObjects = new List<NamedObject>();
        private CachedTypeReference _basetype;

        public UcCachedType(string name, string filename)
            : this(name, null, filename)
        {
        }

        public UcCachedType(string name, string basetype, string filename)
            : base(name, filename)
        {
            this._name = new Name(name);
            this._package = GetPackageFromFilename(filename);
            // If UcCache cannot resolve the base name, an unresolved placeholder takes its place,
            // so BaseType still returns a type. With no base name, the default reference is kept.
            if (!string.IsNullOrEmpty(basetype))
            {
                UcCachedType baseType = UcCache.ResolveType(basetype);
                if (baseType == null)
                    baseType = UcCache.GetUnresolvedType(basetype);

                this._basetype = new CachedTypeReference(baseType);
            }
            else
            {
                this._basetype = default(CachedTypeReference);
            }
        }

        public override string Name
        {
            get
            {
                return this._name.ToString();
            }
        }

        public string Package
        {
            get
            {
                return this._package.ToString();
            }
        }

        public bool SupportsVars { get; set; }

        public bool SupportsEnumMembers { get; set; }

        public UcCachedType BaseType
        {
            get
            {
                return this._basetype.Resolve();
            }
        }

        public virtual bool IsResolved
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The subobjects that the type's default properties declare.
        /// </summary>
        public IList<NamedObject> NamedObjects
        {
            get
            {
                return this._namedObjects;
            }
        }

        public IList<UcCachedElementBase> Members
        {
            get
            {
                return this._members;
            }
        }

        /// <summary>
        /// Walks the whole base chain: the direct base's members first, then its bases' members,
        /// nearest first. A type whose base chain leads back to itself inherits nothing, so the
        /// walk ends.
        /// </summary>
        public virtual IEnumerable<UcCachedElementBase> InheritedMembers
        {
            get
            {
                UcCachedType baseType = this.BaseType;
                if (baseType == null || this.IsDerivedFrom(this))
                    return Enumerable.Empty<UcCachedElementBase>();

                return baseType.Members.Concat(baseType.InheritedMembers);
            }
        }

        public override ICachedElement FindMember(string memberName, StringComparison comparisonType, bool includeInherited)
        {
            // Own members come before inherited ones, and nearer bases before farther ones.
            // FirstOrDefault therefore returns the nearest match, so a member hides same-named
            // members of its bases.
            IEnumerable<UcCachedElementBase> collection = (!includeInherited) ? this.Members : this.Members.Concat(this.InheritedMembers);
            return collection.Where(p => p.Name.Equals(memberName, comparisonType)).FirstOrDefault();
        }

        public virtual bool IsDerivedFrom(string type)
        {
            // Starts at the direct base, so a type is not derived from itself unless its chain
            // loops back. It checks at most 20 levels and returns false beyond that. Names are
            // compared with ==, which is case-sensitive.
            UcCachedType t = this.BaseType;
            if (t == null)
                return false;

            for (int i = 0; i < 20; i++)
            {
                if (t.Name == type)
                    return true;

                t = t.BaseType;
                if (t == null)
                    return false;
            }

            return false;
        }

        public virtual bool IsDerivedFrom(UcCachedType type)
        {
            // Same walk as the name overload, but compared by reference. InheritedMembers calls it
            // with this type to detect a chain that loops back within 20 levels.
            UcCachedType t = this.BaseType;
            if (t == null)
                return false;

            for (int i = 0; i < 20; i++)
            {
                if (t == type)
                    return true;

                t = t.BaseType;
                if (t == null)
                    return false;
            }

            return false;
        }

        private static Name GetPackageFromFilename(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                return Cache.Name.Empty;

            // The package is the name of the folder that holds a "Classes" folder, which is
            // matched ignoring case. For example, "C:\Src\Engine\Classes\Actor.uc" gives Engine,
            // and any file not directly inside a Classes folder gives Name.Empty.
            filename = System.IO.Path.GetFullPath(filename);
            string dirname = System.IO.Path.GetDirectoryName(filename);
            if (!System.IO.Path.GetFileName(dirname).Equals("classes", StringComparison.OrdinalIgnoreCase))
                return Cache.Name.Empty;

            string packageDir = System.IO.Path.GetDirectoryName(dirname);
            string packageName = System.IO.Path.GetFileName(packageDir);
            if (!IsValidPackage(packageName))
                return Cache.Name.Empty;

            return new Name(packageName);
        }

        private static bool IsValidPackage(string package)
        {
            if (string.IsNullOrEmpty(package))
                return false;

            // A package name must be an identifier: a letter or underscore, then letters, digits
            // or underscores.
            return Regex.IsMatch(package, "^[a-zA-Z_][a-zA-Z0-9_]*$");
        }
    }
}

/*
 * Cached entry for a class or interface declaration. It extends the type entry with an interface
 * flag, a config name and an optional within class. The within class is stored only as an id and
 * fetched from UcCache on every access, so it follows whatever element is later published under
 * that id, and its members are added to the inherited members.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal class UcCachedClass : UcCachedType
    {
        private readonly int _withintypeid;
        private readonly bool _isInterface;
        private readonly Name _configName;

        /// <summary>
        /// When withinClass does not resolve, an UnresolvedType is registered under that name, so
        /// the id is never 0 and later points at whatever element is stored under the same id.
        /// </summary>
        public UcCachedClass(string name, string baseClass, string withinClass, bool isInterface, string filename, string configName)
            : base(name, baseClass, filename)
        {
            if (!String.IsNullOrEmpty(withinClass))
            {
                UcCachedType type = UcCache.ResolveType(withinClass);
                if (type == null) { type = UcCache.GetUnresolvedType(withinClass); }
                _withintypeid = type.UniqueId;
            }
            else
            {
                // 0 means there is no within class, and WithinType then returns null.
                _withintypeid = 0;
            }
            _isInterface = isInterface;
            if (configName != null)
            {
                _configName = new Name(configName);
            }
        }

        public bool IsInterface
        {
            get { return _isInterface; }
        }

        /// <summary>
        /// Order: the members inherited through the base type, then the within class's own members,
        /// then its inherited ones.
        /// </summary>
        public override IEnumerable<UcCachedElementBase> InheritedMembers
        {
            get
            {
                IEnumerable<UcCachedElementBase> members = base.InheritedMembers;
                if (WithinType != null)
                {
                    members = members.Concat(WithinType.Members).Concat(WithinType.InheritedMembers);
                }

                return members;
            }
        }

        public UcCachedType WithinType
        {
            get
            {
                if (_withintypeid != 0)
                {
                    return UcCache.GetType(_withintypeid);
                }
                return null;
            }
        }

        public string ConfigName
        {
            get { return _configName.ToString(); }
        }

        public override string ToString()
        {
            return string.Format("Cached {0}: {1}", IsInterface ? "interface" : "class", UniqueName);
        }
    }
}

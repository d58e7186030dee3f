/*
 * Caches a class or interface together with an optional "within" class and a config name. The
 * within class is held by unique id and looked up in the cache whenever it is read. Its members
 * and inherited members are added after the base inherited members, so member listings for this
 * class also include the within class's members.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal class UcCachedClass : UcCachedType
    {
        private readonly int _withintypeid;
        private readonly bool _isInterface;
        private readonly Name _configName;

        public UcCachedClass(string name, string baseClass, string withinClass, bool isInterface, string filename, string configName)
            : base(name, baseClass, filename)
        {
            // A named within class is resolved now, with the cache's unresolved type as the
            // fallback. A null or empty name leaves the id at zero, which WithinType reads as
            // none.
            if (!string.IsNullOrEmpty(withinClass))
            {
                UcCachedType type = UcCache.ResolveType(withinClass);
                if (type == null)
                {
                    type = UcCache.GetUnresolvedType(withinClass);
                }
                _withintypeid = type.UniqueId;
            }
            else
            {
                _withintypeid = 0;
            }
            _isInterface = isInterface;
            // With no config name, the field keeps its default Name, and ConfigName returns the
            // text looked up for id zero.
            if (configName != null)
            {
                _configName = new Name(configName);
            }
        }

        public bool IsInterface
        {
            get { return _isInterface; }
        }

        public override IEnumerable<UcCachedElementBase> InheritedMembers
        {
            get
            {
                IEnumerable<UcCachedElementBase> members = base.InheritedMembers;
                var withinType = WithinType;
                if (withinType != null)
                    members = members.Concat(withinType.Members).Concat(withinType.InheritedMembers);
                return members;
            }
        }

        public UcCachedType WithinType
        {
            get {
                if (_withintypeid != 0)
                    return UcCache.GetType(_withintypeid);
                return null;
            }
        }

        public string ConfigName
        {
            get { return _configName.ToString(); }
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Cached {0}: {1}", IsInterface ? "interface" : "class", UniqueName);
        }
    }
}

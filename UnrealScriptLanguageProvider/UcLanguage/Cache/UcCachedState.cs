/*
 * Represents a state declared inside a class in the type cache, keyed as declaringType.name, with
 * its base-state name qualified the same way. Members visible inside the state come from the
 * same-named state inherited by the declaring class, the state it extends, and the declaring class
 * itself, each with its own inherited members. The declaring class is looked up through UcCache on
 * every access.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    class UcCachedState : UcCachedType
    {
        private readonly string _declaringType;
        private readonly string _name;

        public UcCachedState(string name, string basetype, string declaringType, string filename)
            : base(declaringType + '.' + name, GetBaseStateName(declaringType, basetype), filename)
        {
            this._declaringType = declaringType;
            this._name = name;
        }

        public override string Name
        {
            get { return _name; }
        }

        public UcCachedClass Global
        {
            get { return UcCache.ResolveType(_declaringType) as UcCachedClass; }
        }

        public UcCachedState ExtendsState
        {
            get { return this.BaseType as UcCachedState; }
        }

        public UcCachedState OverrideState
        {
            get
            {
                UcCachedClass global = this.Global;
                if (global == null)
                    return null;

                // Finds the first inherited state whose name matches this one, ignoring case, so
                // state Idle here matches a parent class's idle.
                return global.InheritedMembers.OfType<UcCachedState>().FirstOrDefault(i => StringComparer.OrdinalIgnoreCase.Equals(this.Name, i.Name));
            }
        }

        public override IEnumerable<UcCachedElementBase> InheritedMembers
        {
            get
            {
                IEnumerable<UcCachedElementBase> overrideMembers = this.OverrideState != null ? this.OverrideState.Members.Concat(this.OverrideState.InheritedMembers) : Enumerable.Empty<UcCachedElementBase>();
                IEnumerable<UcCachedElementBase> extendsMembers = this.ExtendsState != null ? this.ExtendsState.Members.Concat(this.ExtendsState.InheritedMembers) : Enumerable.Empty<UcCachedElementBase>();
                IEnumerable<UcCachedElementBase> globalMembers = this.Global != null ? this.Global.Members.Concat(this.Global.InheritedMembers) : Enumerable.Empty<UcCachedElementBase>();
                // Overridden-state members come first, then those of the extended state, then the
                // class's, so anything scanning in order meets them in that priority.
                return overrideMembers.Concat(extendsMembers).Concat(globalMembers);
            }
        }

        public override string ToString()
        {
            return string.Format("Cached State: {0}", UniqueName);
        }

        /// <summary>
        /// Qualifies a bare base-state name with the declaring class: ("Pawn", "Idle") gives
        /// "Pawn.Idle", "Actor.Idle" is kept as it is, and null or empty is returned unchanged.
        /// </summary>
        private static string GetBaseStateName(string declaringType, string stateName)
        {
            if (string.IsNullOrEmpty(stateName))
                return stateName;

            if (stateName.IndexOf('.') >= 0)
                return stateName;

            return declaringType + '.' + stateName;
        }
    }
}

/*
 * Caches an UnrealScript state under the unique name Class.State, and qualifies a bare base state
 * name with the declaring class. Its inherited members combine, in this order, the same-named
 * state inherited by the declaring class, the state it extends, and the declaring class itself,
 * each followed by its own inherited members. Global and OverrideState are looked up through
 * UcCache on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
	internal class UcCachedState : UcCachedType
	{
		private readonly string _declaringType;
		private readonly string _name;

		public UcCachedState(String name, String basetype, String declaringType, string filename)
			: base(declaringType+'.'+name, GetBaseStateName(declaringType, basetype), filename)
		{
			_declaringType = declaringType;
			_name = name;
		}

		public override string Name
		{
			get { return _name; }
		}
		/// <summary>
		/// Hides the base Global and resolves the declaring class by name on each read; it is null
		/// when that name is not a cached class.
		/// </summary>
		public new UcCachedClass Global
		{
			get { return UcCache.ResolveType(_declaringType) as UcCachedClass; }
		}
		public UcCachedState ExtendsState
		{
			get
			{
				return BaseType as UcCachedState;
			}
		}
		public UcCachedState OverrideState
        {
            get
            {
				if(Global == null)
					return null;
            	return Global.InheritedMembers.OfType<UcCachedState>()
					.FirstOrDefault(i => StringComparer.OrdinalIgnoreCase.Equals(this.Name, i.Name));
			}
		}

		public override IEnumerable<UcCachedElementBase> InheritedMembers
		{
			get 
			{
				// Each property is read again wherever it is used, so one enumeration repeats
				// several cache lookups.
				return ((OverrideState != null) 
					? OverrideState.Members.Concat(OverrideState.InheritedMembers) 
					: Enumerable.Empty<UcCachedElementBase>()).Concat(
						(ExtendsState != null) 
						? ExtendsState.Members.Concat(ExtendsState.InheritedMembers)
				        : Enumerable.Empty<UcCachedElementBase>()).Concat(
				        	(Global != null) 
				            ? Global.Members.Concat(Global.InheritedMembers) 
				            : Enumerable.Empty<UcCachedElementBase>());
			}
		}

		public override string ToString()
		{
			return string.Format("Cached State: {0}", UniqueName);
		}

		/// <summary>
		/// Declaring class Pawn with base Dying gives Pawn.Dying; a dotted name such as
		/// Actor.Dying, or an empty one, passes through unchanged.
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

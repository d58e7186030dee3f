/*
 * Compares cached elements by name alone, ignoring case, and hashes the invariant upper-cased name
 * so that "Foo" and "FOO" are equal and also hash alike.
 */
using System;
using System.Collections.Generic;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
	public struct CachedElementNameEqualityComparer : IEqualityComparer<UcCachedElementBase>
	{
		#region IEqualityComparer<UcCachedElementBase> Members

		public bool Equals(UcCachedElementBase x, UcCachedElementBase y)
		{
			return x.Name.Equals(y.Name, StringComparison.OrdinalIgnoreCase);
		}

		public int GetHashCode(UcCachedElementBase obj)
		{
			return obj.Name.ToUpperInvariant().GetHashCode();
		}

		#endregion
	}
}

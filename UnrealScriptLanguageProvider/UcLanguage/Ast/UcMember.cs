/*
 * Abstract base for member nodes that are each backed by one cache entry. Description, the native
 * flag and identity are all read from that entry. FromCache picks the node class for a cache
 * entry. Equality and hashing both use the entry's UniqueId.
 */
using System.Collections.Generic;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
	public abstract class UcMember : UcElementBase, IDeclarationProvider, IReferenceProvider
	{
		internal abstract UcCachedMember CachedElement { get; }

		public virtual IconImageIndex Access
		{
			get
			{
				return default(IconImageIndex);
			}
		}

		public bool IsNative
		{
			get { return (CachedElement.Flags & UcCachedMember.MemberFlags.Native) == UcCachedMember.MemberFlags.Native; }
		}

		public override string Description
		{
			get
			{
				return CachedElement.Description;
			}
		}

	    public abstract UcType Parent { get; }

	    /// <summary>
	    /// Checks are tried in order: variable, enum member, method, constant; any other kind
	    /// throws NotSupportedException. A cached variable always becomes a plain UcVar here, never
	    /// a UcLocal or UcParameter.
	    /// </summary>
	    public static UcMember FromCache(UcCachedMember cachedMember)
		{
			var ucCachedVar = cachedMember as UcCachedVar;
			if (ucCachedVar != null)
			{
				return new UcVar(ucCachedVar);
			}
			var element = cachedMember as UcCachedEnumMember;
			if (element != null)
			{
				return new UcEnumMember(element);
			}
			var ucCachedMethod = cachedMember as UcCachedMethod;
			if (ucCachedMethod != null)
			{
				return new UcFunction(ucCachedMethod);
			}
			var constMember = cachedMember as UcCachedConst;
			if (constMember != null)
			{
				return new UcConst(constMember);
			}
			throw new System.NotSupportedException();
		}

	    #region Equality members

	    public override int GetHashCode()
		{
			// Two wrappers built from entries with the same UniqueId hash and compare equal, even
			// when they are of different subclasses.
			return CachedElement.UniqueId;
		}

		public override bool Equals(object obj)
		{
			var other = obj as UcMember;
			if (other == null) return false;
			return GetHashCode() == other.GetHashCode();
		}

		#endregion
		#region Methods
		/// <summary>
		/// By default a member offers no declarations for any operator and no references;
		/// subclasses override these.
		/// </summary>
		public virtual IEnumerable<IDeclaration> GetDeclarations(string op)
		{
			yield break;
		}

		public virtual IEnumerable<IReference> GetReferences()
		{
			yield break;
		}
		#endregion
	}
}

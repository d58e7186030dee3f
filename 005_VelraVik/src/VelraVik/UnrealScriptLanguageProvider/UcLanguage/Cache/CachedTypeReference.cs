/*
 * Refers to a cached type by its unique id rather than by the object, and Resolve looks the type
 * up in the cache on every call.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
	internal struct CachedTypeReference
	{
		#region Private Data Members
		private int _id;
		#endregion Private Data Members

		#region Public Constructors
		public CachedTypeReference(int id)
		{
			_id = id;
		}

		public CachedTypeReference(UcCachedType type)
			: this(type.UniqueId)
		{
		}
		#endregion Public Constructors

		#region Public Methods
		/// <summary>
		/// Resolves the specified reference.
		/// </summary>
		public UcCachedType Resolve()
		{
			// Zero, which is the default value, means no type and resolves to null without a cache
			// lookup.
			if (_id != 0)
				return UcCache.GetType(_id);
			return null;
		}
		#endregion Public Methods
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a visibility configuration.
	/// </summary>
	public interface IVisibilityConfiguration
	{
		/// <summary>
		/// Gets a value indicating whether the visibility is public.
		/// </summary>
		bool Public { get; }
		
		/// <summary>
		/// Gets a value indicating whether the visibility is private.
		/// </summary>
		bool Private { get; }

		/// <summary>
		/// Gets a value indicating whether the visibility is protected.
		/// </summary>
		bool Family { get; }

		/// <summary>
		/// Gets a value indicating whether the visibility is internal.
		/// </summary>
		bool Assembly { get; }

		/// <summary>
		/// Gets a value indicating whether the visibility is private protected.
		/// </summary>
		bool FamilyAndAssembly { get; }

		/// <summary>
		/// Gets a value indicating whether the visibility is protected internal.
		/// </summary>
		bool FamilyOrAssembly { get; }
	}
}

using System;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents an optional modifier.
	/// </summary>
	public interface IOptionalModifier : IType, IComparable<IType>
	{
		/// <summary>
		/// Gets or sets the modifier.
		/// </summary>
		ITypeReference Modifier { get; set; }

		/// <summary>
		/// Gets or sets the element type.
		/// </summary>
		IType ElementType { get; set; }
	}
}

using System;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a required modifier.
	/// </summary>
	public interface IRequiredModifier : IType, IComparable<IType>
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

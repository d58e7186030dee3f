using System;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a pointer type.
	/// </summary>
	public interface IPointerType : IType, IComparable<IType>
	{
		/// <summary>
		/// Gets or sets the element type.
		/// </summary>
		IType ElementType { get; set; }
	}
}

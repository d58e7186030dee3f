using System;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a reference type.
	/// </summary>
	public interface IReferenceType : IType, IComparable<IType>
	{
		/// <summary>
		/// Gets or sets the element type.
		/// </summary>
		IType ElementType { get; set; }
	}
}

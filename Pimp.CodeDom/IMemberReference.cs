using System;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a member reference.
	/// </summary>
	public interface IMemberReference : IComparable<IMemberReference>
	{
		/// <summary>
		/// Gets or sets the member's name.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets the declaring type.
		/// </summary>
		IType DeclaringType { get; set; }
	}
}

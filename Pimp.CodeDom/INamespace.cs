using System.Collections.Generic;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a namespace.
	/// </summary>
	public interface INamespace
	{
		/// <summary>
		/// Gets or sets the namespace name.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets a collection of types declared in the namespace.
		/// </summary>
		ICollection<ITypeDeclaration> Types { get; }
	}
}

using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a property reference.
	/// </summary>
	public interface IPropertyReference : IMemberReference, IComparable<IMemberReference>
	{
		/// <summary>
		/// Gets or sets the generic property.
		/// </summary>
		IPropertyReference GenericProperty { get; set; }

		/// <summary>
		/// Gets a collection of property parameters.
		/// </summary>
		ICollection<IParameterDeclaration> Parameters { get; }

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		IType PropertyType { get; set; }

		/// <summary>
		/// Resolves the property reference to the property declaration.
		/// </summary>
		/// <returns>The property declaration.</returns>
		IPropertyDeclaration Resolve();
	}
}

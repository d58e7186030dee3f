using System;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a property declaration.
	/// </summary>
	public interface IPropertyDeclaration :
		IMemberDeclaration, IMemberReference, IComparable<IMemberReference>,
		ICustomAttributeProvider,
		IDocumentationProvider,
		IPropertyReference
	{
		/// <summary>
		/// Gets or sets a value indicating whether the property has a this parameter.
		/// </summary>
		bool HasThis { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the property has a special name.
		/// </summary>
		bool SpecialName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the property name has a special meaning to the runtime.
		/// </summary>
		bool RuntimeSpecialName { get; set; }

		/// <summary>
		/// Gets or sets the initializer.
		/// </summary>
		IExpression Initializer { get; set; }

		/// <summary>
		/// Gets or sets the setter.
		/// </summary>
		IMethodReference SetMethod { get; set; }

		/// <summary>
		/// Gets or sets the getter.
		/// </summary>
		IMethodReference GetMethod { get; set; }
	}
}

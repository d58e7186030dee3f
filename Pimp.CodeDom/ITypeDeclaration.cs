using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a type declaration.
	/// </summary>
	public interface ITypeDeclaration :
		ITypeReference, IType, IComparable<IType>,
		IGenericArgumentProvider, IComparable<IGenericArgumentProvider>,
		ICustomAttributeProvider,
		IDocumentationProvider
	{
		/// <summary>
		/// Gets or sets a value indicating whether the type is an interface.
		/// </summary>
		bool Interface { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the type is abstract.
		/// </summary>
		bool Abstract { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the type is sealed.
		/// </summary>
		bool Sealed { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the type has special name.
		/// </summary>
		bool SpecialName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the type name has a special meaning to the runtime.
		/// </summary>
		bool RuntimeSpecialName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the static constructor can initialize before static fields are accessed.
		/// </summary>
		bool BeforeFieldInit { get; set; }

		/// <summary>
		/// Gets or sets the visibility.
		/// </summary>
		TypeVisibility Visibility { get; set; }

		/// <summary>
		/// Gets or sets the base type.
		/// </summary>
		ITypeReference BaseType { get; set; }

		/// <summary>
		/// Gets a collection of interfaces.
		/// </summary>
		ICollection<ITypeReference> Interfaces { get; }

		/// <summary>
		/// Gets a collection of nested types.
		/// </summary>
		ICollection<ITypeDeclaration> NestedTypes { get; }

		/// <summary>
		/// Gets a collection of property declarations.
		/// </summary>
		ICollection<IPropertyDeclaration> Properties { get; }

		/// <summary>
		/// Gets a collection of field declarations.
		/// </summary>
		ICollection<IFieldDeclaration> Fields { get; }

		/// <summary>
		/// Gets a collection of method declarations.
		/// </summary>
		ICollection<IMethodDeclaration> Methods { get; }

		/// <summary>
		/// Gets a collection of event declarations.
		/// </summary>
		ICollection<IEventDeclaration> Events { get; }
	}
}

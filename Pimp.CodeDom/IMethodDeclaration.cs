using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method declaration.
	/// </summary>
	public interface IMethodDeclaration :
		IMethodReference,
		IMemberReference,
		IComparable<IMemberReference>,
		IMethodSignature,
		IGenericArgumentProvider,
		IComparable<IGenericArgumentProvider>,
		IMemberDeclaration,
		ICustomAttributeProvider,
		IDocumentationProvider
	{
		/// <summary>
		/// Gets or sets a value indicating whether the method is static.
		/// </summary>
		bool Static { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the method is final.
		/// </summary>
		bool Final { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the method is abstract.
		/// </summary>
		bool Abstract { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the method is virtual.
		/// </summary>
		bool Virtual { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the method is hidden by signature.
		/// </summary>
		bool HideBySignature { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the method is in a new slot.
		/// </summary>
		bool NewSlot { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the method has a special name.
		/// </summary>
		bool SpecialName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the method name has a special meaning to the runtime.
		/// </summary>
		bool RuntimeSpecialName { get; set; }

		/// <summary>
		/// Gets or sets the visibility.
		/// </summary>
		MethodVisibility Visibility { get; set; }

		/// <summary>
		/// Gets or sets the method body.
		/// </summary>
		IMethodBody Body { get; set; }

		/// <summary>
		/// Gets a collection of overridden methods.
		/// </summary>
		ICollection<IMethodReference> Overrides { get; }
	}
}

using System;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method reference.
	/// </summary>
	public interface IMethodReference :
		IMemberReference,
		IComparable<IMemberReference>,
		IMethodSignature,
		IGenericArgumentProvider,
		IComparable<IGenericArgumentProvider>
	{
		/// <summary>
		/// Gets or sets the generic method.
		/// </summary>
		IMethodReference GenericMethod { get; set; }

		/// <summary>
		/// Resolves the method reference to the method declaration.
		/// </summary>
		/// <returns>The method declaration.</returns>
		IMethodDeclaration Resolve();
	}
}

using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method signature.
	/// </summary>
	public interface IMethodSignature
	{
		/// <summary>
		/// Gets or sets a value indicating whether the method has a this parameter.
		/// </summary>
		bool HasThis { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the method has an explicit this parameter.
		/// </summary>
		bool ExplicitThis { get; set; }

		/// <summary>
		/// Gets or sets the method's calling convention.
		/// </summary>
		CallingConvention CallingConvention { get; set; }

		/// <summary>
		/// Gets a collection of method parameters.
		/// </summary>
		ICollection<IParameterDeclaration> Parameters { get; }

		/// <summary>
		/// Gets or sets the return type.
		/// </summary>
		IMethodReturnType ReturnType { get; set; }
	}
}

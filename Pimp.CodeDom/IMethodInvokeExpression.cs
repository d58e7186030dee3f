using System.Collections.Generic;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method invoke expression.
	/// </summary>
	public interface IMethodInvokeExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the method to invoke.
		/// </summary>
		IExpression Method { get; set; }

		/// <summary>
		/// Gets a collection of arguments.
		/// </summary>
		ICollection<IExpression> Arguments { get; }
	}
}

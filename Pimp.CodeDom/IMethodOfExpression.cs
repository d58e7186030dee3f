namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method of expression.
	/// </summary>
	public interface IMethodOfExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the method.
		/// </summary>
		IMethodReference Method { get; set; }

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		ITypeReference Type { get; set; }
	}
}

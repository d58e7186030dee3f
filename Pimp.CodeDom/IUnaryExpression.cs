namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a unary expression.
	/// </summary>
	public interface IUnaryExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the operator.
		/// </summary>
		UnaryOperator Operator { get; set; }

		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }
	}
}

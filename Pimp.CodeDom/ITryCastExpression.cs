namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a type cast expression that yields null if the type is not assignable.
	/// </summary>
	public interface ITryCastExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }

		/// <summary>
		/// Gets or sets the target type.
		/// </summary>
		IType TargetType { get; set; }
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a value of a typed reference expression.
	/// </summary>
	public interface IValueOfTypedReferenceExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		IType TargetType { get; set; }
	}
}

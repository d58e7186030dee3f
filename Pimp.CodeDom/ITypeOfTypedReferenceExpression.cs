namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a typeof for a typed reference expression.
	/// </summary>
	public interface ITypeOfTypedReferenceExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }
	}
}

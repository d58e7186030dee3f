namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a variable reference expression.
	/// </summary>
	public interface IVariableReferenceExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the variable reference.
		/// </summary>
		IVariableReference Variable { get; set; }
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a variable declaration expression.
	/// </summary>
	public interface IVariableDeclarationExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the variable.
		/// </summary>
		IVariableDeclaration Variable { get; set; }
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method return statement.
	/// </summary>
	public interface IMethodReturnStatement : IStatement
	{
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }
	}
}

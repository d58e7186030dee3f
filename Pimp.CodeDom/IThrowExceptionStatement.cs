namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a throw exception statement.
	/// </summary>
	public interface IThrowExceptionStatement : IStatement
	{
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }
	}
}

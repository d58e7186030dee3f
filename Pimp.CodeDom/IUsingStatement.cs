namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a using statement.
	/// </summary>
	public interface IUsingStatement : IStatement
	{
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }

		/// <summary>
		/// Gets or sets the body.
		/// </summary>
		IBlockStatement Body { get; set; }
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a while statement.
	/// </summary>
	public interface IWhileStatement : IStatement
	{
		/// <summary>
		/// Gets or sets the condition.
		/// </summary>
		IExpression Condition { get; set; }

		/// <summary>
		/// Gets or sets the body.
		/// </summary>
		IBlockStatement Body { get; set; }
	}
}

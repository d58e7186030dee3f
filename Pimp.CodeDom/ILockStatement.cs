namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a lock statement.
	/// </summary>
	public interface ILockStatement : IStatement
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

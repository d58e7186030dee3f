namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a query order clause.
	/// </summary>
	public interface IOrderClause : IQueryClause
	{
		/// <summary>
		/// Gets or sets the order direction.
		/// </summary>
		OrderDirection Direction { get; set; }

		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }
	}
}

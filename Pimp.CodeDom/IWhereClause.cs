namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a query where clause.
	/// </summary>
	public interface IWhereClause : IQueryClause
	{
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }
	}
}

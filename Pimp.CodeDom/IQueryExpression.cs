namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a query expression.
	/// </summary>
	public interface IQueryExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the 'from' clause.
		/// </summary>
		IFromClause From { get; set; }

		/// <summary>
		/// Gets or sets the body.
		/// </summary>
		IQueryBody Body { get; set; }
	}
}

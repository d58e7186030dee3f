namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a query select operation.
	/// </summary>
	public interface ISelectOperation : IQueryOperation
	{
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }
	}
}

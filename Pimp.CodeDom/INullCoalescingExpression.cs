namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a null coalescing expression.
	/// </summary>
	public interface INullCoalescingExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the condition.
		/// </summary>
		IExpression Condition { get; set; }

		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }
	}
}

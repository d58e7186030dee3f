namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a create typed reference expression.
	/// </summary>
	public interface ITypedReferenceCreateExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }
	}
}

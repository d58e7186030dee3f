namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a stack allocate expression.
	/// </summary>
	public interface IStackAllocateExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		IType Type { get; set; }

		/// <summary>
		/// Gets or sets the size expression.
		/// </summary>
		IExpression Expression { get; set; }
	}
}

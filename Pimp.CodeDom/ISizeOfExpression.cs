namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a sizeof expression.
	/// </summary>
	public interface ISizeOfExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		IType Type { get; set; }
	}
}

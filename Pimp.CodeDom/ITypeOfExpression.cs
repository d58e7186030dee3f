namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a typeof expression.
	/// </summary>
	public interface ITypeOfExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		IType Type { get; set; }
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a type reference expression.
	/// </summary>
	public interface ITypeReferenceExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		ITypeReference Type { get; set; }
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method reference expression.
	/// </summary>
	public interface IMethodReferenceExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the target.
		/// </summary>
		IExpression Target { get; set; }

		/// <summary>
		/// Gets or sets the method reference.
		/// </summary>
		IMethodReference Method { get; set; }
	}
}

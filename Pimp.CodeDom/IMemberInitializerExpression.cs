namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a member initializer expression.
	/// </summary>
	public interface IMemberInitializerExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the member.
		/// </summary>
		IMemberReference Member { get; set; }

		/// <summary>
		/// Gets or sets the initial value.
		/// </summary>
		IExpression Value { get; set; }
	}
}

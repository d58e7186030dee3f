namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a property reference expression.
	/// </summary>
	public interface IPropertyReferenceExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the target.
		/// </summary>
		IExpression Target { get; set; }

		/// <summary>
		/// Gets or sets the property.
		/// </summary>
		IPropertyReference Property { get; set; }
	}
}

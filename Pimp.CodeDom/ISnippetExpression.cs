namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a snippet expression.
	/// </summary>
	public interface ISnippetExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the snippet code.
		/// </summary>
		string Value { get; set; }
	}
}

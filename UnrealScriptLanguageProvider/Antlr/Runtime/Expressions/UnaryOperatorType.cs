namespace Antlr.Runtime.Expressions
{
	/// <summary>
	/// Whether a unary operator stands before (Prefix) or after (Postfix) its operand.
	/// </summary>
	public enum UnaryOperatorType
	{
		Prefix,
		Postfix
	}
}

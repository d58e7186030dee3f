/*
 * Marks an infix operator; the default rewrite type 0 keeps the original token node.
 */
namespace Antlr.Runtime.Expressions
{
	public sealed class BinaryOperator : Operator
	{
		public BinaryOperator(int token)
			: this(token, 0)
		{
		}

		public BinaryOperator(int token, int rewriteType)
			: base(token, rewriteType)
		{
		}
	}
}

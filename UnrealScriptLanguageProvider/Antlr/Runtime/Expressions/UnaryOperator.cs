/*
 * Single-operand operator with a UnaryOperatorType; the tree builder accepts it only at either end
 * of a range.
 */
namespace Antlr.Runtime.Expressions
{
	public sealed class UnaryOperator : Operator
	{
		public UnaryOperator(int token, UnaryOperatorType operatorType)
			: this(token, operatorType, 0)
		{
		}

		public UnaryOperator(int token, UnaryOperatorType operatorType, int rewriteType)
			: base(token, rewriteType)
		{
			OperatorType = operatorType;
		}

		public UnaryOperatorType OperatorType { get; private set; }
	}
}

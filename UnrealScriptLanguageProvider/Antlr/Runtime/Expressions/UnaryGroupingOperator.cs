/*
 * Combines a begin token, used as the lookup TokenType, with an end token and a UnaryOperatorType;
 * all are fixed at construction.
 */
namespace Antlr.Runtime.Expressions
{
	public sealed class UnaryGroupingOperator : Operator
	{
		public UnaryGroupingOperator(int beginToken, int endToken, UnaryOperatorType operatorType)
			: this(beginToken, endToken, operatorType, 0)
		{
		}

		public UnaryGroupingOperator(int beginToken, int endToken, UnaryOperatorType operatorType, int rewriteType)
			: base(beginToken, rewriteType)
		{
			EndToken = endToken;
			OperatorType = operatorType;
		}

		public int BeginToken
		{
			get { return TokenType; }
		}

		public int EndToken { get; private set; }

		public UnaryOperatorType OperatorType { get; private set; }
	}
}

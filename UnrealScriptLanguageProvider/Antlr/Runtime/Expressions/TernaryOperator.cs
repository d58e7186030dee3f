/*
 * Operator spanning two tokens; the left one is the base TokenType used for lookup, and RightToken
 * is the token expected two slots later.
 */
namespace Antlr.Runtime.Expressions
{
	public sealed class TernaryOperator : Operator
	{
		public TernaryOperator(int leftToken, int rightToken)
			: this(leftToken, rightToken, 0)
		{
		}

		public TernaryOperator(int leftToken, int rightToken, int rewriteType)
			: base(leftToken, rewriteType)
		{
			RightToken = rightToken;
		}

		public int LeftToken
		{
			get { return TokenType; }
		}

		public int RightToken { get; private set; }
	}
}

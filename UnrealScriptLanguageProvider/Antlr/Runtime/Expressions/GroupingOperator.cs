/*
 * Pairs a begin token, stored as the base TokenType so group lookups match on it, with an end
 * token held separately.
 */
namespace Antlr.Runtime.Expressions
{
	public sealed class GroupingOperator : Operator
	{
		public GroupingOperator(int beginToken, int endToken)
			: this(beginToken, endToken, 0)
		{
		}

		public GroupingOperator(int beginToken, int endToken, int rewriteType)
			: base(beginToken, rewriteType)
		{
			this.EndToken = endToken;
		}

		public int BeginToken
		{
			get { return TokenType; }
		}

		public int EndToken { get; private set; }
	}
}

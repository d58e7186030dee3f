/*
 * Base operator record: the token type that OperatorGroup lookups match, and a rewrite type where
 * 0 tells the tree builder to keep the operator's own node instead of creating a new node of that
 * type.
 */
namespace Antlr.Runtime.Expressions
{
	public class Operator
	{
		public Operator(int tokenType)
			: this(tokenType, 0, MixedCardinalityAction.Elevate)
		{
		}

		public Operator(int tokenType, int rewriteType)
			: this(tokenType, rewriteType, MixedCardinalityAction.Elevate)
		{
		}

		public Operator(int tokenType, MixedCardinalityAction mixedCardinalityAction)
			: this(tokenType, 0, mixedCardinalityAction)
		{
		}

		public Operator(int tokenType, int rewriteType, MixedCardinalityAction mixedCardinalityAction)
		{
			TokenType = tokenType;
			RewriteType = rewriteType;
			MixedCardinalityAction = MixedCardinalityAction.Elevate;
		}

		public MixedCardinalityAction MixedCardinalityAction { get; private set; }

		public int TokenType { get; private set; }

		public int RewriteType { get; private set; }
	}
}

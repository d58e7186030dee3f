/*
 * One precedence level of operators sharing an associativity; TryGetOperator returns the first
 * member whose token type matches, so a duplicated token resolves to the earlier entry.
 */
namespace Antlr.Runtime.Expressions
{
	public class OperatorGroup : Operator
	{
		private readonly Operator[] _operators;

		public OperatorGroup(OperatorAssociativity associativity, params Operator[] operators)
			: base(0)
		{
			Associativity = associativity;
			_operators = operators;
		}

		public OperatorAssociativity Associativity { get; private set; }

		public bool TryGetOperator(int type, out Operator op)
		{
			foreach (Operator operatorInfo in _operators)
			{
				if (operatorInfo.TokenType == type)
				{
					op = operatorInfo;
					return true;
				}
			}

			op = null;
			return false;
		}
	}
}

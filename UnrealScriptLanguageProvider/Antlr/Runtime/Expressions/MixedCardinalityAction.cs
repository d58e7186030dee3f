namespace Antlr.Runtime.Expressions
{
	/// <summary>
	/// What the tree builder does with an operator whose operands come in a different number than
	/// it takes. Operator always stores Elevate.
	/// </summary>
	public enum MixedCardinalityAction
	{
		Elevate
	}
}

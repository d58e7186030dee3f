namespace Antlr.Runtime.Expressions
{
	/// <summary>
	/// The direction in which the operators of one OperatorGroup bind: the tree builder scans the
	/// range from its start for LeftToRight and from its end for RightToLeft.
	/// </summary>
	public enum OperatorAssociativity
	{
		LeftToRight,
		RightToLeft
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Defines a unary operator.
	/// </summary>
	public enum UnaryOperator
	{
		/// <summary>
		/// + x
		/// </summary>
		Plus,

		/// <summary>
		/// - x
		/// </summary>
		Negate,

		/// <summary>
		/// ! x
		/// </summary>
		BooleanNot,

		/// <summary>
		/// ~ x
		/// </summary>
		BitwiseNot,

		/// <summary>
		/// ++ x
		/// </summary>
		PreIncrement,

		/// <summary>
		/// -- x
		/// </summary>
		PreDecrement,

		/// <summary>
		/// x ++
		/// </summary>
		PostIncrement,

		/// <summary>
		/// x --
		/// </summary>
		PostDecrement
	}
}

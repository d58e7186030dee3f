namespace Pimp.CodeDom.Concepts
{
	/// <summary>
	/// Represents an action to be taken as a result of a lowering operation.
	/// </summary>
	public enum LoweringAction
	{
		/// <summary>
		/// Specifies that no action is to be taken.
		/// </summary>
		None,

		/// <summary>
		/// Replace the concept with the replacement concept.
		/// </summary>
		Replace,

		/// <summary>
		/// Remove the concept completely.
		/// </summary>
		Remove
	}
}

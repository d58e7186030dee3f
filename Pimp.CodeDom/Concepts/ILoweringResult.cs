namespace Pimp.CodeDom.Concepts
{
	/// <summary>
	/// Represents the result of a concept lowering operation.
	/// </summary>
	/// <typeparam name="T">The type that represents the result of the concept lowering.</typeparam>
	public interface ILoweringResult<T>
	{
		/// <summary>
		/// Gets or sets the action to be performed with the result.
		/// </summary>
		LoweringAction Action { get; set; }

		/// <summary>
		/// Gets or sets the value replacing the original concept.
		/// </summary>
		T Replacement { get; set; }
	}
}

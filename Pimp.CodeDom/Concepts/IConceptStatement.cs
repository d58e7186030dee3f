namespace Pimp.CodeDom.Concepts
{
	/// <summary>
	/// Represents a language concept statement.
	/// </summary>
	public interface IConceptStatement : IStatement
	{
		/// <summary>
		/// Performs lowering on this concept.
		/// </summary>
		/// <param name="request">The lowering request.</param>
		/// <returns>The result of the lowering as a statement.</returns>
		ILoweringResult<IStatement> Lower(ILoweringRequest request);
	}
}

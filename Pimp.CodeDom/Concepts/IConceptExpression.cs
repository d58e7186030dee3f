namespace Pimp.CodeDom.Concepts
{
	/// <summary>
	/// Represents a language concept expression.
	/// </summary>
	public interface IConceptExpression : IExpression
	{
		/// <summary>
		/// Performs lowering on this concept.
		/// </summary>
		/// <param name="request">The lowering request.</param>
		/// <returns>The result of the lowering as an expression.</returns>
		ILoweringResult<IExpression> Lower(ILoweringRequest request);
	}
}

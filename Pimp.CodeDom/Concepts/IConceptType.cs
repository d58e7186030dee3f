using System;

namespace Pimp.CodeDom.Concepts
{
	/// <summary>
	/// Represents a language concept type.
	/// </summary>
	public interface IConceptType : IType, IComparable<IType>
	{
		/// <summary>
		/// Performs lowering on this concept.
		/// </summary>
		/// <param name="request">The lowering request.</param>
		/// <returns>The result of the lowering as a type.</returns>
		ILoweringResult<IType> Lower(ILoweringRequest request);
	}
}

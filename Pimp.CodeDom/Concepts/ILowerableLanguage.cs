using System.Collections.Generic;
using Pimp.CodeDom.Analysis;

namespace Pimp.CodeDom.Concepts
{
	/// <summary>
	/// Represents a language that can provide lowerings.
	/// </summary>
	/// <remarks>
	/// This interface is separate from <see cref="ILanguage"/> so that other
	/// languages can implement their own lowering mechanisms for desired concepts
	/// that the underlying language does not support natively.  In essence,
	/// this is an opportunity to say, "This is lowered for me by this process.
	/// This language need not bother lowering things as it can delegate to the
	/// source language."
	/// </remarks>
	public interface ILowerableLanguage
	{
		/// <summary>
		/// Gets the collection of concepts for this language.
		/// </summary>
		ICollection<ILanguageConcept> Concepts { get; }

		/// <summary>
		/// Gets a <see cref="ConstantExpressionAnalyzer"/> for this language.
		/// </summary>
		ConstantExpressionAnalyzer ConstantExpressionAnalyzer { get; }

		/// <summary>
		/// Gets an <see cref="IsResolvedAnalyzer"/> for this language.
		/// </summary>
		IsResolvedAnalyzer IsResolvedAnalyzer { get; }
	}
}

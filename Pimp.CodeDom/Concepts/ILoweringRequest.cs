using System.Collections.Generic;

namespace Pimp.CodeDom.Concepts
{
	/// <summary>
	/// Represents a request to lower a concept.
	/// </summary>
	public interface ILoweringRequest
	{
		/// <summary>
		/// Gets the language.
		/// </summary>
		ILanguage Language { get; }

		/// <summary>
		/// Gets a collection of objects that represent context.
		/// </summary>
		ICollection<object> Context { get; }
	}
}

using System.Collections.Generic;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a property indexer expression.
	/// </summary>
	public interface IPropertyIndexerExpression : IExpression
	{
		/// <summary>
		/// Gets or sets the target property.
		/// </summary>
		IPropertyReferenceExpression Target { get; set; }

		/// <summary>
		/// Gets a collection of indices.
		/// </summary>
		ICollection<IExpression> Indices { get; }
	}
}

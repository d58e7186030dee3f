using System.Collections.Generic;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a query body.
	/// </summary>
	public interface IQueryBody
	{
		/// <summary>
		/// Gets a collection of query clauses.
		/// </summary>
		ICollection<IQueryClause> Clauses { get; }

		/// <summary>
		/// Gets or sets the operation.
		/// </summary>
		IQueryOperation Operation { get; set; }

		/// <summary>
		/// Gets or sets the continuation.
		/// </summary>
		IQueryContinuation Continuation { get; set; }
	}
}

namespace Pimp.CodeDom.Analysis
{
	/// <summary>
	/// The interface for query handlers.
	/// </summary>
	public interface IQueryHandler
	{
		/// <summary>
		/// Handles a query body.
		/// </summary>
		/// <param name="body">The query body to handle.</param>
		void HandleQueryBody(IQueryBody body);

		/// <summary>
		/// Handles a query clause.
		/// </summary>
		/// <param name="clause">The query clause to handle.</param>
		void HandleQueryClause(IQueryClause clause);

		/// <summary>
		/// Handles a query continuation.
		/// </summary>
		/// <param name="continuation">The query continuation to handle.</param>
		void HandleQueryContinuation(IQueryContinuation continuation);

		/// <summary>
		/// Handles a query operation.
		/// </summary>
		/// <param name="operation">The query operation to handle.</param>
		void HandleQueryOperation(IQueryOperation operation);
	}

	/// <summary>
	/// The interface for query handlers.
	/// </summary>
	/// <typeparam name="T">The return type to be used when handling queries.</typeparam>
	public interface IQueryHandler<T>
	{
		/// <summary>
		/// Handles a query body.
		/// </summary>
		/// <param name="body">The query body to handle.</param>
		/// <returns>A value of type <typeparamref name="T"/>.</returns>
		T HandleQueryBody(IQueryBody body);

		/// <summary>
		/// Handles a query clause.
		/// </summary>
		/// <param name="clause">The query clause to handle.</param>
		/// <returns>A value of type <typeparamref name="T"/>.</returns>
		T HandleQueryClause(IQueryClause clause);

		/// <summary>
		/// Handles a query continuation.
		/// </summary>
		/// <param name="continuation">The query continuation to handle.</param>
		/// <returns>A value of type <typeparamref name="T"/>.</returns>
		T HandleQueryContinuation(IQueryContinuation continuation);

		/// <summary>
		/// Handles a query operation.
		/// </summary>
		/// <param name="operation">The query operation to handle.</param>
		/// <returns>A value of type <typeparamref name="T"/>.</returns>
		T HandleQueryOperation(IQueryOperation operation);
	}
}

namespace Pimp.CodeDom.Analysis
{
	/// <summary>
	/// The interface for statement handlers.
	/// </summary>
	public interface IStatementHandler
	{
		/// <summary>
		/// Handles a statement.
		/// </summary>
		/// <param name="statement">The statement to handle.</param>
		void HandleStatement(IStatement statement);
	}

	/// <summary>
	/// The interface for statement handlers.
	/// </summary>
	/// <typeparam name="T">The return type to be used when handling statements.</typeparam>
	public interface IStatementHandler<T>
	{
		/// <summary>
		/// Handles a statement.
		/// </summary>
		/// <param name="statement">The statement to handle.</param>
		/// <returns>A value of type <typeparamref name="T"/>.</returns>
		T HandleStatement(IStatement statement);
	}
}

namespace Pimp.CodeDom.Analysis
{
	/// <summary>
	/// The interface for expression handlers.
	/// </summary>
	public interface IExpressionHandler
	{
		/// <summary>
		/// Handles an expression.
		/// </summary>
		/// <param name="expression">The expression to handle.</param>
		void HandleExpression(IExpression expression);
	}

	/// <summary>
	/// The interface for expression handlers.
	/// </summary>
	/// <typeparam name="T">The return type to be used when handling expressions.</typeparam>
	public interface IExpressionHandler<T>
	{
		/// <summary>
		/// Handles an expression.
		/// </summary>
		/// <param name="expression">The expression to handle.</param>
		/// <returns>A value of type <typeparamref name="T"/>.</returns>
		T HandleExpression(IExpression expression);
	}
}

namespace Pimp.CodeDom.Analysis
{
	/// <summary>
	/// The interface for type handlers.
	/// </summary>
	public interface ITypeHandler
	{
		/// <summary>
		/// Handles a type.
		/// </summary>
		/// <param name="type">The type to handle.</param>
		void HandleType(IType type);
	}

	/// <summary>
	/// The interface for type handlers.
	/// </summary>
	/// <typeparam name="T">The return type to be used when handling types.</typeparam>
	public interface ITypeHandler<T>
	{
		/// <summary>
		/// Handles a type.
		/// </summary>
		/// <param name="type">The type to handle.</param>
		/// <returns>A value of type <typeparamref name="T"/>.</returns>
		T HandleType(IType type);
	}
}

namespace Pimp.CodeDom.Analysis
{
	/// <summary>
	/// The interface for custom attribute handlers.
	/// </summary>
	public interface ICustomAttributeHandler
	{
		/// <summary>
		/// Handles a custom attribute.
		/// </summary>
		/// <param name="attribute">The custom attribute to handle.</param>
		void HandleCustomAttribute(ICustomAttribute attribute);
	}

	/// <summary>
	/// The interface for custom attribute handlers.
	/// </summary>
	/// <typeparam name="T">The return type to be used when handling custom attributes.</typeparam>
	public interface ICustomAttributeHandler<T>
	{
		/// <summary>
		/// Handles a custom attribute.
		/// </summary>
		/// <param name="attribute">The custom attribute to handle.</param>
		/// <returns>A value of type <typeparamref name="T"/>.</returns>
		T HandleCustomAttribute(ICustomAttribute attribute);
	}
}

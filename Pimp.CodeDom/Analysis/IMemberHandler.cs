namespace Pimp.CodeDom.Analysis
{
	/// <summary>
	/// The interface for member handlers.
	/// </summary>
	public interface IMemberHandler
	{
		/// <summary>
		/// Handles a member.
		/// </summary>
		/// <param name="member">The member to handle.</param>
		void HandleMember(IMemberReference member);
	}

	/// <summary>
	/// The interface for member handlers.
	/// </summary>
	/// <typeparam name="T">The return type to be used when handling members.</typeparam>
	public interface IMemberHandler<T>
	{
		/// <summary>
		/// Handles a member.
		/// </summary>
		/// <param name="member">The member to handle.</param>
		/// <returns>A value of type <typeparamref name="T"/>.</returns>
		T HandleMember(IMemberReference member);
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents the resource visibility.
	/// </summary>
	public enum ResourceVisibility
	{
		/// <summary>
		/// The resource is exported.
		/// </summary>
		Public,

		/// <summary>
		/// The resource is embedded.
		/// </summary>
		Private
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents an order direction.
	/// </summary>
	public enum OrderDirection
	{
		/// <summary>
		/// Ascending order.
		/// </summary>
		Ascending,

		/// <summary>
		/// Descending order.
		/// </summary>
		Descending
	}
}

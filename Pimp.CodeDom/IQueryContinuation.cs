namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a query continuation.
	/// </summary>
	public interface IQueryContinuation
	{
		/// <summary>
		/// Gets or sets the variable.
		/// </summary>
		IVariableDeclaration Variable { get; set; }

		/// <summary>
		/// Gets or sets the body.
		/// </summary>
		IQueryBody Body { get; set; }
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a remove event statement.
	/// </summary>
	public interface IRemoveEventStatement : IStatement
	{
		/// <summary>
		/// Gets or sets the target event.
		/// </summary>
		IEventReferenceExpression Event { get; set; }

		/// <summary>
		/// Gets or sets the listener.
		/// </summary>
		IExpression Listener { get; set; }
	}
}

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a switch case.
	/// </summary>
	public interface ISwitchCase
	{
		/// <summary>
		/// Gets or sets the body.
		/// </summary>
		IBlockStatement Body { get; set; }
	}
}

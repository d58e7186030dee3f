namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method's return type.
	/// </summary>
	public interface IMethodReturnType : ICustomAttributeProvider
	{
		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		IType Type { get; set; }
	}
}

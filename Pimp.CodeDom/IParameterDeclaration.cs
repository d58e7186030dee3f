namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method parameter declaration.
	/// </summary>
	public interface IParameterDeclaration : IParameterReference, ICustomAttributeProvider
	{
		/// <summary>
		/// Gets or sets the parameter type.
		/// </summary>
		IType ParameterType { get; set; }
	}
}

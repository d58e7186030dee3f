namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method parameter reference.
	/// </summary>
	public interface IParameterReference
	{
		/// <summary>
		/// Gets or sets the parameter name.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Resolves the parameter reference to the parameter declaration.
		/// </summary>
		/// <returns>The parameter declaration.</returns>
		IParameterDeclaration Resolve();
	}
}

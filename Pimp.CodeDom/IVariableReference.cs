namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a variable reference.
	/// </summary>
	public interface IVariableReference
	{
		/// <summary>
		/// Resolves the variable reference to the variable declaration.
		/// </summary>
		/// <returns>The variable declaration.</returns>
		IVariableDeclaration Resolve();
	}
}

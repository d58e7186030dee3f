namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a variable declaration.
	/// </summary>
	public interface IVariableDeclaration : IVariableReference
	{
		/// <summary>
		/// Gets or sets the variable identifier.
		/// </summary>
		int Identifier { get; set; }

		/// <summary>
		/// Gets or sets the variable name.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets the variable type.
		/// </summary>
		IType VariableType { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the variable is a symbol or a local variable.
		/// </summary>
		bool Symbol { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the variable is pinned.
		/// </summary>
		bool Pinned { get; set; }
	}
}

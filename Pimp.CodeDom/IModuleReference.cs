namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a module reference.
	/// </summary>
	public interface IModuleReference
	{
		/// <summary>
		/// Gets or sets the module's name.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets the context module.
		/// </summary>
		IModule Context { get; set; }

		/// <summary>
		/// Resolves the module reference to the module declaration.
		/// </summary>
		/// <returns>The module declaration.</returns>
		IModule Resolve();
	}
}

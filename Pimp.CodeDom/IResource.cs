using System;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a .NET resource.
	/// </summary>
	public interface IResource : IComparable<IResource>
	{
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets the visibility.
		/// </summary>
		ResourceVisibility Visibility { get; set; }

		/// <summary>
		/// Gets or sets the module.
		/// </summary>
		IModule Module { get; set; }
	}
}

using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a module.
	/// </summary>
	public interface IModule : IModuleReference, ICustomAttributeProvider
	{
		/// <summary>
		/// Gets or sets the file alignment.
		/// </summary>
		int FileAlignment { get; set; }

		/// <summary>
		/// Gets or sets the assembly.
		/// </summary>
		IAssembly Assembly { get; set; }

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		string Location { get; set; }

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		Guid Version { get; set; }

		/// <summary>
		/// Gets or sets the runtime version.
		/// </summary>
		string TargetRuntimeVersion { get; set; }

		/// <summary>
		/// Gets a collection of unmanaged resources.
		/// </summary>
		ICollection<IUnmanagedResource> UnmanagedResources { get; }

		/// <summary>
		/// Gets a collection of types.
		/// </summary>
		ICollection<ITypeDeclaration> Types { get; }

		/// <summary>
		/// Gets a collection of module references.
		/// </summary>
		ICollection<IModuleReference> ModuleReferences { get; }

		/// <summary>
		/// Gets a collection of assembly references.
		/// </summary>
		ICollection<IAssemblyReference> AssemblyReferences { get; }
	}
}

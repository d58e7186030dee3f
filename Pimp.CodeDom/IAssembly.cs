/*
 * Loaded assembly model combining reference, location and attribute data with its modules,
 * resources, entry point and owning manager. Everything is settable except the collections and the
 * read-only Status string.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Assemblies;

namespace Pimp.CodeDom
{
    public interface IAssembly : IAssemblyLocation, IAssemblyReference, System.IComparable<IAssemblyReference>, ICustomAttributeProvider
    {
        IAssemblyManager AssemblyManager { get; set; }
        IMethodDeclaration EntryPoint { get; set; }
        System.Configuration.Assemblies.AssemblyHashAlgorithm HashAlgorithm { get; set; }
        System.Collections.Generic.ICollection<IModule> Modules { get; }
        System.Collections.Generic.ICollection<IResource> Resources { get; }
        string Status { get; }
        AssemblyType Type { get; set; }
    }
}

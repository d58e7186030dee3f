/*
 * Identity of a referenced assembly: name, version, culture, key bytes, hash and retargetable
 * flag. It also holds a Context module and a Resolve method returning an IAssembly.
 */
namespace Pimp.CodeDom
{
    public interface IAssemblyReference : System.IComparable<IAssemblyReference>
    {
        IModule Context { get; set; }
        string Culture { get; set; }
        byte[] HashValue { get; set; }
        string Name { get; set; }
        byte[] PublicKey { get; set; }
        byte[] PublicKeyToken { get; set; }
        bool Retargetable { get; set; }
        System.Version Version { get; set; }

        IAssembly Resolve();
    }
}

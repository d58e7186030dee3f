/*
 * Maps an assembly reference plus a local path to an IAssembly.
 */
namespace Pimp.CodeDom
{
    public interface IAssemblyResolver
    {
        IAssembly Resolve(IAssemblyReference value, string localPath);
    }
}

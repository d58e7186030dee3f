/*
 * Assembly reference extended with a settable file Location string.
 */
namespace Pimp.CodeDom
{
    public interface IAssemblyLocation : IAssemblyReference, System.IComparable<IAssemblyReference>
    {
        string Location { get; set; }
    }
}

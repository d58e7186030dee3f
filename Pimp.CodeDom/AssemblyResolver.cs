namespace Pimp.CodeDom
{
    public partial class AssemblyResolver : IAssemblyResolver
    {
    }
}

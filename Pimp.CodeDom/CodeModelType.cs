namespace Pimp.CodeDom
{
    public partial class CodeModelType : IType
    {
    }
}

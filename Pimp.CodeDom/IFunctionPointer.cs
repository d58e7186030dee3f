namespace Pimp.CodeDom
{
    /// <summary>
    /// Signature of an unmanaged or managed function pointer; its members are those of
    /// IMethodSignature.
    /// </summary>
    public interface IFunctionPointer : IType, System.IComparable<IType>, IMethodSignature
    {
    }
}

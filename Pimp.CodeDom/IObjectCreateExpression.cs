namespace Pimp.CodeDom
{
    public interface IObjectCreateExpression : IExpression
    {
        /// <summary>
        /// Get-only collection, the constructor's arguments in order.
        /// </summary>
        System.Collections.Generic.ICollection<IExpression> Arguments { get; }
        IMethodReference Constructor { get; set; }
        IBlockExpression Initializer { get; set; }
        IType Type { get; set; }
    }
}

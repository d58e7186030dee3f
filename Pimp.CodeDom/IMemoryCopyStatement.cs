namespace Pimp.CodeDom
{
    /// <summary>
    /// All three operands are expressions and can be set after construction.
    /// </summary>
    public interface IMemoryCopyStatement : IStatement
    {
        IExpression Destination { get; set; }
        IExpression Length { get; set; }
        IExpression Source { get; set; }
    }
}

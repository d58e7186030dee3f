namespace Pimp.CodeDom
{
    /// <summary>
    /// Offset, Length and Value are expressions and can be set after construction.
    /// </summary>
    public interface IMemoryInitializeStatement : IStatement
    {
        IExpression Length { get; set; }
        IExpression Offset { get; set; }
        IExpression Value { get; set; }
    }
}

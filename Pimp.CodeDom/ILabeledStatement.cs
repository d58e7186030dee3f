/*
 * Statement carrying a label name and the statement it labels.
 */
namespace Pimp.CodeDom
{
    public interface ILabeledStatement : IStatement
    {
        string Name { get; set; }
        IStatement Statement { get; set; }
    }
}

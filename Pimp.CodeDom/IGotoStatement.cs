/*
 * Goto statement identifying its destination label by string name only.
 */
namespace Pimp.CodeDom
{
    public interface IGotoStatement : IStatement
    {
        string Name { get; set; }
    }
}

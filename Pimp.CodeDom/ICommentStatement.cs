/*
 * Statement that carries a single IComment among other statements.
 */
namespace Pimp.CodeDom
{
    public interface ICommentStatement : IStatement
    {
        IComment Comment { get; set; }
    }
}

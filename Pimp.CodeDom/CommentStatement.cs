/*
 * Statement node that places a comment object among other statements.
 */
namespace Pimp.CodeDom
{
    public sealed class CommentStatement : Statement, ICommentStatement
    {
        public IComment Comment
        {
            get;
            set;
        }
    }
}

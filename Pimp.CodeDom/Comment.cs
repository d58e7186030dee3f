/*
 * Plain holder for the text of a comment, stored as given.
 */
namespace Pimp.CodeDom
{
    public class Comment : IComment
    {
        public string Text
        {
            get;
            set;
        }
    }
}

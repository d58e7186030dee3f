/*
 * Comment node holding its text as a settable string.
 */
namespace Pimp.CodeDom
{
    public interface IComment
    {
        string Text { get; set; }
    }
}

/*
 * Element that carries documentation text as a settable string property.
 */
namespace Pimp.CodeDom
{
    public interface IDocumentationProvider
    {
        string Documentation { get; set; }
    }
}

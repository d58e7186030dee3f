/*
 * Describes one parameter of an IMethod signature: name, description, type.
 */
namespace Antlr.VisualStudio.Package
{
    public interface IParameter
    {
        string Name { get; }
        string Description { get; }
        string Type { get; }
    }
}

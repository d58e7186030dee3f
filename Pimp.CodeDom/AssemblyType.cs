/*
 * Kinds of assembly; None is member 0 and so the default value.
 */
namespace Pimp.CodeDom
{
    public enum AssemblyType
    {
        None,
        Console,
        Application,
        Library,
    }
}

/*
 * Kinds of exception handler region; Finally is 0, the enum default.
 */
namespace Pimp.CodeDom
{
    public enum ExceptionHandlerType
    {
        Finally,
        Catch,
        Filter,
        Fault,
    }
}

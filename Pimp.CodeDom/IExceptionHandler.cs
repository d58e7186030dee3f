/*
 * Exception handler region given by integer try and handler offsets and lengths, a filter offset,
 * a catch type and a handler kind.
 */
namespace Pimp.CodeDom
{
    public interface IExceptionHandler
    {
        IType CatchType { get; set; }
        int FilterOffset { get; set; }
        int HandlerLength { get; set; }
        int HandlerOffset { get; set; }
        int TryLength { get; set; }
        int TryOffset { get; set; }
        ExceptionHandlerType Type { get; set; }
    }
}

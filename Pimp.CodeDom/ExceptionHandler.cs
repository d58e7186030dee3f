/*
 * Describes one exception-handling region by integer offsets and lengths for the try block, the
 * handler and a filter. It also holds the caught type and the handler kind. All values are stored
 * as given.
 */
using System;

namespace Pimp.CodeDom
{
    public class ExceptionHandler : IExceptionHandler
    {
        public IType CatchType
        {
            get;
            set;
        }

        public int FilterOffset
        {
            get;
            set;
        }

        public int HandlerLength
        {
            get;
            set;
        }

        public int HandlerOffset
        {
            get;
            set;
        }

        public int TryLength
        {
            get;
            set;
        }

        public int TryOffset
        {
            get;
            set;
        }

        public ExceptionHandlerType Type
        {
            get;
            set;
        }
    }
}

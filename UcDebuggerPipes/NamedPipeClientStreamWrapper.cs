using System;
using System.IO.Pipes;

namespace UcDebuggerPipes {
    public class NamedPipeClientStreamWrapper {
        private NamedPipeClientStream _pipe;
        public NamedPipeClientStreamWrapper(NamedPipeClientStream pipe) {
            _pipe = pipe;
        }
        public bool TryConnect(int timeoutMs) {
            // Blocks up to the timeout; Connect throws TimeoutException when the server is not
            // there yet, which the caller's retry loop catches.
            if (!_pipe.IsConnected)
                _pipe.Connect(timeoutMs);
            return _pipe.IsConnected;
        }
    }
}

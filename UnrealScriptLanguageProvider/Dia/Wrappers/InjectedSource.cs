using System;
using Microsoft.VisualStudio;
using VelraVik.UnrealScriptLanguageProvider.Dia.Runtime;

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    /// <summary>
    /// Provides access to information about the source embedded into a debug database.
    /// </summary>
    public class InjectedSource : ComWrapper<IDiaInjectedSource>
    {
        private readonly IDiaInjectedSource _injectedSource;
        private readonly Session _session;

        /// <summary>
        /// Initializes a new instance of the <see cref="InjectedSource"/> class.
        /// </summary>
        /// <param name="injectedSource">The underlying DIA injected source to wrap.</param>
        /// <param name="session">The DIA session in which the injected source was created.</param>
        public InjectedSource(IDiaInjectedSource injectedSource, Session session)
        {
            // Neither argument is checked for null, unlike the other wrappers; a null source only
            // fails when a property first makes a native call.
            _injectedSource = injectedSource;
            _session = session;
        }

        /// <summary>
        /// Gets the CRC (cyclic redundancy check) stored in the database for the source.
        /// Does not compute the CRC.
        /// </summary>
        /// <remarks>Always returns 0 if there are no embedded sources.</remarks>
        public UInt32? Crc
        {
            get
            {
                int hr = _injectedSource.get_crc(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the length, in bytes, of the source file.
        /// </summary>
        public UInt64? Length
        {
            get
            {
                int hr = _injectedSource.get_length(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the source path that is stored in debug database without change.
        /// </summary>
        public String FileName
        {
            get
            {
                int hr = _injectedSource.get_filename(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the path of the object file (.obj). Defaults to the path of the debug database.
        /// </summary>
        public String ObjectFileName
        {
            get
            {
                int hr = _injectedSource.get_objectFilename(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the path of the source file as passed to the compiler command with drive reduced to the recorded subst drive.
        /// This value is set with the linker /PDBSOURCEPATH option.
        /// </summary>
        public String VirtualFileName
        {
            get
            {
                int hr = _injectedSource.get_virtualFilename(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// The raw compression code is passed through as-is; Source gives raw bytes and does not
        /// decompress them.
        /// </summary>
        public UInt32? SourceCompression
        {
            get
            {
                int hr = _injectedSource.get_sourceCompression(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the actual source contents.
        /// </summary>
        /// <remarks>Do not use this interface to retrieve the source when the source is compressed.</remarks>
        public Byte[] Source
        {
            get
            {
                UInt32 outsize;

                // The first call passes a zero-size null buffer only to learn the byte count.
                int hr = _injectedSource.get_source(0u, out outsize, null);
                ErrorHandler.ThrowOnFailure(hr);

                // S_FALSE from the size query means the source is absent, which is kept apart from
                // an empty byte array.
                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                // A zero-length source gives an empty array rather than null, and the second call
                // is skipped.
                Byte[] result = new Byte[outsize];

                if (outsize != 0u)
                {
                    // The same size is passed back, so the buffer matches what the query reported;
                    // if the native side reports fewer bytes, the rest of the array stays zero.
                    ErrorHandler.ThrowOnFailure(_injectedSource.get_source(outsize, out outsize, result));
                }

                return result;
            }
        }

        public override IDiaInjectedSource ComObject
        {
            get { return _injectedSource; }
        }
    }
}

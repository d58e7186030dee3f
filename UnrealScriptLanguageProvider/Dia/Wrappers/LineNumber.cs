using System;
using Microsoft.VisualStudio;
using VelraVik.UnrealScriptLanguageProvider.Dia.Runtime;

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    /// <summary>
    /// The debugger shows a line entry as file(line,column), for example Foo.uc(12,5).
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{DebugDisplay,nq}")]
    public class LineNumber : ComWrapper<IDiaLineNumber>
    {
        private readonly IDiaLineNumber _line;
        private readonly Session _session;

        /// <summary>
        /// Both arguments are required; null throws ArgumentNullException.
        /// </summary>
        public LineNumber(IDiaLineNumber line, Session session)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }

            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            _line = line;
            _session = session;
        }

        /// <summary>
        /// Gets the associated <see cref="Symbol"/>.
        /// </summary>
        /// <remarks>Applies to an object file.</remarks>
        public Symbol Compiland
        {
            get
            {
                // A success code with a null object is treated like S_FALSE and gives null instead
                // of an empty wrapper.
                int hr = _line.get_compiland(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                if (value == null)
                {
                    return null;
                }

                return new Symbol(value, _session);
            }
        }

        /// <summary>
        /// Gets the associated <see cref="SourceFile"/>.
        /// </summary>
        public SourceFile SourceFile
        {
            get
            {
                // Null comes back for S_FALSE and for a null native file, so callers must check
                // before using the file.
                int hr = _line.get_sourceFile(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                if (value == null)
                {
                    return null;
                }

                return new SourceFile(value, _session);
            }
        }

        /// <summary>
        /// Gets the source statement or expression.
        /// </summary>
        /// <remarks>The line number indicates the beginning of the statement or expression.</remarks>
        public UInt32? LineNumberStart
        {
            get
            {
                int hr = _line.get_lineNumber(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the ending line of the source statement.
        /// </summary>
        public UInt32? LineNumberEnd
        {
            get
            {
                int hr = _line.get_lineNumberEnd(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the source statement or expression.
        /// </summary>
        /// <remarks>The column number indicates the beginning of the statement or expression.</remarks>
        public UInt32? ColumnNumberStart
        {
            get
            {
                int hr = _line.get_columnNumber(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the ending column of the source statement or expression.
        /// </summary>
        public UInt32? ColumnNumberEnd
        {
            get
            {
                int hr = _line.get_columnNumberEnd(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the section number of the code generated for the statement or expression.
        /// The meaning of this value depends on the code generator.
        /// </summary>
        public UInt32? AddressSection
        {
            get
            {
                int hr = _line.get_addressSection(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the offset of the first byte of generated code in the section.
        /// </summary>
        public UInt32? AddressOffset
        {
            get
            {
                int hr = _line.get_addressOffset(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the relative offset of the first byte of the generated code for the statement or expression.
        /// </summary>
        public UInt32? RelativeVirtualAddress
        {
            get
            {
                int hr = _line.get_relativeVirtualAddress(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the virtual address of the first byte of the generated code for the statement or expression.
        /// </summary>
        public UInt64? VirtualAddress
        {
            get
            {
                int hr = _line.get_virtualAddress(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the length of the generated code block.
        /// </summary>
        /// <remarks>This property can return zero. Multiple statements and expressions may map to the same address.</remarks>
        public UInt32? Length
        {
            get
            {
                int hr = _line.get_length(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the source file ID for this line number element.
        /// </summary>
        public UInt32? SourceFileId
        {
            get
            {
                int hr = _line.get_sourceFileId(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this statement represents a statement (true) or an expression (false).
        /// </summary>
        /// <remarks>If this value is true, the range identifies a statement and the address range should expand to the end of the statement.</remarks>
        public Boolean? IsStatement
        {
            get
            {
                int hr = _line.get_statement(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets the compiland ID for this line number element.
        /// </summary>
        public UInt32? CompilandId
        {
            get
            {
                int hr = _line.get_compilandId(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public override IDiaLineNumber ComObject
        {
            get { return _line; }
        }

        /// <summary>
        /// Hidden from the debugger's member list; it feeds only the DebuggerDisplay text.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private String DebugDisplay
        {
            get
            {
                // The source file is read once into a local, so only one wrapper is made and only
                // one native call is spent.
                var sourceFile = SourceFile;
                var file = sourceFile != null ? sourceFile.FileName : null;
                var start = LineNumberStart;
                var column = ColumnNumberStart;

                // Both a null and an empty name fall back to the placeholder text.
                if (String.IsNullOrEmpty(file))
                {
                    file = "Unknown Source File";
                }

                // Missing line or column values format as empty, for example Unknown Source
                // File(,) when all three are absent.
                return String.Format("{0}({1},{2})", file, start, column);
            }
        }
    }
}

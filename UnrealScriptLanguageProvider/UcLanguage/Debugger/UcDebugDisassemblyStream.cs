/*
 * Turns the bytecode of one script function in the debugged process into rows for the debugger's
 * disassembly window. ProcessStream reads CodeSize bytes at CodeAddress through the debugger
 * interface once. It then walks them token by token, building one DisassemblyData row per token
 * with its offset, opcode name, decoded operands and an indent that follows open call and control
 * levels. A final pass fills each row's code bytes from the gap to the next row. GetSize triggers
 * this work, while Read and Seek only use the cached rows and the shared _index cursor, so they
 * need GetSize to have run first.
 */
using System;
using System.Collections.Generic;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
    /// <summary>
    /// One instance holds one listing and one read cursor. The rows are built on the first GetSize
    /// and kept for the life of the object, so the memory of the frame is read at most once per
    /// stream.
    /// </summary>
    class UcDebugDisassemblyStream : IDebugDisassemblyStream2
    {
        #region Fields

        /// <summary>
        /// Bytes read from the debugged process, trimmed to the count ReadMemory reported. Every
        /// dwByteOffset stored in a row indexes into this array, which the final pass of
        /// ProcessStream relies on when it slices out each row's code bytes.
        /// </summary>
        private byte[] _rawData;
        /// <summary>
        /// Decoded rows in byte order, one per token, and null until ProcessStream runs. The
        /// elements are nullable, but every Add in ProcessStream passes a filled struct, so rows
        /// built here always take the HasValue branch in the final pass and in Read.
        /// </summary>
        private List<DisassemblyData?> _data;
        /// <summary>
        /// Row index, not byte offset, where the next Read starts. Read advances it by the rows it
        /// copied and Seek sets it from the requested start, clamped into the list.
        /// </summary>
        private int _index;

        #endregion

        #region Properties

        /// <summary>
        /// Scope the stream was created for; it is stored only so GetScope can hand it back and
        /// plays no part in decoding.
        /// </summary>
        private enum_DISASSEMBLY_STREAM_SCOPE Scope { get; set; }

        /// <summary>
        /// Frame whose code is listed: CodeAddress and CodeSize choose the bytes to read, and
        /// CurrentPosition decides which DebugInfo rows are flagged as the active instruction.
        /// </summary>
        private UcDebugStackFrameContext CodeContext { get; set; }
        /// <summary>
        /// Connection to the debugged process; only ReadMemory is used, and only once, when
        /// ProcessStream first needs the bytes.
        /// </summary>
        private UcWtInterface DebuggerInterface { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores its arguments. No memory is read until GetSize triggers ProcessStream, so
        /// creating a stream that is never shown costs no read of the target process.
        /// </summary>
        public UcDebugDisassemblyStream(enum_DISASSEMBLY_STREAM_SCOPE scope, UcDebugStackFrameContext codeContext, UcWtInterface debuggerInterface)
        {
            Scope = scope;
            CodeContext = codeContext;
            DebuggerInterface = debuggerInterface;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds _data from the function's bytes on the first call and does nothing on later
        /// calls. Decoding is strictly linear: each case consumes the opcode and all inline operand
        /// bytes it knows of, so i lands on the next opcode byte, and the depth kept in exitStack
        /// becomes the number of leading spaces in most opcode names.
        /// </summary>
        private void ProcessStream()
        {
            // Once built, the rows are reused, so repeated GetSize calls return the same count and
            // Read sees the same rows.
            if (_data != null)
            {
                // Returning here also skips the memory read, because _rawData is only filled on
                // the path below.
                return;
            }

            // _rawData is lazily loaded
            if (_rawData == null)
            {
                // CodeSize bytes starting at CodeAddress; a CodeSize of zero gives an empty
                // buffer, the while loop never runs and the listing has no rows.
                byte[] buffer = new byte[CodeContext.CodeSize];
                // ReadMemory reports how many bytes it actually filled; a short read is kept and
                // listed as far as it goes rather than being treated as a failure.
                int read = DebuggerInterface.ReadMemory(CodeContext.CodeAddress, buffer);
                // A full read keeps the buffer as it is, so no copy is made in the common case.
                if (read == buffer.Length)
                {
                    _rawData = buffer;
                }
                else
                {
                    // A short read copies only the filled prefix, so _rawData.Length is the number
                    // of valid bytes and the decoder never walks into the unfilled tail. Example:
                    // 64 bytes requested and 40 read give a 40-byte array holding buffer[0]
                    // through buffer[39], and decoding stops at offset 40 or earlier.
                    _rawData = new byte[read];
                    Array.Copy(buffer, _rawData, read);
                }
            }

            // The list is assigned before decoding starts, and the early return above will not
            // retry.
            _data = new List<DisassemblyData?>();
            // Byte offset of the token being decoded; each case moves it past the opcode and every
            // operand byte it reads, so it is always the start of the next token when the loop
            // tests it.
            int i = 0;
            // Open nesting levels. Return, JumpIfNot, Assert, Case, GotoLabel, MetaCast,
            // VirtualFunction, FinalFunction and GlobalFunction push an entry, Nothing and
            // EndFunctionParms pop one, and the count sets how many spaces precede most opcode
            // names.
            Stack<ExprToken> exitStack = new Stack<ExprToken>();

            // Every iteration adds exactly one row and advances i by at least one byte, so the
            // loop always terminates. BitConverter reads throw ArgumentException when fewer bytes
            // remain than the operand needs, so a truncated trailing instruction ends the listing
            // before its row.
            while (i < _rawData.Length)
            {
                // The byte is cast without a range check; a value that names no ExprToken member
                // still produces a token value and is handled by the default case.
                ExprToken token = (ExprToken)_rawData[i];

                // Every case reads all of its operands before calling Add, so a failed read leaves
                // no half-built row for the token where decoding stopped.
                try
                {
                // The cases come in three shapes: one-byte tokens that show their own byte as code
                // bytes, tokens with inline operands that show decoded operands, and native
                // operator tokens with neither operands nor indent.
                switch (token)
                {
                    // Opcode plus an 8-byte operand read by BitConverter in the machine's byte
                    // order, 9 bytes in all. The operand is printed with at least eight hex
                    // digits, e.g. 0x1A2B becomes 00001A2B.
                    case ExprToken.LocalVariable:
                        {
                            // offset keeps the opcode's position for the row, because i is moved
                            // past the operand before the row is built.
                            int offset = i;
                            i++;
                            long operand = BitConverter.ToInt64(_rawData, i);
                            // After this step i points one byte past the 8-byte operand, e.g. an
                            // opcode at 0x20 leaves i at 0x29.
                            i += sizeof(long);

                            // No code bytes are set here; the final pass fills them from the
                            // distance to the next row, so this row shows all 9 bytes unless it is
                            // the last row of the listing.
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // Same 9-byte layout and hex display as LocalVariable, without any change to
                    // nesting.
                    case ExprToken.InstanceVariable:
                        {
                            int offset = i;
                            i++;
                            long operand = BitConverter.ToInt64(_rawData, i);
                            i += sizeof(long);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break; 
                        }
                    // Same layout again. A negative operand prints as sixteen hex digits, because
                    // X8 sets a minimum width for a long rather than a limit: -1 appears as
                    // FFFFFFFFFFFFFFFF.
                    case ExprToken.DefaultVariable:
                        {
                            int offset = i;
                            i++;
                            long operand = BitConverter.ToInt64(_rawData, i);
                            i += sizeof(long);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break; 
                        }
                    // One-byte token that opens a level. Its own row is built at the current
                    // depth, and only the tokens after it are indented one more space.
                    case ExprToken.Return:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            // Pushed after Add so the Return line itself keeps the outer indent.
                            exitStack.Push(ExprToken.Return);
                            i++;

                            break;
                        }
                    // Opcode plus a 2-byte operand, 3 bytes in all. The ushort is padded to eight
                    // hex digits, e.g. 0x0123 shows as 00000123.
                    case ExprToken.Jump:
                        {
                            int offset = i;
                            i++;
                            ushort operand = BitConverter.ToUInt16(_rawData, i);
                            i += sizeof(ushort);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // Same 3-byte layout as Jump, but it also opens a level, so the tokens that
                    // follow are indented until a Nothing or EndFunctionParms pops it.
                    case ExprToken.JumpIfNot:
                        {
                            int offset = i;
                            i++;
                            ushort operand = BitConverter.ToUInt16(_rawData, i);
                            i += sizeof(ushort);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            // The push comes after the row is added, so the JumpIfNot line itself
                            // is not indented by its own level.
                            exitStack.Push(ExprToken.JumpIfNot);
                            break;
                        }
                    // One-byte token with no operands and no effect on nesting; decoding continues
                    // past it.
                    case ExprToken.Stop:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            i++;
                            break;
                        }
                    // Opcode, a 2-byte value and a 1-byte flag, 4 bytes in all, shown as e.g.
                    // "120, True". The flag reads as True for any nonzero byte, since
                    // BitConverter.ToBoolean only tests for zero.
                    case ExprToken.Assert:
                        {
                            int offset = i;
                            i++;
                            ushort line = BitConverter.ToUInt16(_rawData, i);
                            i += sizeof(ushort);
                            bool someBool = BitConverter.ToBoolean(_rawData, i);
                            i++;

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0}, {1}", line, someBool),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            // Opens a level after the row, so the tokens that follow Assert are
                            // indented one more step.
                            exitStack.Push(ExprToken.Assert);
                            break;
                        }
                    // Same 3 bytes as Jump, but the operand is shown in decimal rather than hex,
                    // e.g. 0x0040 appears as 64; it then opens a level.
                    case ExprToken.Case:
                        {
                            int offset = i;
                            i++;
                            ushort operand = BitConverter.ToUInt16(_rawData, i);
                            i += sizeof(ushort);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            exitStack.Push(ExprToken.Case);
                            break;
                        }
                    // One-byte token that closes the innermost open level. The row is built before
                    // the pop, so the Nothing line lines up with the tokens inside the level it
                    // ends.
                    case ExprToken.Nothing:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            // The count check keeps an unmatched Nothing from calling Pop on an
                            // empty stack, which would throw InvalidOperationException and end
                            // decoding; unmatched closes simply leave the depth at zero.
                            if (exitStack.Count > 0)
                            {
                                exitStack.Pop();
                            }

                            i++;
                            break;
                        }
                    // One-byte token that opens a level after its own row, the same way Return
                    // does.
                    case ExprToken.GotoLabel:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            exitStack.Push(ExprToken.GotoLabel);
                            i++;
                            break;
                        }
                    // One-byte token; Let does not push, so the tokens that follow it are decoded
                    // at the same indent.
                    case ExprToken.Let:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            i++;
                            break;
                        }
                    // One-byte token decoded without reading operands; the bytes after it are
                    // decoded as tokens of their own.
                    case ExprToken.DynArrayElement:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // One-byte token with no operands read here and no nesting change.
                    case ExprToken.New:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // One-byte token; like the others in this shape it shows its own byte as code
                    // bytes until the final pass replaces them with the span to the next row.
                    case ExprToken.ClassContext:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // Opcode plus an 8-byte operand, 9 bytes, printed in hex; it then opens a
                    // level, so the following tokens are indented one more space.
                    case ExprToken.MetaCast:
                        {
                            int offset = i;
                            i++;
                            long operand = BitConverter.ToInt64(_rawData, i);
                            i += sizeof(long);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            exitStack.Push(ExprToken.FinalFunction);
                            break;
                        }
                    // One-byte token with no operands and no nesting change.
                    case ExprToken.LetBool:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            i++;
                            break;
                        }
                    // Closes the innermost level exactly like Nothing: the row takes the current
                    // indent, then the guarded pop lowers it for what follows. Example:
                    // FinalFunction at depth 0, an IntConst at depth 1, then EndFunctionParms also
                    // at depth 1, after which the depth is back to 0.
                    case ExprToken.EndFunctionParms:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            if (exitStack.Count > 0)
                            {
                                exitStack.Pop();
                            }

                            i++;
                            break;
                        }
                    // One-byte token with no operands.
                    case ExprToken.Self:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // One-byte token; no operand bytes are read for it here.
                    case ExprToken.Context:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // One-byte token with no operands and no nesting change.
                    case ExprToken.ArrayElement:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // Opcode plus two 4-byte ints, 9 bytes, shown in decimal as a pair without a
                    // space, e.g. "(12,0)". It opens a level that lasts until a Nothing or
                    // EndFunctionParms pops it.
                    case ExprToken.VirtualFunction:
                        {
                            int offset = i;
                            i++;
                            int operand1 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);
                            int operand2 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("({0},{1})", operand1, operand2),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            exitStack.Push(ExprToken.VirtualFunction);
                            break;
                        }
                    // Opcode plus one 8-byte operand, 9 bytes, printed in hex; it opens a level
                    // for the tokens that follow until a Nothing or EndFunctionParms.
                    case ExprToken.FinalFunction:
                        {
                            int offset = i;
                            i++;
                            long operand1 = BitConverter.ToInt64(_rawData, i);
                            i += sizeof(long);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand1),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            exitStack.Push(ExprToken.FinalFunction);
                            break;
                        }
                    // Opcode plus a 4-byte int, 5 bytes. It is shown with at least eight hex
                    // digits, so 255 appears as 000000FF and -1 as FFFFFFFF.
                    case ExprToken.IntConst:
                        {
                            int offset = i;
                            i++;
                            int operand = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // Opcode plus a 4-byte float, 5 bytes. The value is printed with default
                    // formatting for the current culture, e.g. 1.5, so the decimal separator can
                    // vary between machines.
                    case ExprToken.FloatConst:
                        {
                            int offset = i;
                            i++;
                            float operand = BitConverter.ToSingle(_rawData, i);
                            i += sizeof(float);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    case ExprToken.ObjectConst:
                        {
                            int offset = i;
                            i++;
                            ulong operand = BitConverter.ToUInt64(_rawData, i);
                            i += sizeof(int);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // Opcode plus two 4-byte ints, 9 bytes, shown in decimal as a pair with a
                    // space after the comma, e.g. "(5, 0)".
                    case ExprToken.NameConst:
                        {
                            int offset = i;
                            i++;
                            int operand1 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);
                            int operand2 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("({0}, {1})", operand1, operand2),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // Opcode plus one raw byte, 2 bytes; the operand is shown in decimal, e.g.
                    // 0x10 as 16.
                    case ExprToken.ByteConst:
                        {
                            int offset = i;
                            i++;
                            byte operand = _rawData[i];
                            i++;

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // These four constants carry their value in the opcode itself, so each takes
                    // exactly one byte and shows an empty operand field.
                    case ExprToken.IntZero:
                    case ExprToken.IntOne:
                    case ExprToken.True:
                    case ExprToken.False:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            i++;
                            break;
                        }
                    // One-byte token with no operands; it shares the row layout of the constants
                    // above.
                    case ExprToken.NoObject:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            i++;
                            break;
                        }
                    // Same 2-byte layout as ByteConst, with the operand shown in decimal; unlike
                    // IntConst it is not hex-formatted.
                    case ExprToken.IntConstByte:
                        {
                            int offset = i;
                            i++;
                            byte operand = _rawData[i];
                            i++;

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            break;
                        }
                    // Opcode plus an 8-byte unsigned operand, 9 bytes, shown as at least eight hex
                    // digits.
                    case ExprToken.DynamicCast:
                        {
                            int offset = i;
                            i++;
                            ulong operand = BitConverter.ToUInt64(_rawData, i);
                            i += sizeof(ulong);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // Same 9-byte layout and hex display as DynamicCast.
                    case ExprToken.StructCmpEq:
                        {
                            int offset = i;
                            i++;
                            ulong operand = BitConverter.ToUInt64(_rawData, i);
                            i += sizeof(ulong);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // Same 9-byte layout as StructCmpEq, with no nesting change.
                    case ExprToken.StructCmpNe:
                        {
                            int offset = i;
                            i++;
                            ulong operand = BitConverter.ToUInt64(_rawData, i);
                            i += sizeof(ulong);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0:X8}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // One-byte token with no operands.
                    case ExprToken.DynArrayLength:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            i++;
                            break;
                        }
                    // Same 9-byte layout and pair display as VirtualFunction, e.g. "(7,0)"; it
                    // opens a level for the tokens that follow.
                    case ExprToken.GlobalFunction:
                        {
                            int offset = i;
                            i++;
                            int operand1 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);
                            int operand2 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("({0},{1})", operand1, operand2),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            // Pushed after Add, so the GlobalFunction line stays at the outer
                            // indent and only what follows is indented.
                            exitStack.Push(ExprToken.GlobalFunction);
                            break;
                        }
                    // Opcode plus one cast byte, 2 bytes. The byte is shown by its CastToken name,
                    // e.g. 0x3A as ByteToInt; a byte with no member prints as its decimal value,
                    // e.g. 0x10 as 16.
                    case ExprToken.PrimitiveCast:
                        {
                            int offset = i;
                            i++;
                            CastToken operand = (CastToken)_rawData[i];
                            i++;

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0}", operand),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            break;
                        }
                    // Delegate comparisons: one byte each, no operands and no nesting change.
                    case ExprToken.EqualEqual_DelDel:
                    case ExprToken.NotEqual_DelDel:
                    case ExprToken.EqualEqual_DelFunc:
                    case ExprToken.NotEqual_DelFunc:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            i++;
                            break;
                        }
                    // One-byte token with an empty operand field.
                    case ExprToken.EmptyDelegate:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            i++;
                            break;
                        }
                    // Opcode, three 4-byte ints and one kind byte, 14 bytes in all. The row shows
                    // the second and third ints and the kind's DebugInfo name, e.g. "0, 37, Let".
                    case ExprToken.DebugInfo:
                        {
                            int offset = i;
                            i++;
                            int operand1 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);
                            int operand2 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);
                            int operand3 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);
                            // A kind byte outside the DebugInfo enum still casts and prints as its
                            // decimal value.
                            DebugInfo operand4 = (DebugInfo)_rawData[i];
                            i++;

                            // The row is flagged active when the third int equals the frame's
                            // CurrentPosition, which marks where execution stands; e.g. with
                            // CurrentPosition 37 only rows whose third int is 37 get
                            // DF_INSTRUCTION_ACTIVE, and any other value leaves the flags at zero.
                            enum_DISASSEMBLY_FLAGS flags = (enum_DISASSEMBLY_FLAGS)0;
                            if (operand3 == CodeContext.CurrentPosition)
                            {
                                flags |= enum_DISASSEMBLY_FLAGS.DF_INSTRUCTION_ACTIVE;
                            }

                            // This row carries DSF_FLAGS, and its opcode has no indent, so
                            // DebugInfo lines stay flush left whatever the depth.
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0}, {1}, {2}", operand2, operand3, operand4),
                                dwFlags = flags,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_FLAGS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            break;
                        }
                    // Opcode, a 1-byte flag, an 8-byte value and two 4-byte ints, 18 bytes in all,
                    // shown as e.g. "False, 0000ABCD, (3, 0)". The opcode is not indented.
                    case ExprToken.DelegateFunction:
                        {
                            int offset = i;
                            i++;
                            bool operandBool = BitConverter.ToBoolean(_rawData, i);
                            i++;
                            ulong operand1 = BitConverter.ToUInt64(_rawData, i);
                            i += sizeof(ulong);
                            int operand2 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);
                            int operand3 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("{0}, {1:X8}, ({2}, {3})", operandBool, operand1, operand2, operand3),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // Opcode, two 4-byte ints and an 8-byte value, 17 bytes, shown as e.g. "(2,0)
                    // 0000ABCD"; no indent and no nesting change.
                    case ExprToken.DelegateProperty:
                        {
                            int offset = i;
                            i++;
                            int operand1 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);
                            int operand2 = BitConverter.ToInt32(_rawData, i);
                            i += sizeof(int);
                            ulong operand3 = BitConverter.ToUInt64(_rawData, i);
                            i += sizeof(ulong);

                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = offset.ToString("X8"),
                                bstrOpcode = token.ToString(),
                                dwByteOffset = (uint)offset,
                                bstrOperands = String.Format("({0},{1}) {2:X8}", operand1, operand2, operand3),
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            break;
                        }
                    // One-byte token with no operands.
                    case ExprToken.LetDelegate:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // Decoding does not stop at this token, so any bytes after it within the bytes
                    // read are still listed.
                    case ExprToken.EndOfScript:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // One-byte token; no operand bytes are read for it here.
                    case ExprToken.DynArrayAdd:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // One-byte token with no operands and no nesting change.
                    case ExprToken.DynArrayAddItem:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // One-byte token, handled the same way as DynArrayAddItem.
                    case ExprToken.DynArrayRemoveItem:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // One-byte token with an empty operand field.
                    case ExprToken.DynArrayInsertItem:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // One-byte token; it does not push, so what follows keeps the current indent.
                    case ExprToken.DynArrayIterator:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = new string(' ', exitStack.Count) + token.ToString(),
                                dwByteOffset = (uint)i,
                                bstrOperands = String.Empty,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });
                            i++;
                            break;
                        }
                    // Native operators and math functions: one byte each, shown without indent and
                    // without an operands field, so DSF_OPERANDS is left out of dwFields; whatever
                    // follows is decoded as the next tokens.
                    case ExprToken.Not_PreBool:
                    case ExprToken.AndAnd_BoolBool:
                    case ExprToken.XorXor_BoolBool:
                    case ExprToken.OrOr_BoolBool:
                    case ExprToken.MultiplyEqual_ByteByte:
                    case ExprToken.DivideEqual_ByteByte:
                    case ExprToken.AddEqual_ByteByte:
                    case ExprToken.SubtractEqual_ByteByte:
                    case ExprToken.AddAdd_PreByte:
                    case ExprToken.SubtractSubtract_PreByte:
                    case ExprToken.AddAdd_Byte:
                    case ExprToken.SubtractSubtract_Byte:
                    case ExprToken.Complement_PreInt:
                    case ExprToken.Subtract_PreInt:
                    case ExprToken.Multiply_IntInt:
                    case ExprToken.Divide_IntInt:
                    case ExprToken.Add_IntInt:
                    case ExprToken.Subtract_IntInt:
                    case ExprToken.LessLess_IntInt:
                    case ExprToken.GreaterGreater_IntInt:
                    case ExprToken.Less_IntInt:
                    case ExprToken.Greater_IntInt:
                    case ExprToken.LessEqual_IntInt:
                    case ExprToken.GreaterEqual_IntInt:
                    case ExprToken.EqualEqual_IntInt:
                    case ExprToken.NotEqual_IntInt:
                    case ExprToken.And_IntInt:
                    case ExprToken.Xor_IntInt:
                    case ExprToken.Or_IntInt:
                    case ExprToken.MultiplyEqual_IntFloat:
                    case ExprToken.DivideEqual_IntFloat:
                    case ExprToken.AddEqual_IntInt:
                    case ExprToken.SubtractEqual_IntInt:
                    case ExprToken.AddAdd_PreInt:
                    case ExprToken.SubtractSubtract_PreInt:
                    case ExprToken.AddAdd_Int:
                    case ExprToken.SubtractSubtract_Int:
                    case ExprToken.Rand:
                    case ExprToken.Subtract_PreFloat:
                    case ExprToken.MultiplyMultiply_FloatFloat:
                    case ExprToken.Multiply_FloatFloat:
                    case ExprToken.Divide_FloatFloat:
                    case ExprToken.Percent_FloatFloat:
                    case ExprToken.Add_FloatFloat:
                    case ExprToken.Subtract_FloatFloat:
                    case ExprToken.Less_FloatFloat:
                    case ExprToken.Greater_FloatFloat:
                    case ExprToken.LessEqual_FloatFloat:
                    case ExprToken.GreaterEqual_FloatFloat:
                    case ExprToken.EqualEqual_FloatFloat:
                    case ExprToken.NotEqual_FloatFloat:
                    case ExprToken.MultiplyEqual_FloatFloat:
                    case ExprToken.DivideEqual_FloatFloat:
                    case ExprToken.AddEqual_FloatFloat:
                    case ExprToken.SubtractEqual_FloatFloat:
                    case ExprToken.Abs:
                    case ExprToken.Sin:
                    case ExprToken.Cos:
                    case ExprToken.Tan:
                    case ExprToken.Atan:
                    case ExprToken.Exp:
                    case ExprToken.Loge:
                    case ExprToken.Sqrt:
                    case ExprToken.Square:
                    case ExprToken.FRand:
                    case ExprToken.GreaterGreaterGreater_IntInt:
                    case ExprToken.MultiplyEqual_ByteFloat:
                    case ExprToken.Round:
                    case ExprToken.ComplementEqual_FloatFloat:
                    case ExprToken.EqualEqual_BoolBool:
                    case ExprToken.NotEqual_BoolBool:
                    case ExprToken.FMin:
                    case ExprToken.FMax:
                    case ExprToken.FClamp:
                    case ExprToken.Lerp:
                    case ExprToken.Min:
                    case ExprToken.Max:
                    case ExprToken.Clamp:
                    case ExprToken.Percent_IntInt:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = token.ToString(),
                                dwByteOffset = (uint)i,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            i++;
                            break;
                        }
                    // Any byte not listed above, whether an unnamed value or a named token with no
                    // case here such as Switch or StringConst, gets a row marked "?? " and
                    // consumes one byte only. An unnamed byte prints as its decimal value, e.g.
                    // 0x2B as "?? 43", and the bytes after it are decoded as tokens of their own.
                    default:
                        {
                            _data.Add(new DisassemblyData()
                            {
                                bstrAddress = i.ToString("X8"),
                                bstrCodeBytes = _rawData[i].ToString("X2"),
                                bstrOpcode = "?? " + token.ToString(),
                                dwByteOffset = (uint)i,
                                dwFields = enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET
                            });

                            i++;
                            break;
                        }
                }
                }
                catch (ArgumentException)
                {
                    // An operand runs past the end of the bytes read, so the listing stops before
                    // that token.
                    break;
                }
            }

            // Final pass over the finished rows. It rewrites each address from its byte offset
            // and, for every row but the last, sets the code bytes to the full span up to the next
            // row's offset, replacing the single byte some cases stored.
            for (int j = 0; j < _data.Count; j++)
            {
                if (_data[j].HasValue)
                {
                    DisassemblyData currentLine = _data[j].Value;

                    // Rebuilds the eight-digit hex address from dwByteOffset, so every row has an
                    // address and the DSF_ADDRESS bit, whatever its case set.
                    currentLine.bstrAddress = currentLine.dwByteOffset.ToString("X8");
                    currentLine.dwFields |= enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS;

                    // The last row has no successor, so it keeps what its case gave it: its own
                    // byte for one-byte tokens and no code bytes for tokens with operands.
                    if (j < _data.Count - 1 && _data[j + 1].HasValue)
                    {
                        // Offsets rise from row to row, so the difference is the token's length in
                        // bytes; e.g. an IntConst at 0x10 followed by a row at 0x15 spans 5 bytes.
                        uint byteLength = _data[j + 1].Value.dwByteOffset - currentLine.dwByteOffset;
                        if (byteLength > 0)
                        {
                            // BitConverter.ToString joins the bytes with dashes, e.g.
                            // "1D-FF-00-00-00", and the Replace below turns that into "1D FF 00 00
                            // 00".
                            currentLine.bstrCodeBytes = BitConverter.ToString(_rawData, (int)currentLine.dwByteOffset, (int)byteLength);
                            currentLine.bstrCodeBytes =
                                currentLine.bstrCodeBytes.Replace('-', ' ');
                            // Set here because operand-bearing rows were built without
                            // DSF_CODEBYTES, so without this bit their new code bytes would not be
                            // shown.
                            currentLine.dwFields |= enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES;
                        }
                    }

                    // DisassemblyData is a value type, as Nullable<T> requires, so currentLine is
                    // a copy and must be written back or every change above is lost.
                    _data[j] = currentLine;
                }
            }
        }

        #endregion

        #region Implementation of IDebugDisassemblyStream2

        /// <summary>
        /// Mapping a code location id to a code context is not offered; the out value is null and
        /// E_NOTIMPL tells the caller.
        /// </summary>
        public int GetCodeContext(ulong uCodeLocationId, out IDebugCodeContext2 ppCodeContext)
        {
            ppCodeContext = null;
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Code contexts are not mapped to location ids; the id is set to 0 and E_NOTIMPL is
        /// returned.
        /// </summary>
        public int GetCodeLocationId(IDebugCodeContext2 pCodeContext, out ulong puCodeLocationId)
        {
            puCodeLocationId = 0;
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// No current-location id is reported; the active row is marked by the DebugInfo flag set
        /// in ProcessStream instead.
        /// </summary>
        public int GetCurrentLocation(out ulong puCodeLocationId)
        {
            puCodeLocationId = 0;
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// No source document is linked to this listing; the out value is null.
        /// </summary>
        public int GetDocument(string bstrDocumentUrl, out IDebugDocument2 ppDocument)
        {
            ppDocument = null;
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Writes the stored Scope into the first element of the caller's array; a null or empty
        /// array gets E_INVALIDARG and nothing is written.
        /// </summary>
        public int GetScope(enum_DISASSEMBLY_STREAM_SCOPE[] pdwScope)
        {
            if (pdwScope == null || pdwScope.Length == 0)
            {
                return VSConstants.E_INVALIDARG;
            }
            pdwScope[0] = Scope;

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Builds the listing through ProcessStream, so the count returned is the same row count
        /// that Read and Seek work against. The count is rows, not bytes: a 14-byte DebugInfo
        /// counts as one row.
        /// </summary>
        public int GetSize(out ulong pnSize)
        {
            ProcessStream();

            if (_data != null)
            {
                // pnSize is the number of rows; for a CodeSize of zero it is 0 with S_OK.
                pnSize = (ulong)_data.Count;
                return VSConstants.S_OK;
            }

            pnSize = 0;
            return VSConstants.E_FAIL;
        }

        /// <summary>
        /// Copies up to dwInstructions rows, starting at _index, into prgDisassembly from element
        /// 0, and moves _index past them. It reads _data directly, so GetSize must have built the
        /// list first. Example: 10 rows, _index 8 and dwInstructions 5 give rows 8 and 9,
        /// pdwInstructionsRead 2 and _index 10; the next call reads none and returns S_FALSE.
        /// </summary>
        public int Read(uint dwInstructions, enum_DISASSEMBLY_STREAM_FIELDS dwFields, out uint pdwInstructionsRead, DisassemblyData[] prgDisassembly)
        {
            pdwInstructionsRead = 0;
            for (int i = 0; i < dwInstructions; i++)
            {
                // Stops at the end of the list rather than failing; the rows already copied still
                // count.
                if (i + _index >= _data.Count)
                {
                    break;
                }

                // A missing row would be handed out as an empty DisassemblyData, so the output
                // array has no gaps up to pdwInstructionsRead.
                if (_data[i + _index].HasValue)
                {
                    // The row already holds the fields chosen during decoding; dwFields from the
                    // caller does not filter them.
                    prgDisassembly[i] = _data[i + _index].Value;
                }
                else
                {
                    prgDisassembly[i] = new DisassemblyData();
                }

                pdwInstructionsRead++;
            }
            // The cursor moves by the rows actually copied, so a short read at the end leaves
            // _index equal to the row count.
            _index += (int)pdwInstructionsRead;

            // S_FALSE signals the end of the listing only when rows were asked for and none
            // remained; a request for zero rows returns S_OK.
            if (pdwInstructionsRead == 0 && dwInstructions > 0)
            {
                return VSConstants.S_FALSE;
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Positions the Read cursor. Only a start-relative seek is handled, where iInstructions is
        /// a row index from the beginning; other start points return E_NOTIMPL without moving the
        /// cursor, and it uses _data, so GetSize must have run first.
        /// </summary>
        public int Seek(enum_SEEK_START dwSeekStart, IDebugCodeContext2 pCodeContext, ulong uCodeLocationId, long iInstructions)
        {
            int offset = 0;

            switch (dwSeekStart)
            {
                case enum_SEEK_START.SEEK_START_BEGIN:
                    {
                        // The long is cast to int, so only row indexes that fit in an int are
                        // meaningful.
                        offset = (int)iInstructions;
                        break;
                    }
                case enum_SEEK_START.SEEK_START_CODECONTEXT:
                    {
                        // No mapping from code contexts to rows exists, so this start point is
                        // refused.
                        return VSConstants.E_NOTIMPL;
                    }
                case enum_SEEK_START.SEEK_START_CODELOCID:
                    {
                        // Location ids are not assigned to rows, so seeking by id is refused as
                        // well.
                        return VSConstants.E_NOTIMPL;
                    }
                case enum_SEEK_START.SEEK_START_CURRENT:
                    {
                        // Relative seeks from the current row are not handled; the cursor stays
                        // where Read left it.
                        return VSConstants.E_NOTIMPL;
                    }
                case enum_SEEK_START.SEEK_START_END:
                    {
                        // Seeking back from the end is not handled; callers can start from the
                        // beginning with a row index instead.
                        return VSConstants.E_NOTIMPL;
                    }
                default:
                    {
                        // A start value outside the enum's named members throws rather than
                        // returning an error code.
                        throw new ArgumentException();
                    }
            }

            // The cursor is clamped into the list: a negative request starts at row 0 and one past
            // the end lands on the last row. Example: 10 rows and iInstructions 15 give _index 9,
            // while -3 gives _index 0.
            _index = offset;
            _index = Math.Max(0, _index);
            _index = Math.Min(_data.Count - 1, _index);

            // The check uses the unclamped offset, so seeking past the end still reports S_FALSE
            // even though the cursor was moved to the last row.
            if (offset >= _data.Count)
            {
                return VSConstants.S_FALSE;
            }

            return VSConstants.S_OK;
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Names for each opcode byte; ToString of a member gives the opcode text shown in a row.
        /// Gaps in the numbering, such as 0x03, 0x2B or 0x4C through 0x50, have no name, and the
        /// decoder shows those bytes as "?? " followed by the decimal value.
        /// </summary>
        private enum ExprToken
        {
            LocalVariable = 0x00,
            InstanceVariable = 0x01,
            DefaultVariable = 0x02,
            Return = 0x04,
            Switch = 0x05,
            Jump = 0x06,
            JumpIfNot = 0x07,
            Stop = 0x08,
            Assert = 0x09,
            Case = 0x0A,
            Nothing = 0x0B,
            LabelTable = 0x0C,
            GotoLabel = 0x0D,
            EatReturnValue = 0x0E,
            Let = 0x0F,
            DynArrayElement = 0x10,
            New = 0x11,
            ClassContext = 0x12,
            MetaCast = 0x13,
            LetBool = 0x14,
            EndParmValue = 0x15,
            EndFunctionParms = 0x16,
            Self = 0x17,
            Skip = 0x18,
            Context = 0x19,
            ArrayElement = 0x1A,
            VirtualFunction = 0x1B,
            FinalFunction = 0x1C,
            IntConst = 0x1D,
            FloatConst = 0x1E,
            StringConst = 0x1F,
            ObjectConst = 0x20,
            NameConst = 0x21,
            RotationConst = 0x22,
            VectorConst = 0x23,
            ByteConst = 0x24,
            IntZero = 0x25,
            IntOne = 0x26,
            True = 0x27,
            False = 0x28,
            NativeParm = 0x29,
            NoObject = 0x2A,
            IntConstByte = 0x2C,
            BoolVariable = 0x2D,
            DynamicCast = 0x2E,
            Iterator = 0x2F,
            IteratorPop = 0x30,
            IteratorNext = 0x31,
            StructCmpEq = 0x32,
            StructCmpNe = 0x33,
            UnicodeStringConst = 0x34,
            StructMember = 0x35,
            DynArrayLength = 0x36,
            GlobalFunction = 0x37,
            PrimitiveCast = 0x38,
            DynArrayInsert = 0x39,
            ReturnNothing = 0x3A,
            EqualEqual_DelDel = 0x3B,
            NotEqual_DelDel = 0x3C,
            EqualEqual_DelFunc = 0x3D,
            NotEqual_DelFunc = 0x3E,
            EmptyDelegate = 0x3F,
            DynArrayRemove = 0x40,
            DebugInfo = 0x41,
            DelegateFunction = 0x42,
            DelegateProperty = 0x43,
            LetDelegate = 0x44,
            Conditional = 0x45,
            DynArrayFind = 0x46,
            DynArrayFindStruct = 0x47,
            LocalOutVariable = 0x48,
            DefaultParmValue = 0x49,
            EmptyParmValue = 0x4A,
            InstanceDelegate = 0x4B,

            InterfaceContext = 0x51,
            InterfaceCast = 0x52,
            EndOfScript = 0x53,
            DynArrayAdd = 0x54,
            DynArrayAddItem = 0x55,
            DynArrayRemoveItem = 0x56,
            DynArrayInsertItem = 0x57,
            DynArrayIterator = 0x58,
            DynArraySort = 0x59,

            /// <summary>
            /// From this value on the members name native operators and math functions, all handled
            /// by the one-byte case with no operands.
            /// </summary>
            Not_PreBool = 0x81,                   // !
            AndAnd_BoolBool = 0x82,             // &&
            XorXor_BoolBool = 0x83,             // ^^
            OrOr_BoolBool = 0x84,               // ||
            MultiplyEqual_ByteByte = 0x85,      // *=
            DivideEqual_ByteByte = 0x86,        // /=
            AddEqual_ByteByte = 0x87,           // +=
            SubtractEqual_ByteByte = 0x88,      // -=
            AddAdd_PreByte = 0x89,              // ++
            SubtractSubtract_PreByte = 0x8A,    // --
            AddAdd_Byte = 0x8B,                 // ++
            SubtractSubtract_Byte = 0x8C,       // --
            Complement_PreInt = 0x8D,           // ~
            Subtract_PreInt = 0x8F,             // -
            Multiply_IntInt = 0x90,             // *
            Divide_IntInt = 0x91,               // /
            Add_IntInt = 0x92,                  // +
            Subtract_IntInt = 0x93,             // -
            LessLess_IntInt = 0x94,             // <<
            GreaterGreater_IntInt = 0x95,       // >>
            Less_IntInt = 0x96,                 // <
            Greater_IntInt = 0x97,              // >
            LessEqual_IntInt = 0x98,            // <=
            GreaterEqual_IntInt = 0x99,         // >=
            EqualEqual_IntInt = 0x9A,           // ==
            NotEqual_IntInt = 0x9B,             // !=
            And_IntInt = 0x9C,                  // &
            Xor_IntInt = 0x9D,                  // ^
            Or_IntInt = 0x9E,                   // |
            MultiplyEqual_IntFloat = 0x9F,      // *=
            DivideEqual_IntFloat = 0xA0,        // /=
            AddEqual_IntInt = 0xA1,             // +=
            SubtractEqual_IntInt = 0xA2,        // -=
            AddAdd_PreInt = 0xA3,               // ++
            SubtractSubtract_PreInt = 0xA4,     // --
            AddAdd_Int = 0xA5,                  // ++
            SubtractSubtract_Int = 0xA6,        // --
            Rand = 0xA7,                        // rand
            Subtract_PreFloat = 0xA9,           // -
            MultiplyMultiply_FloatFloat = 0xAA, // **
            Multiply_FloatFloat = 0xAB,         // *
            Divide_FloatFloat = 0xAC,           // /
            Percent_FloatFloat = 0xAD,          // %
            Add_FloatFloat = 0xAE,              // +
            Subtract_FloatFloat = 0xAF,         // -
            Less_FloatFloat = 0xB0,             // <
            Greater_FloatFloat = 0xB1,          // >
            LessEqual_FloatFloat = 0xB2,        // <=
            GreaterEqual_FloatFloat = 0xB3,     // >=
            EqualEqual_FloatFloat = 0xB4,       // ==
            NotEqual_FloatFloat = 0xB5,         // !=
            MultiplyEqual_FloatFloat = 0xB6,    // *=
            DivideEqual_FloatFloat = 0xB7,      // /=
            AddEqual_FloatFloat = 0xB8,         // +=
            SubtractEqual_FloatFloat = 0xB9,    // -=
            Abs = 0xBA,                         // Abs
            Sin = 0xBB,                         // Sin
            Cos = 0xBC,                         // Cos
            Tan = 0xBD,                         // Tan
            Atan = 0xBE,                        // Atan
            Exp = 0xBF,                         // Exp
            Loge = 0xC0,                        // Loge
            Sqrt = 0xC1,                        // Sqrt
            Square = 0xC2,                      // Square
            FRand = 0xC3,                       // FRand
            GreaterGreaterGreater_IntInt = 0xC4,// >>>
            MultiplyEqual_ByteFloat = 0xC6,     // *=
            Round = 0xC7,                       // Round
            ComplementEqual_FloatFloat = 0xD2,  // ~=
            EqualEqual_BoolBool = 0xF2,         // ==
            NotEqual_BoolBool = 0xF3,           // !=
            FMin = 0xF4,                        // FMin
            FMax = 0xF5,                        // FMax
            FClamp = 0xF6,                      // FClamp
            Lerp = 0xF7,                        // Lerp
            Min = 0xF9,                         // Min
            Max = 0xFA,                         // Max
            Clamp = 0xFB,                       // Clamp
            Percent_IntInt = 0xFD,              // %
        }

        /// <summary>
        /// Names for the byte that follows a PrimitiveCast opcode; ToString of a member gives the
        /// operand text, and a byte with no member prints as its number.
        /// </summary>
        private enum CastToken
        {
            InterfaceToObject = 0x36,       // interface to object
            InterfaceToString = 0x37,       // interface to string
            InterfaceToBool = 0x38,         // interface to bool
            RotatorToVector = 0x39,         // rotator to vector
            ByteToInt = 0x3A,               // byte to int
            ByteToBool = 0x3B,              // byte to bool
            ByteToFloat = 0x3C,             // byte to float
            IntToByte = 0x3D,               // int to byte
            IntToBool = 0x3E,               // int to bool
            IntToFloat = 0x3F,              // int to float
            BoolToByte = 0x40,              // bool to byte
            BoolToInt = 0x41,               // bool to int
            BoolToFloat = 0x42,             // bool to float
            FloatToByte = 0x43,             // float to byte
            FloatToInt = 0x44,              // float to int
            FloatToBool = 0x45,             // float to bool
            ObjectToInterface = 0x46,       // object to interface
            ObjectToBool = 0x47,            // object to bool
            NameToBool = 0x48,              // name to bool
            StringToByte = 0x49,            // string to byte
            StringToInt = 0x4A,             // string to int
            StringToBool = 0x4B,            // string to bool
            StringToFloat = 0x4C,           // string to float
            StringToVector = 0x4D,          // string to vector
            StringToRotator = 0x4E,         // string to rotator
            VectorToBool = 0x4F,            // vector to bool 
            VectorToRotator = 0x50,         // vector to rotator
            RotatorToBool = 0x51,           // rotator to bool
            ByteToString = 0x52,            // byte to string
            IntToString = 0x53,             // int to string
            BoolToString = 0x54,            // bool to string
            FloatToString = 0x55,           // float to string
            ObjectToString = 0x56,          // object to string
            NameToString = 0x57,            // name to string
            VectorToString = 0x58,          // vector to string
            RotatorToString = 0x59,         // rotator to string
            DelegateToString = 0x5A,        // delegate to string

            StringToName = 0x60,            // string to name

            Max = 0xFF,
        }

        /// <summary>
        /// Names for the last byte of a DebugInfo token, shown as its third displayed operand; the
        /// values are grouped by kind in steps of 0x10.
        /// </summary>
        private enum DebugInfo
        {
            Let = 0x00,
            SimpleIf = 0x01,
            Switch = 0x02,
            While = 0x03,
            Assert = 0x04,
            Return = 0x10,
            ReturnNothing = 0x11,
            NewStack = 0x20,
            NewStackLatent = 0x21,
            NewStackLabel = 0x22,
            NewStackState = 0x23,
            PrevStack = 0x30,
            PrevStackLatent = 0x31,
            PrevStackLabel = 0x32,
            PrevStackState = 0x33,
            EFP = 0x40,
            EFPOper = 0x41,
            EFPIter = 0x42,
            ForInit = 0x50,
            ForEval = 0x51,
            ForInc = 0x52,
            BreakLoop = 0x60,
            BreakFor = 0x61,
            BreakForEach = 0x62,
            BreakSwitch = 0x63,
            ContinueLoop = 0x70,
            ContinueForeach = 0x71,
            ContinueFor = 0x72,
        }

        #endregion
    }
}

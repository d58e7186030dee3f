/*
 * Builds a disassembly listing for the bytecode routine that CodeContext describes and serves it
 * through IDebugDisassemblyStream2. The first GetSize call runs ProcessStream, which reads the
 * routine's bytes through DebuggerInterface and decodes them token by token into DisassemblyData
 * rows. A second pass then fills each row's hex code bytes from the gap to the next row. Read
 * hands out rows from a shared cursor, _index, which Read advances and Seek resets. Both work on
 * _data, so GetSize must run before either of them. The nested enums map opcode, cast and
 * debug-info bytes to the names shown.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
    /// <summary>
    /// The constructor only stores its arguments, and no memory is read until GetSize triggers
    /// ProcessStream. The decoded rows and the read cursor live on the instance, so every caller
    /// reading the listing in sequence shares one position.
    /// </summary>
    internal class UcDebugDisassemblyStream : IDebugDisassemblyStream2
    {
        /// <summary>
        /// Bytes of the routine as read from the debuggee, trimmed to the number actually returned.
        /// Every row offset is an index into this array, and the post-pass slices it to build each
        /// row's code-byte text, so it must not change once _data is built.
        /// </summary>
        private byte[] _rawData;
        /// <summary>
        /// Decoded rows in byte order, one per token. It stays null until ProcessStream runs, and
        /// ProcessStream uses that null test to skip decoding again. Entries are nullable only by
        /// type: every row added is a constructed DisassemblyData.
        /// </summary>
        private List<DisassemblyData?> _data;
        /// <summary>
        /// Row index of the next entry Read returns. Read moves it forward by the number of rows it
        /// copies, and a seek from the beginning sets it, clamped to the last row.
        /// </summary>
        private int _index;

        /// <summary>
        /// Scope given by the creator. GetScope reports it back, and decoding does not use it.
        /// </summary>
        private enum_DISASSEMBLY_STREAM_SCOPE Scope { get; set; }
        /// <summary>
        /// Supplies the code address and byte size to read, and CurrentPosition, which decides
        /// which DebugInfo rows are flagged active.
        /// </summary>
        private UcDebugStackFrameContext CodeContext { get; set; }
        /// <summary>
        /// Source of the debuggee memory read. ReadMemory returns how many bytes it filled, which
        /// can be fewer than were asked for.
        /// </summary>
        private UcWtInterface DebuggerInterface { get; set; }

        /// <summary>
        /// Stores the three collaborators and reads nothing, so creating a stream costs nothing
        /// until a size or a read is requested.
        /// </summary>
        public UcDebugDisassemblyStream(enum_DISASSEMBLY_STREAM_SCOPE scope, UcDebugStackFrameContext codeContext, UcWtInterface debuggerInterface)
        {
            Scope = scope;
            CodeContext = codeContext;
            DebuggerInterface = debuggerInterface;
        }

        /// <summary>
        /// Decodes the routine once. It reads the bytes, then walks them with a byte cursor: each
        /// case consumes its opcode plus a fixed operand width and appends one row, and a second
        /// pass sets addresses and code bytes. A token whose operands run past the end ends the
        /// listing without a row. Example: bytes 1D 05 00 00 00 26 give an IntConst row at 0 with
        /// operand 00000005 on a little-endian machine, then an IntOne row at 5.
        /// </summary>
        private void ProcessStream()
        {
            // Once _data exists the listing is final, so later GetSize calls reuse it and do not
            // read memory again.
            if (_data != null) return;

            // The byte array is kept apart from the rows, so bytes that are already set are
            // decoded without a second memory read.
            if (_rawData == null)
            {
                var buffer = new byte[CodeContext.CodeSize];
                // Requests CodeSize bytes from CodeAddress. The returned count, not the buffer
                // length, is how many bytes are usable.
                var count = DebuggerInterface.ReadMemory(CodeContext.CodeAddress, buffer);
                if (count == buffer.Length)
                    _rawData = buffer;
                else
                {
                    // On a short read only the filled prefix is kept, so the zero-filled tail of
                    // the buffer is never decoded as tokens. Example: CodeSize 40 with 24 bytes
                    // read leaves a 24-byte array. A count of zero gives an empty array and so an
                    // empty listing.
                    _rawData = new byte[count];
                    Array.Copy(buffer, _rawData, count);
                }
            }

            _data = new List<DisassemblyData?>();
            int index = 0;
            // Nesting tracker used only for indentation: each row's opcode text gets one leading
            // space per stack entry. Return, JumpIfNot, Assert, Case, GotoLabel, MetaCast,
            // VirtualFunction, FinalFunction and GlobalFunction push, and Nothing and
            // EndFunctionParms pop. Only the depth is ever read, never the pushed values.
            var state = new Stack<ExprToken>();

            // At the top of each pass, index points at an opcode byte. Each case moves it past the
            // opcode and its operands, so the operand widths below must match the byte layout, or
            // every later row is misaligned.
            while (index < _rawData.Length)
            {
                // The cast accepts any byte value. A byte with no named member reaches the default
                // case and prints as a number.
                var token = (ExprToken)_rawData[index];
                try
                {
                switch (token)
                {
                    // A variable reference carries one 8-byte operand, read as a signed 64-bit
                    // value and shown in hex, for 9 bytes in all. The start offset is saved before
                    // advancing so that the row points at the opcode, not at the operand.
                    case ExprToken.LocalVariable:
                        var localIndex = index;
                        ++index;
                        // Throws an ArgumentException when fewer than 8 bytes follow the opcode.
                        // The catch below turns that into the end of the listing.
                        var localVariable = BitConverter.ToInt64(_rawData, index);
                        index += 8;
                        // Rows for tokens with operands set no code bytes here; the post-pass
                        // fills them from the offset gap to the next row. dwFields lists which
                        // members the debugger reads from the row.
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = localIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)localIndex,
                            bstrOperands = string.Format("{0:X8}", localVariable), 
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // Same 9-byte layout and hex display as LocalVariable; only the opcode name
                    // differs.
                    case ExprToken.InstanceVariable:
                        var instanceIndex = index;
                        ++index;
                        var instanceVariable = BitConverter.ToInt64(_rawData, index);
                        index += 8;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = instanceIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)instanceIndex,
                            bstrOperands = string.Format("{0:X8}", instanceVariable),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // Also 9 bytes: the opcode plus one signed 64-bit operand shown in hex.
                    case ExprToken.DefaultVariable:
                        var defaultIndex = index;
                        ++index;
                        var defaultVariable = BitConverter.ToInt64(_rawData, index);
                        index += 8;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = defaultIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)defaultIndex,
                            bstrOperands = string.Format("{0:X8}", defaultVariable),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // Return has no inline operands, so its single opcode byte is shown as its
                    // code bytes and the index advances by one.
                    case ExprToken.Return:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        // Pushed after the row is added, so the Return line keeps the current
                        // depth and only the rows after it are indented.
                        state.Push(ExprToken.Return);
                        ++index;
                        break;

                    // Jump carries a 2-byte unsigned offset, 3 bytes in all, and leaves the
                    // nesting depth unchanged.
                    case ExprToken.Jump:
                        {
                            var jumpIndex = index;
                            ++index;
                            // Read in machine byte order and printed as 8 hex digits, so an offset
                            // of 0x42 shows as 00000042.
                            var codeOffset1 = BitConverter.ToUInt16(_rawData, index);
                            index += 2;
                            _data.Add(new DisassemblyData
                            {
                                bstrAddress = jumpIndex.ToString("X8"),
                                bstrOpcode = new string(' ', state.Count) + token.ToString(),
                                dwByteOffset = (uint)jumpIndex,
                                bstrOperands = string.Format("{0:X8}", codeOffset1),
                                dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                            });
                        }
                        break;

                    // JumpIfNot has the same 3-byte layout and hex display as Jump but pushes a
                    // level. The rows after it stay indented until a Nothing or EndFunctionParms
                    // pops.
                    case ExprToken.JumpIfNot:
                        var ifIndex = index;
                        ++index;
                        var codeOffset2 = BitConverter.ToUInt16(_rawData, index);
                        index += 2;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = ifIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)ifIndex,
                            bstrOperands = string.Format("{0:X8}", codeOffset2),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        state.Push(ExprToken.JumpIfNot);
                        break;

                    // Single-byte token with no operands and no change in depth.
                    case ExprToken.Stop:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // Assert reads a 2-byte unsigned value and a one-byte flag, 4 bytes in all.
                    // Both are shown in decimal form, for example "120, True".
                    case ExprToken.Assert:
                        var assertIndex = index;
                        ++index;
                        var line1 = BitConverter.ToUInt16(_rawData, index);
                        index += 2;
                        // ToBoolean gives True for any nonzero byte, so a flag byte of 0x02 also
                        // shows as True.
                        var isAlways = BitConverter.ToBoolean(_rawData, index);
                        ++index;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = assertIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)assertIndex,
                            bstrOperands = string.Format("{0}, {1}", line1, isAlways),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        // Pushed after the row, like Return, so only the following rows are
                        // indented one level deeper.
                        state.Push(ExprToken.Assert);
                        break;

                    // Case carries a 2-byte offset shown in decimal, unlike the hex display of
                    // Jump, and pushes a level after its row.
                    case ExprToken.Case:
                        {
                            var caseIndex = index;
                            ++index;
                            var offset = BitConverter.ToUInt16(_rawData, index);
                            index += 2;
                            _data.Add(new DisassemblyData
                            {
                                bstrAddress = caseIndex.ToString("X8"),
                                bstrOpcode = new string(' ', state.Count) + token.ToString(),
                                dwByteOffset = (uint)caseIndex,
                                bstrOperands = string.Format("{0}", offset),
                                dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                            });
                            state.Push(ExprToken.Case);
                        }
                        break;

                    // Nothing closes one nesting level. Its own row is drawn before the pop, so it
                    // stays at the inner depth and the next row moves back out.
                    case ExprToken.Nothing:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        // Guarded because Stack.Pop throws InvalidOperationException on an empty
                        // stack. A Nothing at top level would otherwise raise it, and that
                        // exception is not caught by the handlers below.
                        if (state.Count > 0) state.Pop();
                        ++index;
                        break;

                    // GotoLabel is one byte with no operands and pushes a level after its row.
                    case ExprToken.GotoLabel:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        state.Push(ExprToken.GotoLabel);
                        ++index;
                        break;

                    // Let and the many single-byte tokens below share one row shape: the opcode
                    // byte as code bytes, empty operands, and the index advanced by one.
                    case ExprToken.Let:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // DynArrayElement, New, ClassContext, LetBool, Self, Context and ArrayElement
                    // below each decode as this same one-byte row and leave the depth alone.
                    case ExprToken.DynArrayElement:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    case ExprToken.New:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    case ExprToken.ClassContext:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // MetaCast reads one 8-byte signed operand shown in hex, 9 bytes in all.
                    case ExprToken.MetaCast:
                        {
                            var metaCastIndex = index;
                            ++index;
                            var targetClass = BitConverter.ToInt64(_rawData, index);
                            index += 8;
                            _data.Add(new DisassemblyData
                            {
                                bstrAddress = metaCastIndex.ToString("X8"),
                                bstrOpcode = new string(' ', state.Count) + token.ToString(),
                                dwByteOffset = (uint)metaCastIndex,
                                bstrOperands = string.Format("{0:X8}", targetClass),
                                dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                            });
                            // Pushes FinalFunction rather than MetaCast. Because only the stack
                            // depth is read, the effect is one extra indentation level either way.
                            state.Push(ExprToken.FinalFunction);
                        }
                        break;

                    case ExprToken.LetBool:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // EndFunctionParms closes one level, with the same draw-then-pop order as
                    // Nothing. Its own line is still indented at the inner depth.
                    case ExprToken.EndFunctionParms:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        // Same empty-stack guard as for Nothing, so a stray EndFunctionParms at
                        // depth zero is drawn and leaves the depth at zero.
                        if (state.Count > 0) state.Pop();
                        ++index;
                        break;

                    case ExprToken.Self:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    case ExprToken.Context:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    case ExprToken.ArrayElement:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // VirtualFunction reads two 4-byte signed values, 9 bytes in all, shown as
                    // "(a,b)" in decimal, then pushes a level.
                    case ExprToken.VirtualFunction:
                        {
                            var virtualIndex = index;
                            ++index;
                            // Each 4-byte read advances the cursor by exactly 4, so the second
                            // value starts at the opcode offset plus 5.
                            var stateFlag = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            var virtualFunction = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            _data.Add(new DisassemblyData
                            {
                                bstrAddress = virtualIndex.ToString("X8"),
                                bstrOpcode = new string(' ', state.Count) + token.ToString(),
                                dwByteOffset = (uint)virtualIndex,
                                bstrOperands = string.Format("({0},{1})", stateFlag, virtualFunction),
                                dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                            });
                            state.Push(ExprToken.VirtualFunction);
                        }
                        break;

                    // FinalFunction reads one 8-byte signed operand shown in hex and pushes a
                    // level. A later EndFunctionParms brings the depth back to where it was.
                    case ExprToken.FinalFunction:
                        var finalIndex = index;
                        ++index;
                        var finalFunction = BitConverter.ToInt64(_rawData, index);
                        index += 8;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = finalIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)finalIndex,
                            bstrOperands = string.Format("{0:X8}", finalFunction),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        state.Push(ExprToken.FinalFunction);
                        break;

                    // IntConst holds a 4-byte signed value printed as 8 hex digits. A negative
                    // value prints its two's-complement form, so -1 shows as FFFFFFFF.
                    case ExprToken.IntConst:
                        var intIndex = index;
                        ++index;
                        var intConst = BitConverter.ToInt32(_rawData, index);
                        index += 4;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = intIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)intIndex,
                            bstrOperands = string.Format("{0:X8}", intConst),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // FloatConst reads a 4-byte single, 5 bytes in all.
                    case ExprToken.FloatConst:
                        var floatIndex = index;
                        ++index;
                        // The value is formatted with the current culture, because string.Format
                        // is given no provider, so 1.5 can show as 1,5 on some systems.
                        var floatConst = BitConverter.ToSingle(_rawData, index);
                        index += 4;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = floatIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)floatIndex,
                            bstrOperands = string.Format("{0}", floatConst),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;
                        
                    // ObjectConst reads an unsigned 64-bit value. X8 pads to at least 8 digits but
                    // prints all 16 when the high half is nonzero.
                    case ExprToken.ObjectConst:
                        var objectIndex = index;
                        ++index;
                        var objectConst = BitConverter.ToUInt64(_rawData, index);
                        index += 8;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = objectIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)objectIndex,
                            bstrOperands = string.Format("{0:X8}", objectConst),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // NameConst reads two 4-byte signed values, 9 bytes in all, shown in decimal
                    // as "(a, b)".
                    case ExprToken.NameConst:
                        {
                            var nameIndex = index;
                            ++index;
                            var nameIndex1 = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            var nameIndex2 = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            _data.Add(new DisassemblyData
                            {
                                bstrAddress = nameIndex.ToString("X8"),
                                bstrOpcode = new string(' ', state.Count) + token.ToString(),
                                dwByteOffset = (uint)nameIndex,
                                bstrOperands = string.Format("({0}, {1})", nameIndex1, nameIndex2),
                                dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                            });
                        }
                        break;

                    // ByteConst reads its one operand byte by direct indexing, so a missing
                    // operand raises IndexOutOfRangeException rather than an ArgumentException.
                    case ExprToken.ByteConst:
                        var byteIndex = index;
                        ++index;
                        var byteConst = _rawData[index];
                        ++index;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = byteIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)byteIndex,
                            bstrOperands = string.Format("{0}", byteConst),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // These four literal tokens carry no operands and share one single-byte row.
                    case ExprToken.IntZero:
                    case ExprToken.IntOne:
                    case ExprToken.True:
                    case ExprToken.False:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // NoObject is one byte with no operands.
                    case ExprToken.NoObject:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // IntConstByte has one operand byte shown in decimal, 2 bytes in all, read by
                    // direct indexing like ByteConst.
                    case ExprToken.IntConstByte:
                        var intConstIndex = index;
                        ++index;
                        var intConstByte = _rawData[index];
                        ++index;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = intConstIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)intConstIndex,
                            bstrOperands = string.Format("{0}", intConstByte),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // DynamicCast reads an unsigned 64-bit operand shown in hex, 9 bytes in all,
                    // and does not change the depth.
                    case ExprToken.DynamicCast:
                        var dynamicCastIndex = index;
                        ++index;
                        var dynamicCastClass = BitConverter.ToUInt64(_rawData, index);
                        index += 8;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = dynamicCastIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)dynamicCastIndex,
                            bstrOperands = string.Format("{0:X8}", dynamicCastClass),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // StructCmpEq reads one unsigned 64-bit operand shown in hex, 9 bytes in all,
                    // and leaves the depth unchanged.
                    case ExprToken.StructCmpEq:
                        var structCmpEqIndex = index;
                        ++index;
                        var eqStructClass = BitConverter.ToUInt64(_rawData, index);
                        index += 8;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = structCmpEqIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)structCmpEqIndex,
                            bstrOperands = string.Format("{0:X8}", eqStructClass),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // Same layout and display as StructCmpEq.
                    case ExprToken.StructCmpNe:
                        var structCmpNeIndex = index;
                        ++index;
                        var neStructClass = BitConverter.ToUInt64(_rawData, index);
                        index += 8;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = structCmpNeIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)structCmpNeIndex,
                            bstrOperands = string.Format("{0:X8}", neStructClass),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // DynArrayLength is one byte with no operands.
                    case ExprToken.DynArrayLength:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // GlobalFunction has the same two-int layout as VirtualFunction, 9 bytes shown
                    // as "(a,b)", and likewise pushes a level.
                    case ExprToken.GlobalFunction:
                        {
                            var globalIndex = index;
                            ++index;
                            var statedId = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            var globalFunction = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            _data.Add(new DisassemblyData
                            {
                                bstrAddress = globalIndex.ToString("X8"),
                                bstrOpcode = new string(' ', state.Count) + token.ToString(),
                                dwByteOffset = (uint)globalIndex,
                                bstrOperands = string.Format("({0},{1})", statedId, globalFunction),
                                dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                            });
                            state.Push(ExprToken.GlobalFunction);
                        }
                        break;

                    // PrimitiveCast reads one cast-kind byte, 2 bytes in all, and shows it by its
                    // CastToken name.
                    case ExprToken.PrimitiveCast:
                        var primitiveIndex = index;                    
                        ++index;                    
                        // Read by direct indexing. A byte with no CastToken member prints as its
                        // decimal value, so 0x5B shows as 91.
                        var castToken = (CastToken)_rawData[index];
                        ++index;
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = primitiveIndex.ToString("X8"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)primitiveIndex,
                            bstrOperands = string.Format("{0}", castToken),
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        break;

                    // The four delegate comparison tokens are single bytes with no operands.
                    case ExprToken.EqualEqual_DelDel:
                    case ExprToken.NotEqual_DelDel:
                    case ExprToken.EqualEqual_DelFunc:
                    case ExprToken.NotEqual_DelFunc:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // EmptyDelegate is one byte with no operands.
                    case ExprToken.EmptyDelegate:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // DebugInfo takes 14 bytes: the opcode, three 4-byte signed values and one
                    // kind byte. The operands show the second and third values and the kind name.
                    case ExprToken.DebugInfo:
                        {
                            var debugIndex = index;
                            ++index;
                            var version = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            var line = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            var pos = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            // The kind byte is read by direct index and named through the
                            // DebugInfo enum, so a missing byte raises IndexOutOfRangeException.
                            var dbgToken = (DebugInfo)_rawData[index];
                            ++index;
                            var flags = (enum_DISASSEMBLY_FLAGS)0;
                            // A row is flagged only when its position value equals
                            // CodeContext.CurrentPosition. If several DebugInfo rows share that
                            // position, each one is flagged.
                            if (pos == CodeContext.CurrentPosition)
                            {
                                flags |= enum_DISASSEMBLY_FLAGS.DF_INSTRUCTION_ACTIVE;
                            }
                            // The opcode text carries no indentation here, so these rows start at
                            // column zero whatever the depth. DSF_FLAGS is included so that
                            // dwFlags is read.
                            _data.Add(new DisassemblyData
                            {
                                bstrAddress = debugIndex.ToString("X8"),
                                bstrOpcode = token.ToString(),
                                dwByteOffset = (uint)debugIndex,
                                bstrOperands = string.Format("{0}, {1}, {2}", line, pos, dbgToken),
                                dwFlags = (uint)flags,
                                dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_FLAGS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                            });
                        }
                        break;

                    // DelegateFunction takes 18 bytes: the opcode, a one-byte flag, an 8-byte
                    // unsigned value shown in hex and two 4-byte signed values, displayed as
                    // "flag, hex, (a, b)". It is not indented and leaves the depth unchanged.
                    case ExprToken.DelegateFunction:
                        {
                            var funcIndex = index;
                            ++index;
                            var isNative = BitConverter.ToBoolean(_rawData, index);
                            ++index;
                            var aNative = BitConverter.ToUInt64(_rawData, index);
                            index += 8;
                            var aVirtualcs = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            var funcmap = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            _data.Add(new DisassemblyData
                            {
                                bstrAddress = funcIndex.ToString("X8"),
                                bstrOpcode = token.ToString(),
                                dwByteOffset = (uint)funcIndex,
                                bstrOperands = string.Format("{0}, {1:X8}, ({2}, {3})", isNative, aNative, aVirtualcs, funcmap),
                                dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                            });
                        }
                        break;

                    // DelegateProperty takes 17 bytes: the opcode, two 4-byte signed values, then
                    // an 8-byte unsigned value shown in hex, displayed in that order. It is not
                    // indented.
                    case ExprToken.DelegateProperty:
                        {
                            var propIndex = index;
                            ++index;
                            var virtualcs = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            var funcmap = BitConverter.ToInt32(_rawData, index);
                            index += 4;
                            var aDelProp = BitConverter.ToUInt64(_rawData, index);
                            index += 8;
                            _data.Add(new DisassemblyData
                            {
                                bstrAddress = propIndex.ToString("X8"),
                                bstrOpcode = token.ToString(),
                                dwByteOffset = (uint)propIndex,
                                bstrOperands = string.Format("({0},{1}) {2:X8}", virtualcs, funcmap, aDelProp),
                                dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                            });
                        }
                        break;

                    // LetDelegate is one byte with no operands.
                    case ExprToken.LetDelegate:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // EndOfScript is drawn as an ordinary one-byte row, and decoding carries on
                    // past it while bytes remain.
                    case ExprToken.EndOfScript:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // The dynamic-array tokens from here to DynArrayIterator each decode as one
                    // byte with no operands.
                    case ExprToken.DynArrayAdd:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    case ExprToken.DynArrayAddItem:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    case ExprToken.DynArrayRemoveItem:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    case ExprToken.DynArrayInsertItem:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    case ExprToken.DynArrayIterator:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = new string(' ', state.Count) + token.ToString(),
                            dwByteOffset = (uint)index,
                            bstrOperands = string.Empty,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPERANDS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // Operator and intrinsic tokens, each decoded as a single byte. Their rows are
                    // never indented.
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
                        // DSF_OPERANDS is left out of dwFields, so no operand text is read for
                        // these rows.
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = token.ToString(),
                            dwByteOffset = (uint)index,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;

                    // Any byte not handled above, including named members that have no case such
                    // as Switch, gets one row marked "??" and advances one byte. Example: byte
                    // 0x03 has no member, so it reads "?? 3"; byte 0x8E, skipped in the operator
                    // range, reads "?? 142".
                    default:
                        _data.Add(new DisassemblyData
                        {
                            bstrAddress = index.ToString("X8"),
                            bstrCodeBytes = _rawData[index].ToString("X2"),
                            bstrOpcode = "?? " + token.ToString(),
                            dwByteOffset = (uint)index,
                            dwFields = (uint)(enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS | enum_DISASSEMBLY_STREAM_FIELDS.DSF_OPCODE | enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES | enum_DISASSEMBLY_STREAM_FIELDS.DSF_BYTEOFFSET),
                        });
                        ++index;
                        break;
                }
                }
                catch (ArgumentException)
                {
                    // An operand runs past the end of the bytes read, so the listing stops before
                    // that token.
                    break;
                }
                catch (IndexOutOfRangeException)
                {
                    // Raised when the data ends mid-token at a direct-index read: the operand byte
                    // of ByteConst, IntConstByte or PrimitiveCast, or the kind byte of DebugInfo.
                    // It is handled like the ArgumentException above, ending the listing before
                    // that token.
                    break;
                }
            }

            // Second pass over the finished rows. It rewrites each address from the row's byte
            // offset and derives code bytes from the distance to the next row, so multi-byte
            // tokens show their full encoding without each case formatting it.
            for (var dataIndex = 0; dataIndex < _data.Count; dataIndex++)
            {
                if (_data[dataIndex].HasValue)
                {
                    // DisassemblyData is a struct, so Value yields a copy. The edits below are
                    // made on that copy and stored back at the end.
                    var value = _data[dataIndex].Value;
                    // Sets the address from dwByteOffset as 8 hex digits, so offset 21 shows as
                    // 00000015.
                    value.bstrAddress = value.dwByteOffset.ToString("X8");
                    value.dwFields |= (uint)enum_DISASSEMBLY_STREAM_FIELDS.DSF_ADDRESS;

                    // The last row has no successor to measure against, so it keeps the code bytes
                    // its case set: one byte for single-byte tokens, none for tokens with
                    // operands.
                    if (dataIndex < (_data.Count - 1))
                    {
                        if (_data[dataIndex + 1].HasValue)
                        {
                            // Offsets grow strictly from one row to the next, so the gap is the
                            // length of this token. Example: an IntConst at 0x10 followed by a row
                            // at 0x15 gives 5.
                            var byteDif = _data[dataIndex + 1].Value.dwByteOffset - value.dwByteOffset;
                            if (byteDif > 0)
                            {
                                // BitConverter.ToString joins the bytes with dashes, and the
                                // dashes become spaces, so those five bytes show as "1D 05 00 00
                                // 00".
                                value.bstrCodeBytes = BitConverter.ToString(_rawData, (int)value.dwByteOffset, (int)byteDif);
                                value.bstrCodeBytes = value.bstrCodeBytes.Replace('-', ' ');
                                value.dwFields |= (uint)enum_DISASSEMBLY_STREAM_FIELDS.DSF_CODEBYTES;
                            }
                        }
                    }

                    // Without this write-back the edits to the copy would be lost.
                    _data[dataIndex] = value;
                }
            }
        }

        /// <summary>
        /// Mapping between code contexts or location ids and rows is not offered. This method and
        /// the next three return E_NOTIMPL with null or zero outputs.
        /// </summary>
        public int GetCodeContext(ulong uCodeLocationId, out IDebugCodeContext2 ppCodeContext)
        {
            ppCodeContext = null;
            return VSConstants.E_NOTIMPL;
        }

        public int GetCodeLocationId(IDebugCodeContext2 pCodeContext, out ulong puCodeLocationId)
        {
            puCodeLocationId = 0;
            return VSConstants.E_NOTIMPL;
        }

        public int GetCurrentLocation(out ulong puCodeLocationId)
        {
            puCodeLocationId = 0;
            return VSConstants.E_NOTIMPL;
        }

        public int GetDocument(string bstrDocumentUrl, out IDebugDocument2 ppDocument)
        {
            ppDocument = null;
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Reports the scope given at construction as its uint form.
        /// </summary>
        public int GetScope(out uint pdwScope)
        {
            pdwScope = (uint)Scope;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Triggers the one-time decode and reports the row count, not the byte count: a 14-byte
        /// routine holding one DebugInfo token gives size 1. This call builds the _data that Read
        /// and Seek rely on.
        /// </summary>
        public int GetSize(out ulong pnSize)
        {
            this.ProcessStream();
            if (_data != null)
            {
                pnSize = (ulong)this._data.Count;
                return VSConstants.S_OK;
            }
            pnSize = 0;
            return VSConstants.E_FAIL;
        }

        /// <summary>
        /// Copies up to dwInstructions rows, starting at the cursor, into prgDisassembly from slot
        /// 0, then advances the cursor. dwFields is not consulted, since each row carries its own.
        /// It does not decode, so GetSize must have run first. Example: with 10 rows and the cursor
        /// at 8, a request for 5 copies rows 8 and 9, reports 2 and leaves the cursor at 10.
        /// </summary>
        public int Read(uint dwInstructions, uint dwFields, out uint pdwInstructionsRead, DisassemblyData[] prgDisassembly)
        {
            pdwInstructionsRead = 0;

            // Stops early at the end of the rows. The caller's array must have at least as many
            // slots as rows requested.
            for (int i = 0; i < dwInstructions; i++)
            {
                if ((i + _index) >= _data.Count)
                    break;
                if (_data[i + _index].HasValue)
                {
                    prgDisassembly[i] = _data[i + _index].Value;
                }
                else
                {
                    // A null entry would be handed back as a default-valued row, so it still
                    // counts toward the rows read.
                    prgDisassembly[i] = new DisassemblyData();
                }
                ++pdwInstructionsRead;
            }
            // The cursor moves by exactly the rows delivered, so the next Read continues where
            // this one stopped.
            _index += (int)pdwInstructionsRead;
            // S_FALSE means nothing was left when some rows were asked for, and a request for zero
            // rows returns S_OK. In the example above, a second request finds the cursor at 10 and
            // returns S_FALSE.
            return pdwInstructionsRead == 0 && dwInstructions > 0 ? VSConstants.S_FALSE : VSConstants.S_OK;
        }

        /// <summary>
        /// Only positioning from the beginning is supported, and the other origins return E_NOTIMPL
        /// without moving the cursor. It relies on _data already built by GetSize.
        /// </summary>
        public int Seek(uint dwSeekStart, IDebugCodeContext2 pCodeContext, ulong uCodeLocationId, long iInstructions)
        {
            int newIndex = 0;
            switch ((enum_SEEK_START)dwSeekStart)
            {
                case enum_SEEK_START.SEEK_START_BEGIN:
                    // The long row count is cast to int and used as the target row index.
                    newIndex = (int)iInstructions;
                    break;

                case enum_SEEK_START.SEEK_START_CODECONTEXT:
                    return VSConstants.E_NOTIMPL;

                case enum_SEEK_START.SEEK_START_CURRENT:
                    return VSConstants.E_NOTIMPL;

                case enum_SEEK_START.SEEK_START_END:
                    return VSConstants.E_NOTIMPL;

                case enum_SEEK_START.SEEK_START_CODELOCID:
                    return VSConstants.E_NOTIMPL;

                default:
                    // A seek origin outside the enum throws instead of returning an error code.
                    throw new ArgumentException();
            }

            _index = newIndex;
            // Clamped into the range 0 to Count-1: seeking to -3 gives 0, and seeking to 15 with
            // 10 rows gives 9.
            _index = Math.Max(0, _index);
            _index = Math.Min(_data.Count - 1, _index);

            // Tests the unclamped request, so seeking past the end returns S_FALSE even though the
            // cursor rests on the last row.
            return newIndex >= _data.Count ? VSConstants.S_FALSE : VSConstants.S_OK;
        }

        /// <summary>
        /// Cast kinds read from the byte after a PrimitiveCast opcode. Values mix hex and decimal
        /// literals, so ByteToInt = 58 is 0x3A and follows RotatorToVector at 0x39.
        /// </summary>
        private enum CastToken
        {
            InterfaceToObject = 0x36,
            InterfaceToString = 0x37,
            InterfaceToBool = 0x38,
            RotatorToVector = 0x39,
            ByteToInt = 58,
            ByteToBool = 59,
            ByteToFloat = 60,
            IntToByte = 61,
            IntToBool = 62,
            IntToFloat = 0x3F,
            BoolToByte = 0x40,
            BoolToInt = 0x41,
            BoolToFloat = 0x42,
            FloatToByte = 0x43,
            FloatToInt = 0x44,
            FloatToBool = 0x45,
            ObjectToInterface = 70,
            ObjectToBool = 0x47,
            NameToBool = 0x48,
            StringToByte = 0x49,
            StringToInt = 0x4a,
            StringToBool = 0x4b,
            StringToFloat = 0x4c,
            StringToVector = 0x4d,
            StringToRotator = 0x4e,
            VectorToBool = 0x4f,
            VectorToRotator = 80,
            RotatorToBool = 0x51,
            ByteToString = 0x52,
            IntToString = 0x53,
            BoolToString = 0x54,
            FloatToString = 0x55,
            ObjectToString = 0x56,
            NameToString = 0x57,
            VectorToString = 0x58,
            RotatorToString = 0x59,
            DelegateToString = 90,
            StringToName = 96,
            Max = 0xff
        }

        /// <summary>
        /// Kinds read from the last byte of a DebugInfo token. Members without a value take the
        /// previous value plus one: Let is 0, Assert is 4, NewStackLatent is 0x21 and ContinueFor
        /// is 0x72.
        /// </summary>
        private enum DebugInfo
        {
            Let,
            SimpleIf,
            Switch,
            While,
            Assert,
            Return = 0x10,
            ReturnNothing = 0x11,
            NewStack = 0x20,
            NewStackLatent,
            NewStackLabel,
            NewStackState,
            PrevStack = 0x30,
            PrevStackLatent,
            PrevStackLabel,
            PrevStackState,
            EFP = 0x40,
            EFPOper,
            EFPIter,
            ForInit = 0x50,
            ForEval,
            ForInc,
            BreakLoop = 0x60,
            BreakFor,
            BreakForEach,
            BreakSwitch,
            ContinueLoop = 0x70,
            ContinueForeach,
            ContinueFor,
        }

        /// <summary>
        /// Opcode byte values matched by the switch in ProcessStream. Members without a value take
        /// the previous value plus one, and any byte left unnamed, such as 0x03, is reported with
        /// "??" by the default case.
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
            Case = 0x0a,
            Nothing = 0x0b,
            LabelTable = 0x0c,
            GotoLabel = 0x0d,
            EatReturnValue = 0x0e,
            Let = 0x0f,
            DynArrayElement = 0x10,
            New = 0x11,
            /// <summary>
            /// 18 is 0x12, so ClassContext sits between New at 0x11 and MetaCast at 0x13.
            /// </summary>
            ClassContext = 18,
            MetaCast = 0x13,
            LetBool = 0x14,
            EndParmValue = 0x15,
            EndFunctionParms = 0x16,
            Self = 0x17,
            Skip = 0x18,
            Context = 0x19,
            ArrayElement = 0x1a,
            VirtualFunction = 0x1b,
            FinalFunction = 0x1c,
            IntConst = 0x1d,
            FloatConst = 0x1e,
            StringConst = 0x1f,
            ObjectConst = 0x20,
            NameConst = 0x21,
            RotationConst = 0x22,
            VectorConst = 0x23,
            ByteConst = 0x24,
            IntZero = 0x25,
            IntOne = 0x26,
            True = 0x27,
            /// <summary>
            /// 40 is 0x28, directly after True at 0x27.
            /// </summary>
            False = 40,
            NativeParm = 0x29,
            NoObject = 0x2a,
            /// <summary>
            /// 0x2B has no member, so IntConstByte starts at 0x2C and a 0x2B byte decodes as "??
            /// 43".
            /// </summary>
            IntConstByte = 0x2c,
            BoolVariable = 0x2d,
            DynamicCast = 0x2e,
            Iterator = 0x2f,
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
            ReturnNothing = 0x3a,
            EqualEqual_DelDel = 0x3B,
            NotEqual_DelDel = 0x3C,
            EqualEqual_DelFunc = 0x3D,
            NotEqual_DelFunc = 0x3E,
            EmptyDelegate = 0x3F,
            DynArrayRemove = 64,
            DebugInfo = 0x41,
            DelegateFunction = 0x42,
            DelegateProperty = 0x43,
            LetDelegate = 0x44,
            Conditional = 0x45,
            DynArrayFind = 70,
            DynArrayFindStruct = 0x47,
            LocalOutVariable = 0x48,
            DefaultParmValue = 0x49,
            EmptyParmValue = 0x4A,
            InstanceDelegate = 0x4B,
            InterfaceContext = 81,
            InterfaceCast = 0x52,
            EndOfScript = 0x53,
            DynArrayAdd = 0x54,
            DynArrayAddItem = 0x55,
            DynArrayRemoveItem = 0x56,
            DynArrayInsertItem = 0x57,
            DynArrayIterator = 0x58,
            DynArraySort = 0x59,
            /// <summary>
            /// The operators start at 0x81 and count up by one: AndAnd_BoolBool is 0x82 and
            /// OrOr_BoolBool 0x84, so the explicit 0x85 that follows matches the count.
            /// </summary>
            Not_PreBool = 0x81,
            AndAnd_BoolBool,
            XorXor_BoolBool,
            OrOr_BoolBool,
            MultiplyEqual_ByteByte = 0x85,
            DivideEqual_ByteByte,
            AddEqual_ByteByte,
            SubtractEqual_ByteByte,
            AddAdd_PreByte,
            SubtractSubtract_PreByte,
            AddAdd_Byte,
            SubtractSubtract_Byte,
            Complement_PreInt,
            /// <summary>
            /// Complement_PreInt counts to 0x8D and this member is set to 0x8F, leaving 0x8E
            /// unnamed.
            /// </summary>
            Subtract_PreInt = 0x8f,
            Multiply_IntInt,
            Divide_IntInt,
            Add_IntInt,
            Subtract_IntInt,
            LessLess_IntInt,
            GreaterGreater_IntInt,
            Less_IntInt,
            Greater_IntInt,
            LessEqual_IntInt,
            GreaterEqual_IntInt,
            EqualEqual_IntInt,
            NotEqual_IntInt,
            And_IntInt,
            Xor_IntInt,
            Or_IntInt,
            MultiplyEqual_IntFloat,
            DivideEqual_IntFloat,
            AddEqual_IntInt,
            SubtractEqual_IntInt,
            AddAdd_PreInt,
            SubtractSubtract_PreInt,
            AddAdd_Int,
            SubtractSubtract_Int,
            Rand,
            /// <summary>
            /// Counting from 0x8F brings Rand to 0xA7, and this member restarts at 0xA9, leaving
            /// 0xA8 unnamed.
            /// </summary>
            Subtract_PreFloat = 0xa9,
            MultiplyMultiply_FloatFloat,
            Multiply_FloatFloat,
            Divide_FloatFloat,
            Percent_FloatFloat,
            Add_FloatFloat,
            Subtract_FloatFloat,
            Less_FloatFloat,
            Greater_FloatFloat,
            LessEqual_FloatFloat,
            GreaterEqual_FloatFloat,
            EqualEqual_FloatFloat,
            NotEqual_FloatFloat,
            MultiplyEqual_FloatFloat,
            DivideEqual_FloatFloat,
            AddEqual_FloatFloat,
            SubtractEqual_FloatFloat,
            /// <summary>
            /// 0xBA continues directly after SubtractEqual_FloatFloat at 0xB9, and FRand ends this
            /// run at 0xC3.
            /// </summary>
            Abs = 0xba,
            Sin,
            Cos,
            Tan,
            Atan,
            Exp,
            Loge,
            Sqrt,
            Square,
            FRand,
            GreaterGreaterGreater_IntInt = 0xc4,
            /// <summary>
            /// 0xC5 is unnamed, and Round follows this member at 0xC7.
            /// </summary>
            MultiplyEqual_ByteFloat = 0xc6,
            Round,
            /// <summary>
            /// 210 is 0xD2.
            /// </summary>
            ComplementEqual_FloatFloat = 210,
            /// <summary>
            /// 242 is 0xF2, and the count reaches Lerp at 0xF7.
            /// </summary>
            EqualEqual_BoolBool = 242,
            NotEqual_BoolBool,
            FMin,
            FMax,
            FClamp,
            Lerp,
            /// <summary>
            /// Min restarts at 0xF9, leaving 0xF8 unnamed, and Clamp ends at 0xFB.
            /// </summary>
            Min = 0xf9,
            Max,
            Clamp,
            /// <summary>
            /// 0xFD leaves 0xFC unnamed, and Percent_IntInt is the highest operator value in the
            /// enum.
            /// </summary>
            Percent_IntInt = 0xfd,
        }
    }
}

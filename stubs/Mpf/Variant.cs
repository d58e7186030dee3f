// Stand-in for the VARIANT reader of Microsoft's MPF, which the MPF language service of the served
// package does not make public. A small working replacement: it reads the type tag and the value
// of a native VARIANT (as an editor command's argument comes) and converts it to a character.
// Compiled into the main assembly (UnrealScriptLanguageProvider).
using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Package
{
    internal struct Variant
    {
        private const ushort VT_I2 = 2;
        private const ushort VT_I4 = 3;
        private const ushort VT_I1 = 16;
        private const ushort VT_UI1 = 17;
        private const ushort VT_UI2 = 18;
        private const ushort VT_UI4 = 19;
        private const ushort VT_INT = 22;
        private const ushort VT_UINT = 23;

        private ushort _vt;
        private long _value;

        /// <summary>
        /// Reads the VARIANT at <paramref name="variantPointer"/>: the type tag in its first two
        /// bytes and the value eight bytes in.
        /// </summary>
        public static Variant ToVariant(IntPtr variantPointer)
        {
            if (variantPointer == IntPtr.Zero)
                throw new ArgumentNullException("variantPointer");

            Variant variant = new Variant();
            variant._vt = (ushort)Marshal.ReadInt16(variantPointer);
            variant._value = Marshal.ReadInt64(variantPointer, 8);
            return variant;
        }

        /// <summary>
        /// The value as a character; a VARIANT of no integer type gives '\0'.
        /// </summary>
        public char ToChar()
        {
            switch (_vt)
            {
            case VT_I1:
            case VT_UI1:
                return (char)(byte)_value;

            case VT_I2:
            case VT_UI2:
                return (char)(ushort)_value;

            case VT_I4:
            case VT_UI4:
            case VT_INT:
            case VT_UINT:
                return (char)(uint)_value;

            default:
                return '\0';
            }
        }
    }
}

/*
 * Wraps the DIA enumerator interfaces as .NET collections through extension methods. Each
 * AsEnumerable overload reads the enumerator's count and then fetches items one by one by index,
 * yielding them lazily. Each ToArray overload reads the count, allocates an array of that size and
 * fills it with a single Next call. Every COM call goes through ErrorHandler.ThrowOnFailure, so a
 * failing HRESULT surfaces as an exception instead of a silently ignored return code.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;

namespace VelraVik.UnrealScriptLanguageProvider.Dia
{
    public static class DiaExtensions
    {
        /// <summary>
        /// Because this is an iterator, nothing runs until the first MoveNext. The count is read at
        /// that point, and a failing get_Count or Item throws during enumeration rather than when
        /// AsEnumerable is called.
        /// </summary>
        public static IEnumerable<IDiaEnumDebugStreamData> AsEnumerable(this IDiaEnumDebugStreams symbols)
        {
            // The count arrives as a pointer-sized integer. ToInt32 throws OverflowException if it
            // lies outside Int32 range in a 64-bit process.
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            // get_Count is called once before the loop, and Item is then asked for indexes 0
            // through count-1. For example, a count of 3 yields the items at 0, 1 and 2, and a
            // count of 0 yields nothing.
            for (uint i = 0; i < count.ToInt32(); i++)
            {
                IDiaEnumDebugStreamData symbol;

                // Item fetches by absolute index, whereas the ToArray overloads read through Next
                // instead.
                ErrorHandler.ThrowOnFailure(symbols.Item(i, out symbol));

                yield return symbol;
            }
        }

        /// <summary>
        /// Uses the same lazy index walk as the other AsEnumerable overloads, applied here to frame
        /// data entries.
        /// </summary>
        public static IEnumerable<IDiaFrameData> AsEnumerable(this IDiaEnumFrameData symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            for (uint i = 0; i < count.ToInt32(); i++)
            {
                IDiaFrameData symbol;

                ErrorHandler.ThrowOnFailure(symbols.Item(i, out symbol));

                yield return symbol;
            }
        }

        public static IEnumerable<IDiaInjectedSource> AsEnumerable(this IDiaEnumInjectedSources symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            for (uint i = 0; i < count.ToInt32(); i++)
            {
                IDiaInjectedSource symbol;

                ErrorHandler.ThrowOnFailure(symbols.Item(i, out symbol));

                yield return symbol;
            }
        }

        public static IEnumerable<IDiaLineNumber> AsEnumerable(this IDiaEnumLineNumbers symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            for (uint i = 0; i < count.ToInt32(); i++)
            {
                IDiaLineNumber symbol;

                ErrorHandler.ThrowOnFailure(symbols.Item(i, out symbol));

                yield return symbol;
            }
        }

        public static IEnumerable<IDiaSectionContrib> AsEnumerable(this IDiaEnumSectionContribs symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            for (uint i = 0; i < count.ToInt32(); i++)
            {
                IDiaSectionContrib symbol;

                ErrorHandler.ThrowOnFailure(symbols.Item(i, out symbol));

                yield return symbol;
            }
        }

        public static IEnumerable<IDiaSourceFile> AsEnumerable(this IDiaEnumSourceFiles symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            for (uint i = 0; i < count.ToInt32(); i++)
            {
                IDiaSourceFile symbol;

                ErrorHandler.ThrowOnFailure(symbols.Item(i, out symbol));

                yield return symbol;
            }
        }

        public static IEnumerable<IDiaSymbol> AsEnumerable(this IDiaEnumSymbols symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            for (uint i = 0; i < count.ToInt32(); i++)
            {
                IDiaSymbol symbol;

                ErrorHandler.ThrowOnFailure(symbols.Item(i, out symbol));

                yield return symbol;
            }
        }

        /// <summary>
        /// Tables can only be enumerated lazily, since this class has no ToArray overload for
        /// IDiaEnumTables.
        /// </summary>
        public static IEnumerable<IDiaTable> AsEnumerable(this IDiaEnumTables symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            for (uint i = 0; i < count.ToInt32(); i++)
            {
                IDiaTable symbol;

                ErrorHandler.ThrowOnFailure(symbols.Item(i, out symbol));

                yield return symbol;
            }
        }

        /// <summary>
        /// Reads the count, allocates an array of exactly that size, and fills it with one Next
        /// call that requests every element.
        /// </summary>
        public static IDiaFrameData[] ToArray(this IDiaEnumFrameData symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            // The array length and the size requested from Next come from the same count. For
            // example, a count of 4 allocates four slots and asks Next for 4.
            var symbolss = new IDiaFrameData[count.ToInt32()];

            // An empty enumerator skips Next entirely and yields a zero-length array rather than
            // null.
            if (count != IntPtr.Zero)
            {
                UIntPtr fetched;

                // Next continues from the enumerator's current position. ThrowOnFailure lets
                // success codes such as S_FALSE pass, and the fetched count is not read, so any
                // slots Next leaves unfilled stay null.
                ErrorHandler.ThrowOnFailure(symbols.Next((UIntPtr)(ulong)count.ToInt32(), symbolss, out fetched));
            }

            return symbolss;
        }

        public static IDiaInjectedSource[] ToArray(this IDiaEnumInjectedSources symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            var symbolss = new IDiaInjectedSource[count.ToInt32()];

            if (count != IntPtr.Zero)
            {
                UIntPtr fetched;

                ErrorHandler.ThrowOnFailure(symbols.Next((UIntPtr)(ulong)count.ToInt32(), symbolss, out fetched));
            }

            return symbolss;
        }

        public static IDiaLineNumber[] ToArray(this IDiaEnumLineNumbers symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            var symbolss = new IDiaLineNumber[count.ToInt32()];

            if (count != IntPtr.Zero)
            {
                UIntPtr fetched;

                ErrorHandler.ThrowOnFailure(symbols.Next((UIntPtr)(ulong)count.ToInt32(), symbolss, out fetched));
            }

            return symbolss;
        }

        public static IDiaSectionContrib[] ToArray(this IDiaEnumSectionContribs symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            var symbolss = new IDiaSectionContrib[count.ToInt32()];

            if (count != IntPtr.Zero)
            {
                UIntPtr fetched;

                ErrorHandler.ThrowOnFailure(symbols.Next((UIntPtr)(ulong)count.ToInt32(), symbolss, out fetched));
            }

            return symbolss;
        }

        /// <summary>
        /// Segments get only this ToArray overload here, with no AsEnumerable counterpart.
        /// </summary>
        public static IDiaSegment[] ToArray(this IDiaEnumSegments symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            var symbolss = new IDiaSegment[count.ToInt32()];

            if (count != IntPtr.Zero)
            {
                UIntPtr fetched;

                ErrorHandler.ThrowOnFailure(symbols.Next((UIntPtr)(ulong)count.ToInt32(), symbolss, out fetched));
            }

            return symbolss;
        }

        public static IDiaSourceFile[] ToArray(this IDiaEnumSourceFiles symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            var symbolss = new IDiaSourceFile[count.ToInt32()];

            if (count != IntPtr.Zero)
            {
                UIntPtr fetched;

                ErrorHandler.ThrowOnFailure(symbols.Next((UIntPtr)(ulong)count.ToInt32(), symbolss, out fetched));
            }

            return symbolss;
        }

        public static IDiaSymbol[] ToArray(this IDiaEnumSymbols symbols)
        {
            IntPtr count;

            ErrorHandler.ThrowOnFailure(symbols.get_Count(out count));

            var symbolss = new IDiaSymbol[count.ToInt32()];

            if (count != IntPtr.Zero)
            {
                UIntPtr fetched;

                ErrorHandler.ThrowOnFailure(symbols.Next((UIntPtr)(ulong)count.ToInt32(), symbolss, out fetched));
            }

            return symbolss;
        }
    }

}

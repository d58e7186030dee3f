using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase.Extensions {
	/// <summary>
	/// Reads the strings of a BSTR_ARRAY: Members points to dwCount BSTR pointers.
	/// </summary>
	public static class BSTR_ARRAYExtensions {
		public static string[] GetStrings(this BSTR_ARRAY array) {
			string[] strings = new string[array.dwCount];
			for (int i = 0; i < strings.Length; i++) {
				IntPtr bstr = Marshal.ReadIntPtr(array.Members, i * IntPtr.Size);
				strings[i] = Marshal.PtrToStringBSTR(bstr);
			}
			return strings;
		}
	}
}

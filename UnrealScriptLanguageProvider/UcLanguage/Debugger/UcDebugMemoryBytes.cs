/*
 * Reads and writes target memory for the memory window through the debugger interface. Each call
 * asks the memory context for its absolute address string, parses it as hex or decimal, and hands
 * the caller's whole buffer to the interface.
 */
using System;
using System.Globalization;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	public class UcDebugMemoryBytes : IDebugMemoryBytes2
	{
		private UcWtInterface DebuggerInterface { get; set; }

		public UcDebugMemoryBytes(UcWtInterface debuggerInterface)
		{
			DebuggerInterface = debuggerInterface;
		}

		#region IDebugMemoryBytes2 Members

		public int GetSize(out ulong pqwSize)
		{
			// Reports a fixed size of 1,073,741,824 bytes, whatever the target actually holds.
			pqwSize = 1024 * 1024 * 1024;
			return VSConstants.S_OK;
		}

		public int ReadAt(IDebugMemoryContext2 pStartContext, uint dwCount, byte[] rgbMemory, out uint pdwRead, ref uint pdwUnreadable)
		{
			pdwRead = 0;
			var info = new CONTEXT_INFO[1];
			// A failing GetInfo throws here, while a context that leaves the absolute address
			// unset gets E_FAIL.
			ErrorHandler.ThrowOnFailure(pStartContext.GetInfo(enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSABSOLUTE, info));
			if((info[0].dwFields & enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSABSOLUTE) != enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSABSOLUTE)
			{
				return VSConstants.E_FAIL;
			}

			long address;
			if(string.IsNullOrEmpty(info[0].bstrAddressAbsolute) || !TryDecodeAddress(info[0].bstrAddressAbsolute, out address))
			{
				return VSConstants.E_FAIL;
			}

			try
			{
				// The interface's return value is the count of bytes read, and the rest of the
				// buffer counts as unreadable, so a 16-byte buffer with 10 bytes read gives 6. Any
				// exception from the interface becomes E_FAIL.
				pdwRead = (uint)DebuggerInterface.ReadMemory(address, rgbMemory);
				if((uint)rgbMemory.Length - pdwRead > 0)
					pdwUnreadable = (uint)rgbMemory.Length - pdwRead;

				return VSConstants.S_OK;
			}
			catch
			{
				return VSConstants.E_FAIL;
			}
		}

		public int WriteAt(IDebugMemoryContext2 pStartContext, uint dwCount, byte[] rgbMemory)
		{
			var info = new CONTEXT_INFO[1];
			ErrorHandler.ThrowOnFailure(pStartContext.GetInfo(enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSABSOLUTE, info));
			if((info[0].dwFields & enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSABSOLUTE) != enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSABSOLUTE)
			{
				return VSConstants.E_FAIL;
			}

			long address;
			if(string.IsNullOrEmpty(info[0].bstrAddressAbsolute) || !TryDecodeAddress(info[0].bstrAddressAbsolute, out address))
			{
				return VSConstants.E_FAIL;
			}

			try
			{
				// S_FALSE means the interface returned false without throwing.
				if(DebuggerInterface.WriteMemory(address, rgbMemory))
				{
					return VSConstants.S_OK;
				}
				return VSConstants.S_FALSE;
			}
			catch
			{
				return VSConstants.E_FAIL;
			}
		}

		/// <summary>
		/// Uses the same prefix and suffix rules as the expression parser but yields a signed long.
		/// UcDebugMemoryContext writes addresses as "0x" followed by hex digits, so those addresses
		/// take the hex path.
		/// </summary>
		private bool TryDecodeAddress(string text, out long value)
		{
			bool isHex = true;

			if(text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				text = text.Substring(2);
			}
			else if(text[0] == '0' && text.EndsWith("h", StringComparison.OrdinalIgnoreCase))
			{
				text = text.Substring(0, text.Length - 1);
			}
			else
			{
				isHex = false;
			}

			var style = isHex ? NumberStyles.AllowHexSpecifier : NumberStyles.None;
			return long.TryParse(text, style, CultureInfo.InvariantCulture, out value);
		}

		#endregion
	}
}

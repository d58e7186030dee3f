/*
 * Describes a memory location as an offset from a base, with an optional name and size, and treats
 * the sum of base and offset as the address. Add and Subtract make new contexts by moving the
 * offset, and Compare orders contexts by address. GetInfo and GetName format the parts as hex
 * strings, and UcDebugMemoryBytes parses the absolute one back.
 */
using System;
using DebugBase;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	public class UcDebugMemoryContext : IDebugMemoryContext2
	{
		/// <summary>
		/// A context built from only an offset has a zero base, a zero size and no name, so its
		/// address equals the offset.
		/// </summary>
		public UcDebugMemoryContext(ulong offset)
			: this(offset, 0, 0, null)
		{ }

		public UcDebugMemoryContext(ulong offset, ulong baseOffset, string name)
			: this(offset, baseOffset, 0, name)
		{ }

		public UcDebugMemoryContext(ulong offset, ulong baseOffset, ulong size, string name)
		{
			_offset = offset;
			_baseOffset = baseOffset;
			_size = size;
			_name = name;
		}

		public ulong Offset
		{
			get { return _offset; }
		}

		public ulong BaseOffset
		{
			get { return _baseOffset; }
		}

		public ulong Size
		{
			get { return _size; }
		}

		private ulong Address
		{
			get { return _baseOffset + _offset; }
		}

		public string Name
		{
			get { return _name; }
		}

		#region IDebugMemoryContext2 Members

		/// <summary>
		/// The new context keeps the base and the name but not the size, which goes back to 0.
		/// Adding 4 to offset 0x10 gives offset 0x14 at the same base.
		/// </summary>
		public int Add(ulong dwCount, out IDebugMemoryContext2 ppMemCxt)
		{
			ppMemCxt = new UcDebugMemoryContext(_offset + dwCount, _baseOffset, _name);
			return VSConstants.S_OK;
		}

		public int Compare(enum_CONTEXT_COMPARE Compare, IDebugMemoryContext2[] rgpMemoryContextSet, uint dwMemoryContextSetLen, out uint pdwMemoryContext)
		{
			// A null or empty set throws instead of returning an HRESULT.
			if(rgpMemoryContextSet == null || rgpMemoryContextSet.Length == 0)
			{
				throw new ArgumentNullException("rgpMemoryContextSet");
			}

			pdwMemoryContext = 0;
			switch(Compare)
			{
				case enum_CONTEXT_COMPARE.CONTEXT_EQUAL:
				case enum_CONTEXT_COMPARE.CONTEXT_LESS_THAN:
				case enum_CONTEXT_COMPARE.CONTEXT_GREATER_THAN:
				case enum_CONTEXT_COMPARE.CONTEXT_LESS_THAN_OR_EQUAL:
				case enum_CONTEXT_COMPARE.CONTEXT_GREATER_THAN_OR_EQUAL:
					// Returns the index of the first entry that is also a UcDebugMemoryContext and
					// meets the relation with this one. Entries of other types are skipped, the
					// array's own length is used instead of dwMemoryContextSetLen, and no match
					// gives E_FAIL.
					for(int i = 0; i < rgpMemoryContextSet.Length; ++i)
					{
						var item = rgpMemoryContextSet[i] as UcDebugMemoryContext;
						if(item != null)
						{
							bool result = false;
							switch(Compare)
							{
								case enum_CONTEXT_COMPARE.CONTEXT_EQUAL:
									result = Address == item.Address;
									break;
								case enum_CONTEXT_COMPARE.CONTEXT_GREATER_THAN:
									result = Address > item.Address;
									break;
								case enum_CONTEXT_COMPARE.CONTEXT_GREATER_THAN_OR_EQUAL:
									result = Address >= item.Address;
									break;
								case enum_CONTEXT_COMPARE.CONTEXT_LESS_THAN:
									result = Address < item.Address;
									break;
								case enum_CONTEXT_COMPARE.CONTEXT_LESS_THAN_OR_EQUAL:
									result = Address <= item.Address;
									break;
								default:
									result = false;
									break;
							}

							if(result)
							{
								pdwMemoryContext = (uint)i;
								return VSConstants.S_OK;
							}
						}
					}
					return VSConstants.E_FAIL;

				case enum_CONTEXT_COMPARE.CONTEXT_SAME_FUNCTION:
				case enum_CONTEXT_COMPARE.CONTEXT_SAME_MODULE:
				case enum_CONTEXT_COMPARE.CONTEXT_SAME_PROCESS:
				case enum_CONTEXT_COMPARE.CONTEXT_SAME_SCOPE:
					// Scope-based comparisons are not supported, and any other comparison value
					// gives E_INVALIDARG.
					return VSConstants.E_NOTIMPL;
			}

			return VSConstants.E_INVALIDARG;
		}

		public int GetInfo(enum_CONTEXT_INFO_FIELDS dwFields, CONTEXT_INFO[] pinfo)
		{
			if(pinfo == null || pinfo.Length == 0)
			{
				throw new ArgumentNullException("pinfo");
			}

			// Only the requested fields are filled and flagged in dwFields. Each one has at least
			// eight uppercase hex digits: base 0x1000 with offset 0x20 gives an address of
			// 0x00001000, an absolute address of 0x00001020 and an offset of 0x00000020.
			enum_CONTEXT_INFO_FIELDS fields = 0;

			if((dwFields & enum_CONTEXT_INFO_FIELDS.CIF_ADDRESS) == enum_CONTEXT_INFO_FIELDS.CIF_ADDRESS)
			{
				pinfo[0].bstrAddress = string.Format("0x{0:X8}", _baseOffset);
				fields |= enum_CONTEXT_INFO_FIELDS.CIF_ADDRESS;
			}
			if((dwFields & enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSABSOLUTE) == enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSABSOLUTE)
			{
				pinfo[0].bstrAddressAbsolute = string.Format("0x{0:X8}", _baseOffset + _offset);
				fields |= enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSABSOLUTE;
			}
			if((dwFields & enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSOFFSET) == enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSOFFSET)
			{
				pinfo[0].bstrAddressOffset = string.Format("0x{0:X8}", _offset);
				fields |= enum_CONTEXT_INFO_FIELDS.CIF_ADDRESSOFFSET;
			}
			pinfo[0].dwFields = fields;
			return VSConstants.S_OK;
		}

		public int GetName(out string pbstrName)
		{
			// A named context shows the name with the difference between offset and base. With
			// name "buf" and base 0x10, offset 0x18 gives "buf+0x00000008", offset 0x8 gives
			// "buf-0x00000008", and equal values give just "buf". Without a name, only the offset
			// is shown.
			if(!string.IsNullOrEmpty(_name))
			{
				if(_offset < _baseOffset)
				{
					pbstrName = string.Format("{0}-0x{1:X8}", _name, _baseOffset - _offset);
				}
				else if(_offset > _baseOffset)
				{
					pbstrName = string.Format("{0}+0x{1:X8}", _name, _offset - _baseOffset);
				}
				else
				{
					pbstrName = _name;
				}
			}
			else
			{
				pbstrName = string.Format("0x{0:X8}", _offset);
			}
			return VSConstants.S_OK;
		}

		public int Subtract(ulong dwCount, out IDebugMemoryContext2 ppMemCxt)
		{
			// As with Add, the size is not carried over to the new context.
			ppMemCxt = new UcDebugMemoryContext(_offset - dwCount, _baseOffset, _name);
			return VSConstants.S_OK;
		}

		#endregion

		#region Fields

		private ulong _offset;
		private ulong _baseOffset;
		private ulong _size;
		private string _name;

		#endregion
	}
}

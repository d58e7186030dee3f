/*
 * Wraps a DIA table COM object; the Name and Count getters query it on every read and turn a
 * failing HRESULT into an exception through ErrorHandler.ThrowOnFailure.
 */
using System;
using Microsoft.VisualStudio;

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
	[System.Diagnostics.DebuggerDisplay("Table: {Name}")]
	public class Table
		: ComWrapper<IDiaTable>
	{
		private readonly IDiaTable _table;

		public Table(IDiaTable table)
		{
			if (table == null)
			{
				throw new ArgumentNullException("table");
			}

			_table = table;
		}

		public string Name
		{
			get
			{
				string retval;
				ErrorHandler.ThrowOnFailure(_table.get_name(out retval));
				return retval;
			}
		}

		public int Count
		{
			get
			{
				IntPtr retval;
				ErrorHandler.ThrowOnFailure(_table.get_Count(out retval));
				// ToInt32 throws OverflowException on a 64-bit process if the count exceeds the
				// int range.
				return retval.ToInt32();
			}
		}

		public override IDiaTable ComObject
		{
			get { return _table; }
		}
	}
}

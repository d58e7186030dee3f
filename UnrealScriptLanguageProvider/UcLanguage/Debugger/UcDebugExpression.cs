/*
 * Evaluates a watch or immediate expression in one stack frame. Text that parses as a number
 * becomes an address property, and any other text is handed to the debugger interface.
 */
using System.Globalization;
using DebugBase;
using Microsoft.VisualStudio.Debugger.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	public class UcDebugExpression : DebugExpression
	{
		public UcDebugExpression(UcStackFrame stackFrame, string text, int radix)
			: base(stackFrame, stackFrame.Thread.EventSink.Engine, text, radix)
		{
			_debuggerInterface = stackFrame.Thread.Program.Process.DebuggerInterface;
		}

		public UcStackFrame StackFrame
		{
			get { return (UcStackFrame)base.StackFrame; }
		}

		#region DebugExpression overrides

		protected override IDebugProperty2 Evaluate(bool isAsync, enum_EVALFLAGS90 flags, int timeoutMilliseconds)
		{
			ulong address;
			if(TryDecodeAddress(Text, out address))
			{
				return new UcDebugPropertyAddress(address);
			}

			// The interface switches to this frame first so that the property built next reads
			// values in that frame's scope.
			_debuggerInterface.ChangeStack(StackFrame);
			return new UcDebugProperty(_debuggerInterface, Text);
		}

		/// <summary>
		/// Hex is used for a 0x prefix or for a leading 0 with a trailing h, and decimal otherwise:
		/// "0x1A", "01Ah" and "26" all give 26, while "-5" or " 26" fail because None allows digits
		/// only.
		/// </summary>
		private bool TryDecodeAddress(string text, out ulong value)
		{
			bool isHex = true;

			if(text.StartsWith("0x", System.StringComparison.OrdinalIgnoreCase))
			{
				text = text.Substring(2);
			}
			else if(text[0] == '0' && text.EndsWith("h", System.StringComparison.OrdinalIgnoreCase))
			{
				text = text.Substring(0, text.Length - 1);
			}
			else
			{
				isHex = false;
			}

			var style = isHex ? NumberStyles.AllowHexSpecifier : NumberStyles.None;
			return ulong.TryParse(text, style, CultureInfo.InvariantCulture, out value);
		}

		#endregion

		private UcWtInterface _debuggerInterface;
	}
}

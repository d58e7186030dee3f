/*
 * Parses expression text against one stack frame, and names the context after that frame's text.
 */
using DebugBase;
using Microsoft.VisualStudio.Debugger.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	public class UcDebugExpressionContext : DebugExpressionContext
	{
		public UcDebugExpressionContext(UcStackFrame stackFrame)
		{
			_stackFrame = stackFrame;
		}

		#region IDebugExpressionContext2 Members

		public override string Name
		{
			get { return _stackFrame.Text; }
		}

		public override IDebugExpression2 Parse(string text, enum_PARSEFLAGS flags, int radix)
		{
			// Design-time evaluation and function-as-address requests get no expression, and every
			// other request yields a UcDebugExpression bound to the frame that carries the radix.
			if((flags & enum_PARSEFLAGS.PARSE_DESIGN_TIME_EXPR_EVAL) == enum_PARSEFLAGS.PARSE_DESIGN_TIME_EXPR_EVAL)
			{
				return null;
			}
			if((flags & enum_PARSEFLAGS.PARSE_FUNCTION_AS_ADDRESS) == enum_PARSEFLAGS.PARSE_FUNCTION_AS_ADDRESS)
			{
				return null;
			}
			return new UcDebugExpression(_stackFrame, text, radix);
		}

		#endregion

		private UcStackFrame _stackFrame;
	}
}

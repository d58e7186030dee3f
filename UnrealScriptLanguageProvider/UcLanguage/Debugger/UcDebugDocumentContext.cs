/*
 * Describes a source position for the debugger as a file name and one text span, which serves as
 * both the source range and the statement range. It is built from a pending breakpoint's file-line
 * location or from a file name and a 1-based line, and Seek moves to another line by building a
 * new context.
 */
using System.IO;
using DebugBase;
using DebugBase.Extensions;
using Microsoft.VisualStudio.Debugger.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	public class UcDebugDocumentContext : DebugDocumentContext
	{
		public UcDebugDocumentContext(UcPendingBreakpoint breakpoint)
		{
			DebugBreakpointLocationCodeFileLine location = DebugBreakpointLocation.From_BP_LOCATION(breakpoint.Request.GetLocation()) as DebugBreakpointLocationCodeFileLine;
			_filename = location.Position.GetFileName();
			_span = location.Position.GetRange();
			Line = _span.iStartLine + 1;
		}

		public UcDebugDocumentContext(string filename, int line)
		{
			_filename = filename;
			Line = line;
			_span = new TextSpan
			{
				iStartLine = Line - 1,
				iStartIndex = 0,
				iEndLine = Line - 1,
				iEndIndex = 1
			};
			// When the file exists and has that line, the span widens to cover the whole line;
			// otherwise the one-character span above stays.
			if(File.Exists(filename))
			{
				string[] lines = File.ReadAllLines(filename);
				if(lines.Length >= line)
					_span = new TextSpan
					{
						iStartLine = line - 1,
						iStartIndex = 0,
						iEndLine = line - 1,
						iEndIndex = lines[line - 1].Length
					};
			}
		}

		public int Line { get; set; }

		#region Implementation

		public override string FileName
		{
			get { return _filename; }
		}

		public override TextSpan? SourceRange
		{
			get { return _span; }
		}

		public override TextSpan? StatementRange
		{
			get { return SourceRange; }
		}

		#endregion

		#region IDebugDocumentContext2 Members

		public override IDebugDocumentContext2 Seek(int count)
		{
			return new UcDebugDocumentContext(FileName, Line + count);
		}

		#endregion

		#region Fields

		private string _filename;
		private TextSpan _span;

		#endregion
	}
}

/*
 * Describes the UnrealScript program to the debugger as a node bound to UcDebugEngine's GUID, with
 * a fixed engine name and the program name passed at construction.
 */
using DebugBase;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	public sealed class UcDebugProgramNode : DebugProgramNode
	{
		const string CLSID_ProgramPublisher = "{d04d550d-1ea8-4e37-830e-700fea447688}";
		private string _programName;

		public UcDebugProgramNode(string programName)
			: base(typeof(UcDebugEngine).GUID)
		{
			_programName = programName;
		}

		public override string EngineName
		{
			get { return "UnrealScript Debug Engine"; }
		}

		public override string ProgramName
		{
			get { return _programName; }
		}
	}
}

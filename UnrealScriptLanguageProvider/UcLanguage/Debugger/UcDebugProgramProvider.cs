/*
 * COM-visible program provider under the GUID below that reports no programs; nodes for this
 * engine come from UcDebugProcess.CreateProgramNode.
 */
using System;
using DebugBase;
using Microsoft.VisualStudio.Debugger.Interop;
using System.Runtime.InteropServices;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	[GuidAttribute("3D5C0B61-07C6-452b-93C9-B7FA97E7CB10")]
	[ComVisible(true)]
	public class UcDebugProgramProvider : DebugProgramProvider
	{
		public UcDebugProgramProvider()
			:base()
		{
		}

		/// <summary>
		/// Returns null for any flags, port, process or engine filter.
		/// </summary>
		protected override IDebugProgramNode2[] GetProgramNodes(enum_PROVIDER_FLAGS flags, IDebugDefaultPort2 port, AD_PROCESS_ID processId,  Guid[] engineFilter)
		{
			return null;
		}

		/// <summary>
		/// Also returns null whatever engine or program id is asked for.
		/// </summary>
		protected override IDebugProgramNode2 GetProgramNode(enum_PROVIDER_FLAGS flags, IDebugDefaultPort2 port, AD_PROCESS_ID processId, Guid debugEngineGuid, UInt64 programId)
		{
			return null;
		}
	}
}

/*
 * Registers a COM-visible debug port supplier under the fixed GUID below, named "UnrealScript". It
 * creates UcDebugPort instances, one by default or one per port request, and refuses further ports
 * once one exists.
 */
using System.Collections.Generic;
using DebugBase;
using Microsoft.VisualStudio.Debugger.Interop;
using System.Runtime.InteropServices;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	[GuidAttribute(PortSupplierUuid)]
	[ComVisible(true)]
	public sealed class UcDebugPortSupplier : DebugPortSupplier
	{
		public const string PortSupplierUuid = "7C0AA47D-E3C2-4ced-BF77-98742C70F3EB";
		/// <summary>
		/// The same GUID wrapped in braces, for callers that expect the braced string form.
		/// </summary>
		public const string PortSupplierGuid = "{"+PortSupplierUuid+"}";

		public UcDebugPortSupplier() : base("UnrealScriptPortSupplier") { }

		public override bool CanAddPort
		{
			// Only one port may exist, so after the default port or a requested one is created,
			// adding another is refused.
			get { return this.Ports.Count == 0; }
		}

		public override string Name
		{
			get { return "UnrealScript"; }
		}

		public override string Description
		{
			get { return "Provides debugging support for UnrealEngine3-based games."; }
		}

		protected override IEnumerable<IDebugPort2> CreateDefaultPorts()
		{
			yield return new UcDebugPort(this);
		}

		protected override IDebugPort2 CreatePortForRequest(IDebugPortRequest2 request)
		{
			return new UcDebugPort(this, request);
		}
	}
}

/*
 * Creates project nodes for the package; each new UcProjectNode is sited with the shell's service
 * provider before it is returned.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
	using System;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Package;
    using Pimp.VisualStudio.Utility;
    using System.Runtime.InteropServices;

    [Guid("E17AB4A1-DF35-4579-9E91-0CFFBFB6391A")]
	internal class UcProjectFactory : ProjectFactory
	{
		internal UcProjectFactory(UnrealScriptLanguageProviderPackage package)
			: base(package)
		{
		}

		/// <summary>
		/// Yields null if the base package is not an UnrealScriptLanguageProviderPackage.
		/// </summary>
		public new UnrealScriptLanguageProviderPackage Package
		{
            get { return base.Package as UnrealScriptLanguageProviderPackage; }
		}

		protected override ProjectNode CreateProject()
		{
			var project = new UcProjectNode(Package);
			project.SetSite(VSServices.OleServiceProvider);
			return project;
		}
	}
}

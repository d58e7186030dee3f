/*
 * Creates UcProjectNode instances for the package, each sited on the shell's OLE service provider
 * before it is handed back to the base factory.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Project;
using Pimp.VisualStudio.Utility;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
    [Guid("E17AB4A1-DF35-4579-9E91-0CFFBFB6391A")]
    internal class UcProjectFactory : ProjectFactory
    {
        internal UcProjectFactory(UnrealScriptLanguageProviderPackage package)
            : base(package)
        {
        }

        public new UnrealScriptLanguageProviderPackage Package
        {
            // Uses "as", so this yields null if the base package is of another type.
            get { return base.Package as UnrealScriptLanguageProviderPackage; }
        }

        protected override ProjectNode CreateProject()
        {
            UcProjectNode project = new UcProjectNode(Package);
            project.SetSite(VSServices.OleServiceProvider);
            return project;
        }
    }
}

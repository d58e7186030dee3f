/*
 * Automation object for the UnrealScript project node; its CodeModel comes from CodeModelFactory.
 */
using Microsoft.VisualStudio.Package.Automation;
using VelraVik.UnrealScriptLanguageProvider.UcProject.UcCodeModel;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.Automation
{
    [System.Runtime.InteropServices.Guid("E11DD757-EFE2-4c6f-9CEA-EBD8AD295660")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class OAUcProject : OAProject
    {
        public OAUcProject(UcProjectNode ucProject)
            : base(ucProject)
        {
            // Nothing to do now.
        }

        public override EnvDTE.CodeModel CodeModel
        {
            get
            {
                // The factory is called on every read, and this class keeps no reference to the
                // result.
                return CodeModelFactory.CreateProjectCodeModel(this);
            }
        }
    }
}

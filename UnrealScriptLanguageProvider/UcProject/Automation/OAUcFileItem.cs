/*
 * Automation object for one UnrealScript source file; its FileCodeModel is built on first access
 * by CodeModelFactory from the node's URL and then cached.
 */
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Package.Automation;
using VelraVik.UnrealScriptLanguageProvider.UcProject.UcCodeModel;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.Automation
{
    [Guid("FE150F48-AA7B-44c9-884B-9FDF2B4E1F81")]
    [ComVisible(true)]
    public class OAUcFileItem : OAFileItem
    {
        private EnvDTE.FileCodeModel _codeModel;

        public OAUcFileItem(OAProject project, FileNode node)
            : base(project, node)
        {
        }

        public override global::EnvDTE.FileCodeModel FileCodeModel
        {
            get
            {
                // Later reads return the cached model, so the factory runs once per item; a null
                // CodeDomProvider is passed to it.
                if (_codeModel != null)
                {
                    return _codeModel;
                }

                CodeDomProvider provider = null;
                _codeModel = CodeModelFactory.CreateFileCodeModel(this, provider, Node.Url);
                return _codeModel;
            }
        }
    }
}

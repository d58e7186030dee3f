/*
 * Presents a cached method as a completion entry that inserts an overriding stub. The stub repeats
 * the method's modifiers, its kind, its return type and its drop-down signature. Its body calls
 * the same method on super, passing the parameters' display texts. The entry is listed under its
 * drop-down text and has no source location.
 */
using System.Linq;
using System.Text;
using Antlr.VisualStudio.Package;
using Pimp.VisualStudio.Utility;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    class OverrideDeclaration : UcFunction
    {
        public OverrideDeclaration(UcCachedMethod cachedElement)
            : base(cachedElement)
        {
        }

        public override string DisplayText
        {
            get { return base.DropDownText; }
        }

        public override CodeElementLocation Location
        {
            get { return null; }
        }

        public override string InsertText
        {
            get
            {
                // Indentation follows the editor settings: a tab when tabs are inserted, otherwise
                // TabSize spaces, for example four spaces when TabSize is 4.
                Microsoft.VisualStudio.Package.LanguagePreferences preferences = GetLanguageService().Preferences;

                string logicalTab = "\t";
                if (!preferences.InsertTabs)
                {
                    logicalTab = new string(' ', preferences.TabSize);
                }

                var builder = new StringBuilder();
                UcCachedMethod method = (UcCachedMethod)CachedElement;

                // Modifiers are written in this fixed order, each followed by a space. Access is
                // written only for protected methods.
                if (method.MemberAccess == IconImageIndex.LiteralProtected)
                {
                    builder.Append("protected ");
                }

                if (method.IsSimulated)
                {
                    builder.Append("simulated ");
                }

                if (method.IsServer)
                {
                    builder.Append("server ");
                }

                if (method.IsClient)
                {
                    builder.Append("client ");
                }

                if (method.IsExec)
                {
                    builder.Append("exec ");
                }

                if (method.IsReliable)
                {
                    builder.Append("reliable ");
                }

                if (method.IsLatent)
                {
                    builder.Append("latent ");
                }

                // Event takes precedence over delegate, and function is used when the method is
                // neither.
                if (IsEvent)
                {
                    builder.Append("event ");
                }
                else if (IsDelegate)
                {
                    builder.Append("delegate ");
                }
                else
                {
                    builder.Append("function ");
                }

                // A missing or empty return type adds nothing, not even a space.
                string returnType = ReturnType != null ? ReturnType.DisplayText : null;
                if (!string.IsNullOrEmpty(returnType))
                {
                    builder.Append(returnType + " ");
                }

                builder.Append(DropDownText);
                // Lines break with Environment.NewLine, which OverrideDeclarations.OnCommit
                // replaces with the buffer's own line break and indentation.
                builder.AppendLine();
                builder.Append('{');
                builder.AppendLine();
                builder.Append(logicalTab + "super.");
                builder.Append(CachedElement.Name);
                builder.Append('(');
                // Parameter display texts are joined with a comma and a space; with no parameters
                // the call reads super.Name().
                builder.Append(string.Join(", ", Parameters.Select(p => p.DisplayText).ToArray()));
                builder.Append(");");
                builder.AppendLine();
                builder.Append('}');

                return builder.ToString();
            }
        }

        public override string ToString()
        {
            return DisplayText;
        }

        #region IDeclaration Members

        /// <summary>
        /// Fetches the language service from the global service provider each time the insert text
        /// is built.
        /// </summary>
        private static UcLanguageService GetLanguageService()
        {
            return (UcLanguageService) Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof (UcLanguageService));
        }

        #endregion
    }
}

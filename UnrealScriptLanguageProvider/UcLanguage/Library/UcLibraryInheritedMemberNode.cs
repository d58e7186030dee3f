/*
 * Lists a cached UnrealScript element in the library as a member inherited from a base type. It
 * reuses UcLibraryMemberNode as is and changes only the inheritance it reports.
 */
using Antlr.VisualStudio.Package.Library;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using AntlrLanguageService = Antlr.VisualStudio.Package.AntlrLanguageService;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    public class UcLibraryInheritedMemberNode : UcLibraryMemberNode
    {
        internal UcLibraryInheritedMemberNode(AntlrLanguageService languageService, UcCachedElementBase cachedElement)
            : base(languageService, cachedElement)
        {
        }

        public override LibraryMemberInheritance? MemberInheritance
        {
            // Reports Inherited for every element, whatever its actual declaring type.
            get { return LibraryMemberInheritance.Inherited; }
        }
    }
}

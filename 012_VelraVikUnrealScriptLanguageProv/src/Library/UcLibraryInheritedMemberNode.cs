/*
 * A library member node for a cached element that differs from its base only by always reporting
 * its membership as inherited.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    using Antlr.VisualStudio.Package;
    using Antlr.VisualStudio.Package.Library;
    using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

    public class UcLibraryInheritedMemberNode : UcLibraryMemberNode
    {
        /// <summary>
        /// Internal, so only this assembly creates these nodes; both arguments go to the base node
        /// unchanged.
        /// </summary>
        internal UcLibraryInheritedMemberNode(AntlrLanguageService languageService, UcCachedElementBase cachedElement)
            : base(languageService, cachedElement)
        {
        }

        public override LibraryMemberInheritance? MemberInheritance
        {
            get
            {
                // Never null, although the property type allows it.
                return LibraryMemberInheritance.Inherited;
            }
        }
    }
}

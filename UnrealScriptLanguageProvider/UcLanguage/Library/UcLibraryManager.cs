/*
 * Supplies the UnrealScript library manager under the UnrealScript library GUID. Its factory
 * method creates the UcLibrary that the base manager uses.
 */
using System;
using Antlr.VisualStudio.Package.Library;
using AntlrLanguageService = Antlr.VisualStudio.Package.AntlrLanguageService;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    public class UcLibraryManager : AntlrLibraryManager
    {
        public UcLibraryManager(UcLanguageService languageService)
            : base(languageService, UcConstants.UnrealScriptLibraryGuid)
        {
        }

        protected override AntlrLibrary CreateLibrary(AntlrLanguageService languageService, Guid libraryGuid)
        {
            // The as cast passes null when the given service is not a UcLanguageService.
            return new UcLibrary(languageService as UcLanguageService, libraryGuid);
        }
    }
}

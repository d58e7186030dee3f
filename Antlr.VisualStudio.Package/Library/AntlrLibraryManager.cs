using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// Creates the language's library, registers it with the object manager of Visual Studio (the
    /// object browser, class view, call browser and find-symbol results read it from there) and
    /// hands it the projects that open.
    /// </summary>
    public class AntlrLibraryManager : IDisposable
    {
        private uint _cookie;
        private IVsObjectManager2 _objectManager;

        public AntlrLibraryManager(AntlrLanguageService languageService, Guid libraryGuid)
        {
            Language = languageService;
            Library = CreateLibrary(languageService, libraryGuid);
            _objectManager = languageService.Site == null ? null : languageService.Site.GetService(typeof(SVsObjectManager)) as IVsObjectManager2;
            if (_objectManager != null)
                _objectManager.RegisterSimpleLibrary(Library, out _cookie);
        }

        public AntlrLanguageService Language { get; private set; }

        public AntlrLibrary Library { get; private set; }

        protected virtual AntlrLibrary CreateLibrary(AntlrLanguageService languageService, Guid libraryGuid)
        {
            return new AntlrLibrary(languageService, libraryGuid);
        }

        public virtual void AddProject(IVsHierarchy hierarchy)
        {
            Library.AddProject(hierarchy);
        }

        public void Dispose()
        {
            if (_objectManager != null && _cookie != 0)
                _objectManager.UnregisterLibrary(_cookie);
            _objectManager = null;
            _cookie = 0;
        }
    }
}

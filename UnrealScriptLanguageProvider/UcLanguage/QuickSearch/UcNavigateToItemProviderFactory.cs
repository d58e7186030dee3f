/*
 * MEF builds this factory and fills GlyphService by import; every Navigate To request then gets a
 * new provider over the caller's service provider and those glyphs.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.QuickSearch
{
    using System;
    using System.ComponentModel.Composition;
    using Microsoft.VisualStudio.Language.Intellisense;
    using Microsoft.VisualStudio.Language.NavigateTo.Interfaces;

    /// <summary>Hands Visual Studio's Navigate To (through MEF) a provider over the UnrealScript type cache.</summary>
    [Export(typeof(INavigateToItemProviderFactory))]
    public sealed class UcNavigateToItemProviderFactory : INavigateToItemProviderFactory
    {
        [Import]
        internal IGlyphService GlyphService { get; set; }

        public bool TryCreateNavigateToItemProvider(IServiceProvider serviceProvider, out INavigateToItemProvider provider)
        {
            // Nothing here can fail, so success is reported with each fresh provider.
            provider = new UcNavigateToItemProvider(serviceProvider, GlyphService);
            return true;
        }
    }
}

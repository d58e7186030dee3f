/*
 * Represents a struct in the type cache, passing its name, base-struct name and file straight to
 * the shared type base.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    using Microsoft.VisualStudio.TextManager.Interop;
    using Microsoft.VisualStudio;

    class UcCachedStruct : UcCachedType
    {
        public UcCachedStruct(string name, string baseStruct, string filename)
            : base(name, baseStruct, filename)
        {
        }

        public override string ToString()
        {
            return string.Format("Cached Struct: {0}", UniqueName);
        }
    }
}

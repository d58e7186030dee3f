/*
 * Cached enum declaration, adding only its own ToString text to the type entry.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal class UcCachedEnum : UcCachedType
    {
        public UcCachedEnum(string name, string filename)
            : base(name, filename)
        {
        }

        public override string ToString()
        {
            return string.Format("Cached Enum: {0}", UniqueName);
        }
    }
}

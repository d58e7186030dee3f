/*
 * Represents a cached enum type, known by name and source filename, that adds only a ToString
 * label built from its UniqueName.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    class UcCachedEnum : UcCachedType
    {
        public UcCachedEnum(string name, string filename)
            : base(name, filename)
        { }

        public override string ToString()
        {
            return string.Format("Cached Enum: {0}", this.UniqueName);
        }
    }
}

/*
 * Caches an enum value under the unique name Enum.Member (e.g. EMode.Fast) and gets the short name
 * from the text after the last dot; Parent is null when the given enum element is not a
 * UcCachedType.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal class UcCachedEnumMember : UcCachedMember
    {
        public UcCachedEnumMember(string name, string value, string fileName, UcCachedElementBase @enum)
            : base(@enum.Name + "." + name, fileName)
        {
            Value = value;
            Parent = @enum as UcCachedType;
        }

        public override string Name
        {
            get { return UniqueName.Substring(UniqueName.LastIndexOf('.') + 1); }
        }
        public string Value { get; set; }
        public UcCachedType Parent { get; private set; }

        public override string ToString()
        {
            return string.Format("Cached Enum Member: {0}", UniqueName);
        }
    }
}

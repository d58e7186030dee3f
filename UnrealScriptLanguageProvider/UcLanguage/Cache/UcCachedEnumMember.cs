/*
 * Cached enum value. Its unique name is the enum's Name plus "." and the member name, and Name
 * returns the text after the last dot, so "EColor.Red" gives "Red". Parent is null when the
 * element passed in is not a UcCachedType.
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

/*
 * Caches a struct type with its base struct and file through the three-argument type constructor,
 * adding only a "Cached Struct:" label to ToString.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal class UcCachedStruct : UcCachedType
    {
        public UcCachedStruct(string name, string baseStruct, string filename)
            : base(name, baseStruct, filename)
        {
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Cached Struct: {0}", UniqueName);
        }
    }
}

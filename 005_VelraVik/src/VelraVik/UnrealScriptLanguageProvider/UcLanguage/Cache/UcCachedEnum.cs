/*
 * Caches an enum type by name and file through the two-argument base constructor, adding only a
 * "Cached Enum:" label with its unique name to ToString.
 */
using System;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal class UcCachedEnum : UcCachedType
    {
        public UcCachedEnum(string name, string filename)
            : base(name, filename)
        {
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Cached Enum: {0}", UniqueName);
        }
    }
}

/*
 * Base for members that carry UnrealScript modifier flags. It maps the access bits to an icon and
 * tests the native bit.
 */
using System;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    public abstract class UcCachedMember : UcCachedElementBase
    {
        public UcCachedMember(string uniquename, int fileid)
            : base(uniquename, fileid) { }

        public UcCachedMember(string uniqueName, string filename)
            : base(uniqueName, filename)
        {
        }

        /// <summary>
        /// A combined bit set. Access and method kind each occupy a two-bit field whose zero value
        /// (Public, Function) is the default.
        /// </summary>
        public MemberFlags Flags { get; set; }

        /// <summary>
        /// Masks with AccessMask (0x03). Any value other than Private or Protected, including 0x03,
        /// shows the public icon.
        /// </summary>
        public IconImageIndex MemberAccess
        {
            get
            {
                switch (Flags & MemberFlags.AccessMask)
                {
                    case MemberFlags.Private:
                        return IconImageIndex.LiteralPrivate;
                    case MemberFlags.Protected:
                        return IconImageIndex.LiteralProtected;
                    default:
                        return IconImageIndex.LiteralPublic;
                }
            }
        }

        public bool IsNative
        {
            get { return (Flags & MemberFlags.Native) == MemberFlags.Native; }
        }

        /// <summary>
        /// Public and Function are 0, so a bitwise test for them is always true. Compare the masked
        /// field instead, as MemberAccess and MethodType do.
        /// </summary>
        [Flags]
        public enum MemberFlags
        {
            AccessMask = Public | Private | Protected,
            Public = 0x00,
            Protected = 0x01,
            Private = 0x02,

            MethodTypeMask = Function | Event | Delegate,
            Function = 0x00,
            Event = 0x04,
            Delegate = 0x08,

            Native = 0x10,
            Static = 0x20,
            Final = 0x40,
            Simulated = 0x80,
            Server = 0x100,
            Client = 0x200,
            Exec = 0x400,
            Reliable = 0x800,
            Latent = 0x1000,
            Out = 0x2000,

            Const = 0x4000,
            Coerce = 0x8000,
            Optional = 0x10000,
            Config = 0x20000,
            GlobalConfig = 0x40000,
            Transient = 0x100000,
            EditConst = 0x200000
        }
    }
}

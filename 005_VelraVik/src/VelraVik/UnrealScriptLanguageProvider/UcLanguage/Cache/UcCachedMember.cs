/*
 * Base for cached members, carrying one flags word. Its two lowest bit pairs encode access and
 * method kind, and each higher bit is an independent modifier that MemberAccess and IsNative
 * decode.
 */
using System;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    public abstract class UcCachedMember : UcCachedElementBase
    {
        #region Enumerations
        /// <summary>
        /// Bits 0-1 hold access (0 public, 1 protected, 2 private) and bits 2-3 hold method kind (0
        /// function, 4 event, 8 delegate). Those values must be compared after masking, not tested
        /// as single bits, because Public and Function are zero.
        /// </summary>
        [Flags]
        public enum MemberFlags
        {
            AccessMask = 0x3,
            Public = 0,
            Protected = 1,
            Private = 2,

            MethodTypeMask = 0xC,
            Function = 0,
            Event = 4,
            Delegate = 8,

            Native = 0x10,
            Static = 0x20,
            Final = 0x40,
            Simulated = 0x80,
            Server = 0x0100,
            Client = 0x0200,
            Exec = 0x0400,
            Reliable = 0x0800,
            Latent = 0x1000,
            Out = 0x2000,
            Const = 0x4000,
            Coerce = 0x8000,
            Optional = 0x010000,
            Config = 0x020000,
            GlobalConfig = 0x040000,
            Transient = 0x100000,
            EditConst = 0x200000,
        }
        #endregion

        #region Constructors
        public UcCachedMember(string uniquename, int fileid)
            : base(uniquename, fileid)
        {
        }

        public UcCachedMember(string uniqueName, string filename)
            : base(uniqueName, filename)
        {
        }
        #endregion

        #region Properties
        public MemberFlags Flags { get; set; }

        public IconImageIndex MemberAccess
        {
            get
            {
                // Masking first means a value such as Protected | Static (0x21) still gives
                // Protected. The unnamed access value 3 falls through to Public by default.
                switch (Flags & MemberFlags.AccessMask)
                {
                    case MemberFlags.Private:
                        return IconImageIndex.Private;

                    case MemberFlags.Protected:
                        return IconImageIndex.Protected;

                    case MemberFlags.Public:
                    default:
                        return IconImageIndex.Public;
                }
            }
        }

        public bool IsNative
        {
            get { return (Flags & MemberFlags.Native) == MemberFlags.Native; }
        }
        #endregion
    }
}

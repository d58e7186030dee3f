/*
 * Stores a cached member's modifiers as one bit field and reads them back as an icon index and a
 * native check. MemberFlags packs access, method kind, and function or variable modifiers into
 * separate bits, and the masks pick out the fields that share bits.
 */
using System;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    public abstract class UcCachedMember : UcCachedElementBase
    {
        /// <summary>
        /// Public and Function are zero, so each means that no bit is set in its field. A member is
        /// Public when neither Protected nor Private is set.
        /// </summary>
        [Flags]
        public enum MemberFlags
        {
            // access control mask
            AccessMask = Public | Protected | Private,
            // access modifiers
            Public = 0x0000,
            Protected = 0x0001,
            Private = 0x0002,

            // function, event, or delegate
            MethodTypeMask = Function | Event | Delegate,
            // function modifers
            Function = 0x0000,
            Event = 0x0004,
            Delegate = 0x0008,
            // event/function modifiers
            Native = 0x0010,
            // function modifiers
            Static = 0x0020,
            Final = 0x0040,
            Simulated = 0x0080,
            Server = 0x0100,
            Client = 0x0200,
            Exec = 0x0400,
            Reliable = 0x0800,
            Latent = 0x1000,
            Out = 0x2000,
            Const = 0x4000,
            Coerce = 0x8000,

            // variable modifiers
            Optional = 0x10000,
            Config = 0x20000,
            GlobalConfig = 0x40000,
            Transient = 0x100000,
            EditConst = 0x200000,
        }

        public UcCachedMember(string uniquename, int fileid)
            : base(uniquename, fileid)
        {
        }

        public UcCachedMember(string uniqueName, string filename)
            : base(uniqueName, filename)
        { }

        public MemberFlags Flags
        {
            get;
            set;
        }

        public Antlr.VisualStudio.Package.IconImageIndex MemberAccess
        {
            get
            {
                // Masking with AccessMask (0x3) isolates the access bits, so Private|Static (0x22)
                // masks to 0x2 and gets the Private icon. If both access bits are set (0x3), no
                // case matches and the default returns Public.
                switch (Flags & MemberFlags.AccessMask)
                {
                    case MemberFlags.Private:
                        return Antlr.VisualStudio.Package.IconImageIndex.Private;
                    case MemberFlags.Protected:
                        return Antlr.VisualStudio.Package.IconImageIndex.Protected;
                    case MemberFlags.Public:
                    default:
                        return Antlr.VisualStudio.Package.IconImageIndex.Public;
                }
            }
        }

        public bool IsNative
        {
            get
            {
                // True whenever the Native bit is set, whatever other flags accompany it.
                return (Flags & MemberFlags.Native) == MemberFlags.Native;
            }
        }
    }
}

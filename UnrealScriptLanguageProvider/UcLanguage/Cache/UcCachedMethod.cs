/*
 * Cached function, event or delegate declared in a type, holding its parameters, locals, flags and
 * return type. The return type is kept as an id when a type object was passed, or as text
 * otherwise. ReturnType resolves it lazily through UcCache, remembers the id it finds and falls
 * back to an UnresolvedType. FindMember searches locals, then parameters, so name lookups within
 * the method see both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal class UcCachedMethod : UcCachedMember
    {
        /// <summary>
        /// 0 means no id is known yet. The type constructor sets it, and ReturnType sets it after a
        /// successful name lookup.
        /// </summary>
        private int _returnTypeId;
        /// <summary>
        /// Only the string constructor sets this, using an empty string when it is given null.
        /// </summary>
        private string _returnType;
        private string _name;

        /// <summary>
        /// The unique name is the type's unique name plus "." and the method name, for example
        /// "MyClass.Tick", and the method shares the declaring type's file id.
        /// </summary>
        public UcCachedMethod(string name, UcCachedType type, UcCachedType returnType)
            : base(type.UniqueName + "." + name, type.FileId)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("invalid method name", "name");
            }
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (returnType == null)
            {
                throw new ArgumentNullException("returnType");
            }

            _name = name;
            Parent = type;
            _returnTypeId = returnType.UniqueId;
            Parameters = new List<ICachedElement>();
            Locals = new List<ICachedElement>();
        }

        public UcCachedMethod(string name, UcCachedType type, string returnType)
            : base(type.UniqueName + "." + name, type.FileId)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("invalid method name", "name");
            }
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (returnType == null)
            {
                returnType = string.Empty;
            }

            _name = name;
            Parent = type;
            _returnType = returnType;
            Parameters = new List<ICachedElement>();
            Locals = new List<ICachedElement>();
        }

        public override string Name
        {
            get { return _name; }
        }

        public UcCachedType Parent { get; private set; }

        /// <summary>
        /// The stored id is tried first. If the type it named was removed, the id now maps to an
        /// UnresolvedType, which is returned. Otherwise the text is resolved and its id remembered.
        /// If nothing is found, an UnresolvedType named after the text is returned without storing
        /// an id, so later calls try again.
        /// </summary>
        public UcCachedType ReturnType
        {
            get
            {
                UcCachedType type = null;

                if (_returnTypeId != 0)
                {
                    // try by id
                    type = UcCache.GetType(_returnTypeId);
                }

                if (type == null)
                {
                    // try by name
                    type = UcCache.ResolveType(_returnType, this);
                }

                if (type != null)
                {
                    _returnTypeId = type.UniqueId;
                }
                else
                {
                        // we can't find this type, return a fake UcCachedType with the name of
                        // the return type.
                        type = UcCache.GetUnresolvedType(_returnType);
                }

                return type;
            }
        }

        /// <summary>
        /// The text exactly as given; resolution never changes it.
        /// </summary>
        public string ReturnTypeText
        {
            get { return _returnType; }
        }

        public IList<ICachedElement> Parameters { get; set; }

        public IList<ICachedElement> Locals { get; set; }

        /// <summary>
        /// Masks with MethodTypeMask (0x0C). Function (0) and the combination 0x0C both show the
        /// method icon.
        /// </summary>
        public IconImageIndex MethodType
        {
            get
            {
                switch (Flags & MemberFlags.MethodTypeMask)
                {
                    case MemberFlags.Event:
                        return IconImageIndex.Event;
                    case MemberFlags.Delegate:
                        return IconImageIndex.Delegate;
                    default:
                        return IconImageIndex.ContainerMethodPublic;
                }
            }
        }

        public bool IsStatic
        {
            get { return (Flags & MemberFlags.Static) == MemberFlags.Static; }
        }

        public bool IsFinal
        {
            get { return (Flags & MemberFlags.Final) == MemberFlags.Final; }
        }

        public bool IsSimulated
        {
            get { return (Flags & MemberFlags.Simulated) == MemberFlags.Simulated; }
        }

        /// <summary>
        /// Tests with != 0, which for a single-bit flag gives the same answer as comparing with the
        /// flag.
        /// </summary>
        public bool IsServer
        {
            get { return (Flags & MemberFlags.Server) != 0; }
        }

        public bool IsClient
        {
            get { return (Flags & MemberFlags.Client) != 0; }
        }

        public bool IsExec
        {
            get { return (Flags & MemberFlags.Exec) != 0; }
        }

        public bool IsReliable
        {
            get { return (Flags & MemberFlags.Reliable) != 0; }
        }

        public bool IsLatent
        {
            get { return (Flags & MemberFlags.Latent) != 0; }
        }

        /// <summary>
        /// includeInherited is ignored. Locals are searched before parameters, so a local with a
        /// parameter's name wins. Every entry must be a UcCachedElementBase or the Cast throws.
        /// </summary>
        public override ICachedElement FindMember(string memberName, System.StringComparison comparisonType, bool includeInherited)
        {
            return
                Locals.Concat(Parameters).Cast<UcCachedElementBase>()
                .Where(p => p.Name.Equals(memberName, comparisonType)).FirstOrDefault();
        }

        /// <summary>
        /// For Go To Definition this returns Location.Seek even when Location is empty.
        /// </summary>
        public override Microsoft.VisualStudio.TextManager.Interop.TextSpan GetLocation(VSConstants.VSStd97CmdID cmd)
        {
            if (cmd == VSConstants.VSStd97CmdID.GotoDefn)
            {
                return Location.Seek;
            }

            return base.GetLocation(cmd);
        }

        public override string ToString()
        {
            return string.Format("Cached Method: {0}", UniqueName);
        }
    }
}

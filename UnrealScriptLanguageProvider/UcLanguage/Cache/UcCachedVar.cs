/*
 * Represents a variable in the type cache, named by its container's unique name plus a dot plus
 * its own name, and sharing the container's file id. Its type is kept as text and resolved lazily
 * through UcCache, with the found type's id remembered so later reads try the id first. Unresolved
 * names fall back to a placeholder type from the cache, and an array dimension wraps the result in
 * a TypeArray.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    using System;
    using Microsoft.VisualStudio.TextManager.Interop;
    using Microsoft.VisualStudio;
    using System.Collections.Generic;

    class UcCachedVar : UcCachedMember
    {
        private Name _name;
        private string _arrayDim;
        private int _typeid;
        private string _typename;

        /// <summary>
        /// Leaves _arrayDim null, which marks the variable as non-array so Type returns the type
        /// unwrapped.
        /// </summary>
        public UcCachedVar(string name, string type, UcCachedElementBase containingElement)
            : base(containingElement.UniqueName + "." + name, containingElement.FileId)
        {
            this._name = new Name(name);
            this._typename = type;
            this._arrayDim = null;
            this.Parent = containingElement;
        }

        public UcCachedVar(string name, string type, string arrayDim, UcCachedElementBase containingElement)
            : base(containingElement.UniqueName + "." + name, containingElement.FileId)
        {
            this._name = new Name(name);
            this._arrayDim = arrayDim;
            this._typename = type;
            this.Parent = containingElement;
        }

        public override string Name
        {
            get { return _name.ToString(); }
        }

        public UcCachedElementBase Parent { get; private set; }

        public bool IsConfig
        {
            get
            {
                // True for either flag, so a globalconfig variable also counts as config.
                return (Flags & (MemberFlags.Config | MemberFlags.GlobalConfig)) != 0;
            }
        }

        public bool IsGlobalConfig
        {
            get
            {
                return (Flags & (MemberFlags.GlobalConfig)) != 0;
            }
        }

        internal UcCachedType Type
        {
            get
            {
                UcCachedType t = null;

                // Zero means no id is cached yet; the id is stored only after ResolveType
                // succeeds, never from the unresolved fallback, so an unknown name is resolved
                // again on each read.
                if (_typeid != 0)
                    t = UcCache.GetType(_typeid);

                if (t == null)
                {
                    t = UcCache.ResolveType(_typename);
                    if (t != null)
                        _typeid = t.UniqueId;
                }

                if (t == null)
                {
                    t = UcCache.GetUnresolvedType(_typename);
                }

                if (_arrayDim != null)
                {
                    // A new wrapper is built on every read; the cached id refers to the element
                    // type, not the array.
                    t = new TypeArray(t, _arrayDim);
                }

                return t;
            }
        }

        public string ReturnTypeText
        {
            get
            {
                if (Type != null)
                    return Type.Name;

                return _typename;
            }
        }

        private IEnumerable<UcCachedElementBase> Members
        {
            get
            {
                return Type.Members;
            }
        }

        public override TextSpan GetLocation(VSConstants.VSStd97CmdID cmd)
        {
            // Go to Definition jumps to the variable's stored seek position; every other command
            // uses the base class's location.
            if ((uint)cmd == (uint)VSConstants.VSStd97CmdID.GotoDefn)
            {
                return this.Location.Seek;
            }

            return base.GetLocation(cmd);
        }

        public override string ToString()
        {
            return string.Format("Cached Var: {0}", UniqueName);
        }

    }
}

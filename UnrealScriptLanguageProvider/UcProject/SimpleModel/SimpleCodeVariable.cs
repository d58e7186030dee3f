/*
 * Presents a cached UnrealScript variable (UcCachedVar) through the EnvDTE CodeVariable2
 * interface. Readable facts come from the cached element: the access level from its flag bits, the
 * doc comment from its description, and the prototype from its type text and name. Kind,
 * IsCodeType and IsGeneric are fixed values. Children is a collection created once in the
 * constructor. Every setter, and most other members, throw NotImplementedException.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using EnvDTE;
using EnvDTE80;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel
{
    public class SimpleCodeVariable : SimpleCodeElement, CodeVariable2
    {
        /// <summary>
        /// Created once per variable and returned by Children; nothing in this class adds to it.
        /// </summary>
        private CodeElements _children;
        internal SimpleCodeVariable(DTE dte, CodeElements collection, UcCachedVar element)
            : base(dte, collection, element)
        {
            _children = new SimpleCodeElementCollection(DTE, this);
        }

        /// <summary>
        /// Narrows the base CachedElement; the cast relies on the base having been given the
        /// UcCachedVar passed to this constructor.
        /// </summary>
        private UcCachedVar CachedElement
        {
            get
            {
                return (UcCachedVar)base.CachedElement;
            }
        }

        public override CodeElements Children
        {
            get { return _children; }
        }

        public override bool IsCodeType
        {
            get { return false; }
        }

        public override vsCMElement Kind
        {
            get { return vsCMElement.vsCMElementVariable; }
        }

        public vsCMAccess Access
        {
            get
            {
                var variable = this.CachedElement;
                // A missing cached element is reported as public rather than failing.
                if (variable == null)
                    return vsCMAccess.vsCMAccessPublic;

                // Non-access bits are masked off first, so a variable flagged Protected together
                // with other flags still maps to protected. Any masked value other than Private or
                // Protected, including no access bits at all, falls through to public.
                switch (variable.Flags & UcCachedMember.MemberFlags.AccessMask)
                {
                    case UcCachedMember.MemberFlags.Private:
                        return vsCMAccess.vsCMAccessPrivate;

                    case UcCachedMember.MemberFlags.Protected:
                        return vsCMAccess.vsCMAccessProtected;

                    case UcCachedMember.MemberFlags.Public:
                    default:
                        return vsCMAccess.vsCMAccessPublic;
                }
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public CodeAttribute AddAttribute(string Name, string Value, object Position)
        {
            throw new NotImplementedException();
        }

        public CodeElements Attributes
        {
            get { throw new NotImplementedException(); }
        }

        public string Comment
        {
            get
            {
                // Always empty; only DocComment carries text from the cache.
                return string.Empty;
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public string DocComment
        {
            get
            {
                var variable = this.CachedElement;
                if (variable == null)
                    return string.Empty;

                // Returns the description as the cache holds it; only a missing element is turned
                // into an empty string.
                return variable.Description;
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public object InitExpression
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public bool IsConstant
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public bool IsShared
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public object Parent
        {
            get { throw new NotImplementedException(); }
        }

        public CodeTypeRef Type
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public string get_Prototype(int Flags)
        {
            // Flags is ignored. The prototype is the type text, a space, then the name, so a
            // variable named Health with type text int gives "int Health".
            UcCachedVar element = CachedElement;
            return string.Format("{0} {1}", element.ReturnTypeText, element.Name);
        }

        public vsCMConstKind ConstKind
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public bool IsGeneric
        {
            get { return false; }
        }
    }
}

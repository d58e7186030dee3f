/*
 * Wraps a cached UnrealScript method as an EnvDTE CodeFunction/CodeFunction2. Every read goes
 * through CachedElement, which finds the method again by its parent type's id and its name.
 * Access, CanOverride, IsShared and DocComment return a default when that lookup fails.
 * get_Prototype builds a signature string from the cached return type and parameters. Editing
 * members and several queries throw NotImplementedException.
 */
using System;
using System.ComponentModel;

using EnvDTE;
using EnvDTE80;
using UcLanguage = VelraVik.UnrealScriptLanguageProvider.UcLanguage;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel
{
    public class SimpleCodeFunction : SimpleCodeElement, CodeFunction, CodeFunction2
    {
        private CodeElements _children;
        private CodeElements _parameters;

        internal SimpleCodeFunction(DTE dte, CodeElements collection, UcLanguage.Cache.UcCachedMethod element)
            : base(dte, collection, element)
        {
            // Both collections start empty, and nothing in this class adds to them. Children and
            // Parameters return them as they were created, and get_Prototype reads the parameter
            // list from the cached method instead.
            _children = new SimpleCodeElementCollection(this.DTE, this);
            _parameters = new SimpleCodeElementCollection(this.DTE, this);
        }

        private UcLanguage.Cache.UcCachedMethod CachedElement
        {
            // Each read repeats the cache lookup by parent id and name before casting the result.
            get { return (UcLanguage.Cache.UcCachedMethod)base.CachedElement; }
        }

        #region abstract class SimpleCodeElement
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
            get { return vsCMElement.vsCMElementFunction; }
        }
        #endregion

        #region CodeFunction members

        public vsCMAccess Access
        {
            get
            {
                UcLanguage.Cache.UcCachedMethod element = this.CachedElement;
                // A method that is no longer in the cache reports public access.
                if (element == null)
                    return vsCMAccess.vsCMAccessPublic;

                // Only the access bits are kept. For example, flags with Private and other bits
                // set mask down to Private and map to vsCMAccessPrivate.
                switch (element.Flags & UcLanguage.Cache.UcCachedMember.MemberFlags.AccessMask)
                {
                case UcLanguage.Cache.UcCachedMember.MemberFlags.Private:
                    return vsCMAccess.vsCMAccessPrivate;

                case UcLanguage.Cache.UcCachedMember.MemberFlags.Protected:
                    return vsCMAccess.vsCMAccessProtected;

                case UcLanguage.Cache.UcCachedMember.MemberFlags.Public:
                // Public, a missing access bit, or any other masked value all report public
                // access.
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

        public CodeParameter AddParameter(string Name, object Type, object Position)
        {
            throw new NotImplementedException();
        }

        public CodeElements Attributes
        {
            get { throw new NotImplementedException(); }
        }

        public bool CanOverride
        {
            get
            {
                UcLanguage.Cache.UcCachedMethod element = this.CachedElement;
                if (element == null)
                    return false;

                // A final method cannot be overridden, and a method missing from the cache also
                // reports false.
                return !element.IsFinal;
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        public string Comment
        {
            get
            {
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
                UcLanguage.Cache.UcCachedMethod element = this.CachedElement;
                // A missing method yields an empty string rather than null.
                if (element == null)
                    return string.Empty;

                return element.Description;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public vsCMFunction FunctionKind
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsOverloaded
        {
            get
            {
                // Overloads are not tracked, so every function reports that it is not overloaded.
                return false;
            }
        }

        public bool IsShared
        {
            get
            {
                UcLanguage.Cache.UcCachedMethod element = this.CachedElement;
                if (element == null)
                    return false;

                // A static UnrealScript method is reported as shared.
                return element.IsStatic;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool MustImplement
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

        public CodeElements Overloads
        {
            get { throw new NotImplementedException(); }
        }

        public CodeElements Parameters
        {
            get { return _parameters; }
        }

        public object Parent
        {
            get { throw new NotImplementedException(); }
        }

        public void RemoveParameter(object Element)
        {
            throw new NotImplementedException();
        }

        public CodeTypeRef Type
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
        #endregion

        #region CodeFunction2 Members

        public string get_Prototype(int Flags)
        {
            // Flags is ignored. The result has the form ReturnType Name(Type1 a, Type2 b). When
            // the return type text is empty, the leading type and space are left out, so a method
            // Tick with one var parameter float DeltaTime gives Tick(float DeltaTime). Each
            // this.CachedElement read repeats the cache lookup.
            string result = this.CachedElement.ReturnTypeText;
            if (!string.IsNullOrEmpty(result))
                result += " ";
            result += this.CachedElement.Name + "(";
            for (int i = 0; i < CachedElement.Parameters.Count; i++)
            {
                // A comma and space separate the parameters, so none is written before the first
                // one.
                if (i > 0)
                    result += ", ";
                // Var parameters are printed as their type text followed by their name. Any other
                // parameter object falls back to its ToString().
                if (this.CachedElement.Parameters[i] is UcLanguage.Cache.UcCachedVar)
                {
                    UcLanguage.Cache.UcCachedVar var = (UcLanguage.Cache.UcCachedVar)this.CachedElement.Parameters[i];
                    result += var.ReturnTypeText + " " + var.Name;
                }
                else
                    result += this.CachedElement.Parameters[i].ToString();
            }
            result += ")";
            return result;
        }

        public bool IsGeneric
        {
            get
            {
                return false;
            }
        }

        public vsCMOverrideKind OverrideKind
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

        #endregion
    }
}

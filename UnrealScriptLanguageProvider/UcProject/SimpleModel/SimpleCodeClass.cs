/*
 * Presents a cached UnrealScript class or state as an EnvDTE CodeClass/CodeClass2 so automation
 * clients can browse it. The wrapper keeps no copy of the type's data. Each read goes through
 * CachedElement, which looks the type up again in UcCache by id. Bases, DerivedTypes and Members
 * turn the cached types or members they find into wrappers through SimpleCodeElementFactory. Each
 * of those three collections is built on its first successful read and then kept, so later cache
 * changes do not show in it. Most editing and metadata members throw NotImplementedException.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

using EnvDTE;
using EnvDTE80;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel
{
    /// <summary>
    /// Wraps either a class or a state. Nothing in this type tells the two apart, because each
    /// constructor only hands its element to the base constructor.
    /// </summary>
    public class SimpleCodeClass : SimpleCodeElement, CodeClass, CodeClass2
    {
        /// <summary>
        /// Holds the member wrappers once Members has built them. It stays null until a read finds
        /// the type in the cache, and nothing resets it afterwards.
        /// </summary>
        private CodeElements _members;
        /// <summary>
        /// Holds the result of Bases and is filled under the same rule as _members.
        /// </summary>
        private CodeElements _bases;
        /// <summary>
        /// Holds the result of DerivedTypes and is filled under the same rule as _members.
        /// </summary>
        private CodeElements _derived;

        internal SimpleCodeClass(DTE dte, CodeElements collection, UcLanguage.Cache.UcCachedClass element)
            : base(dte, collection, element)
        {
        }

        internal SimpleCodeClass(DTE dte, CodeElements collection, UcLanguage.Cache.UcCachedState element)
            : base(dte, collection, element)
        {
        }

        /// <summary>
        /// Casts whatever the base lookup returns on this read. If the type has left the cache, the
        /// null result passes through the cast as null.
        /// </summary>
        private UcLanguage.Cache.UcCachedType CachedElement
        {
            get { return (UcLanguage.Cache.UcCachedType)base.CachedElement; }
        }

        #region abstract class SimpleCodeElement
        public override CodeElements Children
        {
            // Children and Members share one collection, so walking the tree through Children
            // triggers the same lazy build.
            get { return this.Members; }
        }
        public override bool IsCodeType
        {
            get { return true; }
        }
        public override vsCMElement Kind
        {
            get { return vsCMElement.vsCMElementClass; }
        }
        #endregion

        #region CodeClass members

        public vsCMAccess Access
        {
            get
            {
                // Every class reports public access, and the setter rejects any change.
                return vsCMAccess.vsCMAccessPublic;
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

        public CodeElement AddBase(object Base, object Position)
        {
            throw new NotImplementedException();
        }

        public CodeClass AddClass(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access)
        {
            throw new NotImplementedException();
        }

        public CodeDelegate AddDelegate(string Name, object Type, object Position, vsCMAccess Access)
        {
            throw new NotImplementedException();
        }

        public CodeEnum AddEnum(string Name, object Position, object Bases, vsCMAccess Access)
        {
            throw new NotImplementedException();
        }

        public CodeFunction AddFunction(string Name, vsCMFunction Kind, object Type, object Position, vsCMAccess Access, object Location)
        {
            throw new NotImplementedException();
        }

        public CodeInterface AddImplementedInterface(object Base, object Position)
        {
            throw new NotImplementedException();
        }

        public CodeProperty AddProperty(string GetterName, string PutterName, object Type, object Position, vsCMAccess Access, object Location)
        {
            throw new NotImplementedException();
        }

        public CodeStruct AddStruct(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access)
        {
            throw new NotImplementedException();
        }

        public CodeVariable AddVariable(string Name, object Type, object Position, vsCMAccess Access, object Location)
        {
            throw new NotImplementedException();
        }

        public CodeElements Attributes
        {
            get { throw new NotImplementedException(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CodeElements Bases
        {
            get
            {
                // The collection is built only once. After that, the stored collection is returned
                // even if the cache changes later.
                if (_bases == null)
                {
                    UcLanguage.Cache.UcCachedType cachedElement = this.CachedElement;
                    // If the type is no longer in the cache, a fresh empty collection is returned
                    // and not stored, so the next read tries the lookup again.
                    if (cachedElement == null)
                        return new SimpleCodeElementCollection(this.DTE, this);

                    // This keeps every global type whose id equals the base type's id, so the
                    // result is normally zero or one element. A type with no base type yields an
                    // empty result.
                    UcLanguage.Cache.UcCachedType[] baseTypes =
                        UcLanguage.Cache.UcCache
                        .GlobalTypes
                        .Where(i => cachedElement.BaseType != null && i.UniqueId == cachedElement.BaseType.UniqueId)
                        .ToArray();
                    // Each wrapper receives result as its owning collection, so its Collection
                    // property points back at this collection.
                    SimpleCodeElementCollection result = new SimpleCodeElementCollection(this.DTE, this);
                    foreach (UcLanguage.Cache.UcCachedType baseTypeElement in baseTypes)
                    {
                        CodeElement newElement = SimpleCodeElementFactory.GetCodeElementForCachedElement(this.DTE, result, baseTypeElement);
                        // The factory returns null for cached kinds it does not wrap. Those are
                        // left out rather than added as null entries.
                        if (newElement != null)
                            result.Add(newElement);
                    }
                    _bases = result;
                }
                return _bases;

            }
        }
        public string Comment
        {
            get
            {
                // No plain comment is kept, so callers get an empty string. The description text
                // is available through DocComment instead.
                return string.Empty;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CodeElements DerivedTypes
        {
            get
            {
                // Uses the same build-once rule as Bases.
                if (_derived == null)
                {
                    UcLanguage.Cache.UcCachedType cachedElement = this.CachedElement;
                    // Nothing is stored while the type is missing from the cache, so a later read
                    // can still build the list.
                    if (cachedElement == null)
                        return new SimpleCodeElementCollection(this.DTE, this);

                    // Matches types whose BaseType id equals this type's id, so only direct
                    // subclasses are listed. Global types whose BaseType is null are skipped.
                    UcLanguage.Cache.UcCachedType[] derived =
                        UcLanguage.Cache.UcCache
                        .GlobalTypes
                        .Where(i => i.BaseType != null && i.BaseType.UniqueId == cachedElement.UniqueId)
                        .ToArray();
                    SimpleCodeElementCollection result = new SimpleCodeElementCollection(this.DTE, this);
                    foreach (UcLanguage.Cache.UcCachedType derivedElement in derived)
                    {
                        // Derived types are wrapped by their own cached kind. Any kind the factory
                        // does not handle yields null and is skipped.
                        CodeElement newElement = SimpleCodeElementFactory.GetCodeElementForCachedElement(this.DTE, result, derivedElement);
                        if (newElement != null)
                            result.Add(newElement);
                    }
                    // The list of subclasses is fixed from this point on. A subclass added to the
                    // cache later will not appear in it.
                    _derived = result;
                }
                return _derived;

            }
        }
        public string DocComment
        {
            get
            {
                // Returns the cached type's Description as the documentation comment.
                return this.CachedElement.Description;
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        public CodeElements ImplementedInterfaces
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsAbstract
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CodeElements Members
        {
            get
            {
                // Uses the same build-once rule as Bases, so the member list reflects the cache as
                // it was at the first successful read.
                if (_members == null)
                {
                    UcLanguage.Cache.UcCachedType element = this.CachedElement;
                    // Returns an empty collection without storing it, so a later read retries once
                    // the type is back in the cache.
                    if (element == null)
                        return new SimpleCodeElementCollection(this.DTE, this);

                    SimpleCodeElementCollection result = new SimpleCodeElementCollection(this.DTE, this);
                    foreach (UcLanguage.Cache.UcCachedElementBase child in element.Members)
                    {
                        // Only members recorded in the same file as the type are listed. For
                        // example, when the type has FileId 3, a member carrying FileId 7 is
                        // skipped.
                        if (child.FileId != element.FileId)
                            continue;

                        // The factory wraps methods, vars, structs, classes and states. Any other
                        // member kind comes back null and is dropped just below.
                        CodeElement newElement = SimpleCodeElementFactory.GetCodeElementForCachedElement(this.DTE, result, child);
                        if (newElement != null)
                            result.Add(newElement);
                    }
                    _members = result;
                }
                return _members;
            }
        }
        public CodeNamespace Namespace
        {
            get { throw new NotImplementedException(); }
        }

        public object Parent
        {
            get { throw new NotImplementedException(); }
        }

        public void RemoveBase(object Element)
        {
            throw new NotImplementedException();
        }

        public void RemoveInterface(object Element)
        {
            throw new NotImplementedException();
        }

        public void RemoveMember(object Element)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region CodeClass2 Members

        public bool get_IsDerivedFrom(string FullName)
        {
            throw new NotImplementedException();
        }

        public CodeEvent AddEvent(string Name, string FullDelegateName, bool CreatePropertyStyleEvent, object Location, vsCMAccess Access)
        {
            throw new NotImplementedException();
        }

        public vsCMClassKind ClassKind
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

        public vsCMDataTypeKind DataTypeKind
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

        public vsCMInheritanceKind InheritanceKind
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
            get
            {
                // Always false for these wrappers.
                return false;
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

        public CodeElements PartialClasses
        {
            get { throw new NotImplementedException(); }
        }

        public CodeElements Parts
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}

/*
 * Wraps a cached UnrealScript struct as an EnvDTE CodeStruct/CodeStruct2. Like the class wrapper,
 * it looks its struct up again in UcCache on every read. Members is built once, from the struct's
 * same-file members, through SimpleCodeElementFactory, and Children returns that same collection.
 * Bases is always empty, both Comment and DocComment return the cached Description, and the
 * editing members and most metadata members throw.
 */
using System;
using System.ComponentModel;

using EnvDTE;
using EnvDTE80;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel
{
    public class SimpleCodeStruct : SimpleCodeElement, CodeStruct, CodeStruct2
    {
        /// <summary>
        /// Stays null until Members first finds the struct in the cache, and is then reused for
        /// every later read.
        /// </summary>
        private CodeElements _members;
        /// <summary>
        /// Created on the first read of Bases and reused afterwards.
        /// </summary>
        private CodeElements _bases;

        internal SimpleCodeStruct(DTE dte, CodeElements collection, UcLanguage.Cache.UcCachedStruct element)
            : base(dte, collection, element)
        {
        }

        private UcLanguage.Cache.UcCachedStruct CachedElement
        {
            // The base lookup result is cast to a struct; a null result, meaning the struct has
            // left the cache, stays null.
            get { return (UcLanguage.Cache.UcCachedStruct)base.CachedElement; }
        }

        #region abstract class SimpleCodeElement
        public override bool IsCodeType
        {
            get { return true; }
        }
        public override vsCMElement Kind
        {
            get { return vsCMElement.vsCMElementStruct; }
        }
        public override CodeElements Children
        {
            // Children and Members return the same lazily built collection.
            get { return Members; }
        }
        #endregion

        #region CodeStruct members

        public vsCMAccess Access
        {
            get
            {
                // Every struct reports public access.
                return vsCMAccess.vsCMAccessPublic;;
            }
            set
            {
                // Changing the access is rejected with NotSupportedException, where the other
                // setters here use NotImplementedException.
                throw new NotSupportedException();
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

        public CodeElements Bases
        {
            get {
                // Structs report no bases. The collection wraps a zero-length array, so it stays
                // empty, and an Add on it would throw because arrays are fixed-size.
                if (_bases == null)
                    _bases = new SimpleCodeElementCollection(this.DTE, this, new CodeElement[0]);
                return _bases; }
        }

        public string Comment
        {
            get
            {
                // Comment and DocComment return the same Description text, unlike the class
                // wrapper, whose Comment is empty.
                return CachedElement.Description;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public CodeElements DerivedTypes
        {
            get { throw new NotImplementedException(); }
        }

        public string DocComment
        {
            get
            {
                return CachedElement.Description;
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

        public CodeElements Members
        {
            get
            {
                // The collection is built only once, so members added to the cache later do not
                // appear.
                if (_members == null)
                {
                    UcLanguage.Cache.UcCachedStruct element = this.CachedElement;
                    // If the struct is missing from the cache, an empty collection is returned and
                    // not stored, so the next read tries again.
                    if (element == null)
                        return new SimpleCodeElementCollection(this.DTE, this);

                    SimpleCodeElementCollection result = new SimpleCodeElementCollection(this.DTE, this);
                    foreach (UcLanguage.Cache.UcCachedElementBase child in element.Members)
                    {
                        // Members recorded in a different file from the struct are skipped. For
                        // example, with the struct at FileId 2, a member at FileId 5 is omitted.
                        if (child.FileId != element.FileId)
                            continue;

                        // The factory gives null for kinds it does not wrap, and those entries are
                        // not added.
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

        #region CodeStruct2 members

        public bool get_IsDerivedFrom(string FullName)
        {
            throw new NotImplementedException();
        }

        public CodeEvent AddEvent(string Name, string FullDelegateName, bool CreatePropertyStyleEvent, object Position, vsCMAccess Access)
        {
            throw new NotImplementedException();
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

        public bool IsGeneric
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

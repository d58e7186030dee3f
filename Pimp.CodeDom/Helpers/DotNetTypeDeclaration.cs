/*
 * Presents a reflected Type as an ITypeDeclaration. A static dictionary keeps a single wrapper per
 * Type, and every navigation that yields a type goes back through FromType. This covers base type,
 * interfaces, nested types, generic arguments and the owner of a nested type. Member lists such as
 * events, fields, methods and properties are built on first read, wrapped in the member
 * declaration classes, and kept for the life of the cached wrapper. Methods, fields and the other
 * member wrappers in turn call FromType for the types they mention, so the whole graph shares one
 * object per Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pimp.CodeDom.Helpers
{
    /// <summary>
    /// Read-only view of a reflected Type. Instances are obtained only through FromType, which
    /// keeps at most one wrapper per Type.
    /// </summary>
    public class DotNetTypeDeclaration : ITypeDeclaration
    {
        /// <summary>
        /// Every member of a type, public or not, instance or static.
        /// </summary>
        private const BindingFlags AllMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Maps each Type to its single wrapper, so reference comparison between wrappers matches
        /// comparison of the reflected types. Entries are never removed.
        /// </summary>
        private static Dictionary<Type, DotNetTypeDeclaration> _declarationCache;
        /// <summary>
        /// Each of these stays null until its property is first read, then holds the built array.
        /// Because the wrapper itself is never evicted from the cache, these arrays are kept as
        /// long as the process runs.
        /// </summary>
        private IEventDeclaration[] _events;
        private IFieldDeclaration[] _fields;
        private ITypeReference[] _interfaces;
        private IMethodDeclaration[] _methods;
        private ITypeDeclaration[] _nestedTypes;
        private IPropertyDeclaration[] _properties;
        private ICustomAttribute[] _attributes;
        private IType[] _genericArguments;

        static DotNetTypeDeclaration()
        {
            _declarationCache = new Dictionary<Type, DotNetTypeDeclaration>();
        }

        /// <summary>
        /// Private so that all creation goes through FromType and the cache.
        /// </summary>
        private DotNetTypeDeclaration(Type type)
        {
            this.Type = type;
        }

        /// <summary>
        /// Returns the cached wrapper if one exists, otherwise creates, stores and returns a new
        /// one. The lookup and the insert are not guarded by a lock.
        /// </summary>
        public static DotNetTypeDeclaration FromType(Type type)
        {
            DotNetTypeDeclaration declaration;
            // A null type makes TryGetValue throw ArgumentNullException. Example: two calls with
            // typeof(int) return the same object, and the second call is only a lookup.
            if (_declarationCache.TryGetValue(type, out declaration))
                return declaration;
            declaration = new DotNetTypeDeclaration(type);
            // Add throws on a duplicate key, so this insert relies on the lookup just above having
            // missed.
            _declarationCache.Add(type, declaration);
            return declaration;
        }

        /// <summary>
        /// Set only by the constructor, so a wrapper always stands for the Type it was cached
        /// under.
        /// </summary>
        public Type Type { get; private set; }

        #region ITypeDeclaration Members

        public ITypeDeclaration Resolve()
        {
            return this;
        }

        public bool Abstract
        {
            get
            {
                return this.Type.IsAbstract;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ITypeReference BaseType
        {
            get
            {
                // Wraps through the cache, so the base type of every subclass is the same wrapper
                // instance. System.Object and interfaces have none.
                return Type.BaseType == null ? null : FromType(Type.BaseType);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool BeforeFieldInit
        {
            get
            {
                // The C# compiler sets this flag on a type with no explicit static constructor. It
                // lets the runtime run the type initializer at any time before the first static
                // field access.
                return (this.Type.Attributes & TypeAttributes.BeforeFieldInit) == TypeAttributes.BeforeFieldInit;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ICollection<IEventDeclaration> Events
        {
            get
            {
                // Each member list below is built on first read and then kept. Later changes to
                // the reflected type are not picked up.
                if (this._events == null)
                    this._events = (from e in this.Type.GetEvents(AllMembers)
                                    select new DotNetEventDeclaration(e)).ToArray();
                return this._events;
            }
        }

        public ICollection<IFieldDeclaration> Fields
        {
            get
            {
                if (this._fields == null)
                    this._fields = (from f in this.Type.GetFields(AllMembers)
                                    select new DotNetFieldDeclaration(f)).ToArray();
                return this._fields;
            }
        }

        public bool Interface
        {
            get
            {
                return this.Type.IsInterface;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ICollection<ITypeReference> Interfaces
        {
            get
            {
                // GetInterfaces returns every interface the type implements, including those from
                // base types and inherited interfaces. Each one is wrapped via the cache.
                if (this._interfaces == null)
                    this._interfaces = (from i in this.Type.GetInterfaces()
                                        select FromType(i)).ToArray();
                return this._interfaces;
            }
        }

        /// <summary>
        /// AllMembers has no DeclaredOnly, so this also lists non-private inherited instance
        /// methods, such as those of System.Object, as well as property and event accessors.
        /// </summary>
        public ICollection<IMethodDeclaration> Methods
        {
            get
            {
                if (this._methods == null)
                {
                    this._methods = (from m in this.Type.GetMethods(AllMembers)
                                     select new DotNetMethodDeclaration(m)).ToArray();
                }
                return this._methods;
            }
        }

        public ICollection<ITypeDeclaration> NestedTypes
        {
            get
            {
                if (this._nestedTypes == null)
                {
                    // Nested types are not inherited through reflection, so this lists only types
                    // declared directly inside this one.
                    this._nestedTypes = (from t in this.Type.GetNestedTypes(AllMembers)
                                         select FromType(t)).ToArray();
                }
                return this._nestedTypes;
            }
        }

        public ICollection<IPropertyDeclaration> Properties
        {
            get
            {
                if (this._properties == null)
                    this._properties = (from p in this.Type.GetProperties(AllMembers)
                                        select new DotNetPropertyDeclaration(p)).ToArray();
                return this._properties;
            }
        }

        public bool RuntimeSpecialName
        {
            get { return (this.Type.Attributes & TypeAttributes.RTSpecialName) == TypeAttributes.RTSpecialName; }
            set { throw new NotSupportedException(); }
        }

        public bool Sealed
        {
            get
            {
                return this.Type.IsSealed;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool SpecialName
        {
            get { return this.Type.IsSpecialName; }
            set { throw new NotSupportedException(); }
        }

        public TypeVisibility Visibility
        {
            // Example: a class nested as private has the masked value NestedPrivate and maps to
            // TypeVisibility.NestedPrivate. A top-level internal class masks to NotPublic, which
            // is zero, and maps to TypeVisibility.Private.
            get
            {
                // The masked value ranges from 0 to 7.
                switch (this.Type.Attributes & TypeAttributes.VisibilityMask)
                {
                    case TypeAttributes.NestedAssembly: return TypeVisibility.NestedAssembly;
                    case TypeAttributes.NestedFamily: return TypeVisibility.NestedFamily;
                    case TypeAttributes.NestedFamANDAssem: return TypeVisibility.NestedFamilyAndAssembly;
                    case TypeAttributes.NestedFamORAssem: return TypeVisibility.NestedFamilyOrAssembly;
                    case TypeAttributes.NestedPrivate: return TypeVisibility.NestedPrivate;
                    case TypeAttributes.NestedPublic: return TypeVisibility.NestedPublic;
                    case TypeAttributes.NotPublic: return TypeVisibility.Private;
                    case TypeAttributes.Public: return TypeVisibility.Public;
                    default:
                        throw new NotSupportedException();
                }
            }
            set { throw new NotSupportedException(); }
        }

        public ICollection<ICustomAttribute> Attributes
        {
            get
            {
                // Unlike the member wrappers, which rebuild their attribute list on every read,
                // the type caches its attributes after the first read.
                if (this._attributes == null)
                    this._attributes = (from attr in this.Type.GetCustomAttributes(false)
                                        select new DotNetCustomAttribute(attr)).ToArray();
                return this._attributes;
            }
        }

        public string Documentation
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region ITypeReference Members

        /// <summary>
        /// For a constructed type such as List&lt;int&gt;, this returns the cached wrapper of
        /// List&lt;T&gt;. A generic definition maps to its own wrapper.
        /// </summary>
        public ITypeReference GenericType
        {
            // Reflection throws InvalidOperationException for a type that is not generic.
            get { return FromType(Type.GetGenericTypeDefinition()); }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region INamespace Members

        public string Name
        {
            get
            {
                return this.Type.Name;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string Namespace
        {
            get
            {
                return this.Type.Namespace;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The enclosing type of a nested type, else the module.
        /// </summary>
        public object Owner
        {
            get
            {
                // A nested type returns its enclosing type's cached wrapper. A top-level type gets
                // a new DotNetModule on every read, so two reads are distinct objects.
                return this.Type.DeclaringType != null ? (object)FromType(this.Type.DeclaringType) : new DotNetModule(this.Type.Module);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool ValueType
        {
            get
            {
                return this.Type.IsValueType;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion


        /// <summary>
        /// Orders by full name.
        /// </summary>
        public int CompareTo(IType other)
        {
            ITypeReference reference = other as ITypeReference;
            // Example: System.String gives "System.String". A type in the global namespace has a
            // null Namespace, so it gives ".Foo". A non-type other always makes this one sort
            // after it.
            return reference == null ? 1 : string.CompareOrdinal(this.Namespace + "." + this.Name, reference.Namespace + "." + reference.Name);
        }


        public ICollection<IType> GenericArguments
        {
            get
            {
                // Holds the type arguments of a constructed type, or the type parameters of a
                // definition. A non-generic type caches an empty array.
                if (this._genericArguments == null)
                    this._genericArguments = (from arg in this.Type.GetGenericArguments()
                                              select FromType(arg)).ToArray();
                return this._genericArguments;
            }
        }

        public int CompareTo(IGenericArgumentProvider other)
        {
            // A provider that is not an IType becomes null, so the call above returns 1.
            return CompareTo(other as IType);
        }
    }
}

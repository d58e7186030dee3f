/*
 * Presents a reflection MethodInfo as a read-only IMethodDeclaration. Flags are read straight from
 * the MethodInfo, or tested against its attribute and calling-convention bits. Related types,
 * methods and attributes are wrapped in DotNetTypeDeclaration, new DotNetMethodDeclaration
 * instances and DotNetCustomAttribute. Parameters are the one member cached: the array is built on
 * first read and reused after that. Setters that have a body throw NotSupportedException, and
 * Resolve returns the instance itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Pimp.CodeDom.Helpers
{
    public class DotNetMethodDeclaration : IMethodDeclaration
    {
        /// <summary>
        /// The wrapped reflection method, which every member reads; it is assigned only in the
        /// constructor.
        /// </summary>
        private MethodInfo _method;
        /// <summary>
        /// Lazily filled by Parameters and null until the first read.
        /// </summary>
        private IParameterDeclaration[] _parameters;

        public DotNetMethodDeclaration(MethodInfo method)
        {
            this._method = method;
        }

        #region IMethodDeclaration Members

        public bool Abstract
        {
            get { return this._method.IsAbstract; }
            set { throw new NotSupportedException(); }
        }

        public IMethodBody Body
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

        public bool Final
        {
            get { return this._method.IsFinal; }
            set { throw new NotSupportedException(); }
        }

        public bool HideBySignature
        {
            get { return this._method.IsHideBySig; }
            set { throw new NotSupportedException(); }
        }

        public bool NewSlot
        {
            // This test is true exactly when the method claims a new vtable slot.
            get { return (this._method.Attributes & MethodAttributes.NewSlot) == MethodAttributes.NewSlot; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Yields a new array of zero or one element on each read. GetBaseDefinition returns the
        /// first declaration in the override chain, not the immediate parent: if C overrides B and
        /// B overrides A, the list for C holds A's method.
        /// </summary>
        public ICollection<IMethodReference> Overrides
        {
            get { // The base definition is the method overridden; a method that overrides none has none.
return this._method.GetBaseDefinition() == this._method ? new IMethodReference[0] : new IMethodReference[] { new DotNetMethodDeclaration(this._method.GetBaseDefinition()) }; }
        }

        public bool RuntimeSpecialName
        {
            get { return ((this._method.Attributes & MethodAttributes.RTSpecialName) == MethodAttributes.RTSpecialName); }
            set { throw new NotSupportedException(); }
        }

        public bool SpecialName
        {
            get { return this._method.IsSpecialName; }
            set { throw new NotSupportedException(); }
        }

        public bool Static
        {
            get { return this._method.IsStatic; }
            set { throw new NotSupportedException(); }
        }

        public bool Virtual
        {
            get { return this._method.IsVirtual; }
            set { throw new NotSupportedException(); }
        }

        public MethodVisibility Visibility
        {
            get
            {
                // MemberAccessMask keeps only the three access bits. For example, a protected
                // internal method carries FamORAssem and maps to FamilyOrAssembly. Values outside
                // the seven listed cases fall to the default branch and throw.
                switch (this._method.Attributes & MethodAttributes.MemberAccessMask)
                {
                    case MethodAttributes.PrivateScope: return MethodVisibility.PrivateScope;
                    case MethodAttributes.Private: return MethodVisibility.Private;
                    case MethodAttributes.FamANDAssem: return MethodVisibility.FamilyAndAssembly;
                    case MethodAttributes.FamORAssem: return MethodVisibility.FamilyOrAssembly;
                    case MethodAttributes.Assembly: return MethodVisibility.Assembly;
                    case MethodAttributes.Family: return MethodVisibility.Family;
                    case MethodAttributes.Public: return MethodVisibility.Public;
                    default:
                        throw new NotSupportedException();
                }
            }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region IMemberReference Members

        public IMethodDeclaration Resolve()
        {
            return this;
        }

        #endregion

        #region IMethodReference Members

        public IMethodReference GenericMethod
        {
            // Reflection's GetGenericMethodDefinition throws InvalidOperationException when the
            // method is not generic, so this getter is meaningful only for generic methods.
            get { return new DotNetMethodDeclaration(this._method.GetGenericMethodDefinition()); }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region IMemberDeclaration Members

        public IType DeclaringType
        {
            get { return DotNetTypeDeclaration.FromType(this._method.DeclaringType); }
            set { throw new NotSupportedException(); }
        }

        public string Name
        {
            get { return this._method.Name; }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region IMemberReference Members


        /// <summary>
        /// Orders by ordinal comparison of names only. Overloads sharing a name therefore compare
        /// equal, and a null other sorts before any named method.
        /// </summary>
        public int CompareTo(IMemberReference other)
        {
            return string.CompareOrdinal(this.Name, other == null ? null : other.Name);
        }

        #endregion

        #region IMethodSignature Members

        public CallingConvention CallingConvention
        {
            get
            {
                // Managed methods use the platform default.
                return CallingConvention.Winapi;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool ExplicitThis
        {
            get
            {
                // True only when the ExplicitThis calling-convention bit is set, meaning the
                // instance pointer is passed as an explicit first parameter.
                return (this._method.CallingConvention & CallingConventions.ExplicitThis) ==
                        CallingConventions.ExplicitThis;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool HasThis
        {
            get
            {
                // The HasThis bit marks an instance method. A static method leaves it clear and
                // reads false.
                return (this._method.CallingConvention & CallingConventions.HasThis) == CallingConventions.HasThis;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ICollection<IParameterDeclaration> Parameters
        {
            get
            {
                // The first read builds the wrappers and stores them, and later reads return that
                // same array. Being an array, it rejects Add and Remove with
                // NotSupportedException.
                if (this._parameters == null)
                    this._parameters = (from p in this._method.GetParameters()
                                        select new DotNetParameterDeclaration(p)).ToArray();
                return this._parameters;
            }
        }

        public IMethodReturnType ReturnType
        {
            get
            {
                // A new return-type holder wrapping the reflected return type is built on each
                // read; void methods produce the wrapped System.Void.
                return new MethodReturnType { Type = DotNetTypeDeclaration.FromType(this._method.ReturnType) };
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IGenericArgumentProvider Members

        public ICollection<IType> GenericArguments
        {
            // An empty collection for a non-generic method. For a generic method definition it
            // lists the type parameters, and for a constructed one the actual type arguments.
            get { return this._method.GetGenericArguments().Select(DotNetTypeDeclaration.FromType).ToArray(); }
        }

        #endregion

        #region System.IComparable<IGenericArgumentProvider> Members

        public int CompareTo(IGenericArgumentProvider other)
        {
            // The other object is cast to a member reference. A provider that is not a member
            // becomes null and so compares as a null name.
            return CompareTo(other as IMemberReference);
        }

        #endregion

        #region ICustomAttributeProvider Members

        public ICollection<ICustomAttribute> Attributes
        {
            // Unlike Parameters, attributes are not cached: each read rebuilds the array from
            // attributes declared directly on the method.
            get { return this._method.GetCustomAttributes(false).Select(attr => new DotNetCustomAttribute(attr)).ToArray(); }
        }

        #endregion

        #region IDocumentationProvider Members

        /// <summary>
        /// Gets or sets the documentation.
        /// </summary>
        /// <value>The documentation.</value>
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
    }
}

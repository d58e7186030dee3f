/*
 * Holds a type's full declaration: flags, base type, interfaces, nested types, attributes,
 * documentation, and its events, fields, methods and properties. The four member lists are
 * TypeMemberCollection instances, each built with a reference to this declaration; the other three
 * are plain lists. All of them start empty and are returned directly for callers to fill. As a
 * declaration, the type resolves to itself.
 */
using Pimp.CodeDom.Collections;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    /// <summary>
    /// Represents the base implementation of a type definition.
    /// </summary>
    public class TypeDeclaration : TypeReference, ITypeDeclaration
    {
        #region Fields
        /// <summary>
        /// Each member collection receives this declaration when built. Interfaces, nested types
        /// and attributes use plain lists instead.
        /// </summary>
        private TypeMemberCollection<IEventDeclaration> _events;
        private TypeMemberCollection<IFieldDeclaration> _fields;
        private TypeMemberCollection<IMethodDeclaration> _methods;
        private TypeMemberCollection<IPropertyDeclaration> _properties;

        private List<ITypeReference> _interfaces;
        private List<ITypeDeclaration> _nestedTypes;
        private List<ICustomAttribute> _attributes; 
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs a new instance of the <see cref="TypeDeclaration"/> class.
        /// </summary>
        public TypeDeclaration()
        {
            // The member collections receive this declaration before the plain lists below exist.
            // Any use of the declaration while those collections are being built sees those lists
            // as null.
            _events = new TypeMemberCollection<IEventDeclaration>(this);
            _fields = new TypeMemberCollection<IFieldDeclaration>(this);
            _methods = new TypeMemberCollection<IMethodDeclaration>(this);
            _properties = new TypeMemberCollection<IPropertyDeclaration>(this);

            _interfaces = new List<ITypeReference>();
            _nestedTypes = new List<ITypeDeclaration>();
            _attributes = new List<ICustomAttribute>();
        }
        #endregion

        #region ITypeDeclaration Members
        public bool Abstract { get; set; }

        public ITypeReference BaseType { get; set; }

        public bool BeforeFieldInit { get; set; }

        /// <summary>
        /// Events, Fields, Methods and Properties return the collections themselves, not copies, so
        /// adding or removing through them changes this declaration.
        /// </summary>
        public ICollection<IEventDeclaration> Events
        {
            get { return _events; }
        }

        public ICollection<IFieldDeclaration> Fields
        {
            get { return _fields; }
        }

        public bool Interface { get; set; }

        /// <summary>
        /// Interfaces holds type references, while NestedTypes holds full declarations.
        /// </summary>
        public ICollection<ITypeReference> Interfaces
        {
            get { return _interfaces; }
        }

        public ICollection<IMethodDeclaration> Methods
        {
            get { return _methods; }
        }

        public ICollection<ITypeDeclaration> NestedTypes
        {
            get { return _nestedTypes; }
        }

        public ICollection<IPropertyDeclaration> Properties
        {
            get { return _properties; }
        }

        public bool RuntimeSpecialName { get; set; }

        public bool Sealed { get; set; }

        public bool SpecialName { get; set; }

        public TypeVisibility Visibility { get; set; }
        #endregion

        #region IType Members
        /// <summary>
        /// Overrides TypeReference.Resolve, so a declaration used as a reference resolves to itself
        /// with no lookup.
        /// </summary>
        public override ITypeDeclaration Resolve()
        {
            return this;
        }
        #endregion

        #region ICustomAttributeProvider Members
        public ICollection<ICustomAttribute> Attributes { get { return _attributes; } }
        #endregion

        #region IDocumentationProvider Members
        public string Documentation { get; set; } 
        #endregion
    }
}

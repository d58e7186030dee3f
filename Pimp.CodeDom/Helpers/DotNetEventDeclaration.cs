/*
 * Presents a reflection EventInfo as a read-only IEventDeclaration. Each getter reads the
 * EventInfo when called and wraps what it gets in the sibling wrappers: accessors in
 * DotNetMethodDeclaration through Wrap, types through DotNetTypeDeclaration.FromType, and
 * attributes in DotNetCustomAttribute. Nothing is cached, so repeated reads build new wrapper
 * objects. Setters that have a body throw NotSupportedException, and Resolve returns the instance
 * itself, since the reflected event already is the declaration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pimp.CodeDom.Helpers
{
    public class DotNetEventDeclaration : IEventDeclaration
    {
        /// <summary>
        /// The wrapped reflection event, which every member reads; it is set only by the
        /// constructor.
        /// </summary>
        private EventInfo _event;

        public DotNetEventDeclaration(EventInfo @event)
        {
            this._event = @event;
        }

        #region IEventDeclaration Members

        /// <summary>
        /// A new method wrapper is created on each read, so two reads return distinct objects for
        /// the same accessor; an absent accessor (C# events have no raise method) gives null.
        /// </summary>
        public IMethodReference AddMethod
        {
            // The parameterless GetAddMethod returns only a public accessor, so an event with a
            // non-public add accessor reports null here.
            get { return Wrap(this._event.GetAddMethod()); }
            set { throw new NotSupportedException(); }
        }

        public IMethodReference InvokeMethod
        {
            get { return Wrap(this._event.GetRaiseMethod()); }
            set { throw new NotSupportedException(); }
        }

        public IMethodReference RemoveMethod
        {
            // As with AddMethod, only a public remove accessor is found; a non-public one yields
            // null.
            get { return Wrap(this._event.GetRemoveMethod()); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Null passes straight through, so a missing accessor surfaces as a null reference instead
        /// of a wrapper around null.
        /// </summary>
        private static IMethodReference Wrap(MethodInfo method)
        {
            return method == null ? null : new DotNetMethodDeclaration(method);
        }

        public bool RuntimeSpecialName
        {
            // Masks the RTSpecialName flag out of the event attributes; the result is true only
            // when that bit is set.
            get { return ((this._event.Attributes & EventAttributes.RTSpecialName) == EventAttributes.RTSpecialName); }
            set { throw new NotSupportedException(); }
        }

        public bool SpecialName
        {
            get { return this._event.IsSpecialName; }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region IMemberDeclaration Members

        public IType DeclaringType
        {
            get { return DotNetTypeDeclaration.FromType(this._event.DeclaringType); }
            set { throw new NotSupportedException(); }
        }

        public string Name
        {
            get { return this._event.Name; }
            set { throw new NotSupportedException(); }
        }

        #endregion

        public int CompareTo(IMemberReference other)
        {
            // Orders members by ordinal name comparison. A null other is compared as a null name,
            // and CompareOrdinal sorts null first, so any named event compares greater than null.
            return string.CompareOrdinal(this.Name, other == null ? null : other.Name);
        }

        #region ICustomAttributeProvider Members

        public ICollection<ICustomAttribute> Attributes
        {
            // Only attributes declared directly on the event are read, because inherited ones are
            // excluded by the false argument. A new array is built on each read.
            get { return this._event.GetCustomAttributes(false).Select(attr => new DotNetCustomAttribute(attr)).ToArray(); }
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

        #region IMemberReference Members


        public IEventDeclaration Resolve()
        {
            return this;
        }

        #endregion

        #region IEventReference Members

        public ITypeReference EventType
        {
            get
            {
                // The event's type is its delegate handler type, such as EventHandler, wrapped
                // through the shared type factory.
                return DotNetTypeDeclaration.FromType(this._event.EventHandlerType);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IEventReference Members


        public IEventReference GenericEvent
        {
            get
            {
                // A constant null: the wrapper never reports a generic event it was derived from.
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    }
}

/*
 * Models a namespace as a settable name plus a list of type declarations; Types returns the list
 * itself, so callers add or remove types directly through it.
 */
using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    /// <summary>
    /// A named namespace holding type declarations.
    /// </summary>
    public class Namespace : INamespace
    {
        private List<ITypeDeclaration> _types;

        public Namespace()
        {
            _types = new List<ITypeDeclaration>();
        }

        public string Name { get; set; }

        public ICollection<ITypeDeclaration> Types
        {
            get { return _types; }
        }
    }
}

/*
 * Describes a method as code refers to it. The name and owner come from MemberReference; this
 * class adds calling details, the return type, and lists of parameters and generic arguments that
 * the model builder fills in.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class MethodReference : MemberReference, IMethodReference
    {
        private List<IParameterDeclaration> _parameters;
        /// <summary>
        /// Generic arguments given to this method reference, kept in the order they were added.
        /// </summary>
        private List<IType> _genericArguments;

        /// <summary>
        /// Both lists exist from construction, so callers can add to Parameters and
        /// GenericArguments at once without null checks.
        /// </summary>
        public MethodReference()
        {
            _parameters = new List<IParameterDeclaration>();
            _genericArguments = new List<IType>();
        }

        public virtual IMethodDeclaration Resolve()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets or sets the generic marked method.
        /// </summary>
        public IMethodReference GenericMethod { get; set; }
        
        public CallingConvention CallingConvention { get; set; }

        public bool ExplicitThis { get; set; }
        
        public bool HasThis { get; set; }

        public ICollection<IParameterDeclaration> Parameters { get { return _parameters; } }

        public IMethodReturnType ReturnType { get; set; }

        public ICollection<IType> GenericArguments { get { return _genericArguments; } }

        public int CompareTo(IGenericArgumentProvider obj)
        {
            throw new NotImplementedException();
        }
    }
}

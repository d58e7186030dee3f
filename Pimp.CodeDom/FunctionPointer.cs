/*
 * Type node for a function pointer, made of a calling convention, two this-related flags, a return
 * type and parameter declarations. The parameter list is created empty in the constructor, and
 * Parameters hands it out for editing in place. CallingConvention is the enum from
 * System.Runtime.InteropServices.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pimp.CodeDom
{
    public class FunctionPointer : CodeModelType, IFunctionPointer
    {
        private List<IParameterDeclaration> _parameters;

        public FunctionPointer()
        {
            _parameters = new List<IParameterDeclaration>();
        }

        public CallingConvention CallingConvention
        {
            get;
            set;
        }
        
        public bool ExplicitThis
        {
            get;
            set;
        }

        public bool HasThis
        {
            get;
            set;
        }

        public ICollection<IParameterDeclaration> Parameters
        {
            get 
            {
                return _parameters;
            }
        }

        public IMethodReturnType ReturnType
        {
            get;
            set;
        }
    }
}

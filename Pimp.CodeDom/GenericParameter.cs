/*
 * Generic parameter model that extends the owner and position data with a name, a variance, type
 * constraints and custom attributes. Both lists are created empty in the constructor. They are
 * edited in place through Constraints and Attributes.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class GenericParameter : GenericArgument, IGenericParameter
    {
        private List<IType> _constraints;
        private List<ICustomAttribute> _attributes;

        public GenericParameter()
        {
            _constraints = new List<IType>();
            _attributes = new List<ICustomAttribute>();
        }

        public ICollection<IType> Constraints
        {
            get 
            {
                return _constraints;
            }
        }

        public string Name
        {
            get;
            set;
        }

        public GenericParameterVariance Variance
        {
            get;
            set;
        }

        public ICollection<ICustomAttribute> Attributes
        {
            get 
            {
                return _attributes;
            }
        }
    }
}

/*
 * Custom attribute model, made of a reference to the constructor to call and its argument
 * expressions. The arguments are kept in a list that is created empty and edited through
 * Arguments.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class CustomAttribute : ICustomAttribute
    {
        private List<IExpression> _arguments;

        public CustomAttribute()
        {
            _arguments = new List<IExpression>();
        }

        public ICollection<IExpression> Arguments
        {
            get 
            {
                return _arguments;
            }
        }

        public IMethodReference Constructor
        {
            get;
            set;
        }
    }
}

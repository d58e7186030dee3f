/*
 * Describes what a method returns: its type plus the custom attributes placed on the return value,
 * kept in a list that starts empty.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class MethodReturnType : IMethodReturnType
    {
        private List<ICustomAttribute> _attributes;

        public MethodReturnType()
        {
            _attributes = new List<ICustomAttribute>();
        }

        public IType Type { get; set; }

        public ICollection<ICustomAttribute> Attributes { get { return _attributes; } }
    }
}

/*
 * Names a parameter. ParameterDeclaration derives from this class and overrides Resolve to return
 * itself.
 */
using System;

namespace Pimp.CodeDom
{
    public class ParameterReference : IParameterReference
    {
        public virtual IParameterDeclaration Resolve()
        {
            throw new NotImplementedException();
        }

        public string Name { get; set; }
    }
}

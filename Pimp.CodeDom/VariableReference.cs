using System;

namespace Pimp.CodeDom
{
    /// <summary>
    /// Represents a reference to a variable.
    /// </summary>
    public class VariableReference : IVariableReference
    {
        /// <summary>
        /// Always throws unless overridden.
        /// </summary>
        public virtual IVariableDeclaration Resolve()
        {
            throw new System.NotImplementedException();
        }
    }
}

/*
 * Anything carrying custom attributes, exposed as a get-only, editable collection.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public interface ICustomAttributeProvider
    {
        System.Collections.Generic.ICollection<ICustomAttribute> Attributes { get; }
    }
}

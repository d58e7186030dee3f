/*
 * Resource whose contents are held inline as a settable byte array.
 */
using System;

namespace Pimp.CodeDom
{
    public interface IEmbeddedResource : IResource, System.IComparable<IResource>
    {
        byte[] Value { get; set; }
    }
}

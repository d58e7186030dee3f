/*
 * Resource stored in a file, given by location, integer offset and hash bytes.
 */
using System;

namespace Pimp.CodeDom
{
    public interface IFileResource : IResource, System.IComparable<IResource>
    {
        byte[] HashValue { get; set; }
        string Location { get; set; }
        int Offset { get; set; }
    }
}

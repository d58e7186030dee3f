/*
 * A named resource of a module, with its visibility. Name and Module are plain settable values
 * with no checks.
 */
namespace Pimp.CodeDom
{
    public class Resource : IResource
    {
        public IModule Module { get; set; }

        public string Name { get; set; }

        public int CompareTo(IResource other)
        {
            throw new System.NotImplementedException();
        }

        public ResourceVisibility Visibility { get; set; }
    }
}

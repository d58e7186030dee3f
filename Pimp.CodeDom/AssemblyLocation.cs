/*
 * Adds a settable location string to the assembly reference data.
 */
namespace Pimp.CodeDom
{
    public class AssemblyLocation : AssemblyReference, IAssemblyLocation
    {
        public string Location
        {
            get;
            set;
        }
    }
}

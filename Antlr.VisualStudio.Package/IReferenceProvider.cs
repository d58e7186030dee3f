/*
 * Supplies an element's references, each one an IReference place of use.
 */
using System.Collections.Generic;

namespace Antlr.VisualStudio.Package
{
    public interface IReferenceProvider
    {
        IEnumerable<IReference> GetReferences();
    }
}

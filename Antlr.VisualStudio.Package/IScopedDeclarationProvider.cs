using System.Collections.Generic;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Gives the declarations visible at a position inside this element.
    /// </summary>
    public interface IScopedDeclarationProvider
    {
        IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col);
    }
}

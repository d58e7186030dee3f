using System.Collections.Generic;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Gives the declarations that may follow an operator such as "." (or all of them for null).
    /// </summary>
    public interface IDeclarationProvider
    {
        IEnumerable<IDeclaration> GetDeclarations(string op);
    }
}

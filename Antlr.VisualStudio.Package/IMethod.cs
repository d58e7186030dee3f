using System.Collections.Generic;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// A signature shown in a method tip.
    /// </summary>
    public interface IMethod
    {
        string Name { get; }
        string Description { get; }
        string Type { get; }
        IList<IParameter> Parameters { get; }
    }
}

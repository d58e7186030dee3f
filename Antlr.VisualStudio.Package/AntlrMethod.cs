/*
 * Holds one method's name, description, type and parameter list; Parameters starts as an empty
 * list rather than null.
 */
using System.Collections.Generic;

namespace Antlr.VisualStudio.Package
{
    public class AntlrMethod : IMethod
    {
        public AntlrMethod()
        {
            Parameters = new List<IParameter>();
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public IList<IParameter> Parameters { get; set; }
    }
}

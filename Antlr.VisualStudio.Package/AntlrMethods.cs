/*
 * Serves a fixed array of IMethod entries to the editor's method tip by index. Counts, names,
 * descriptions and types come straight from each entry, while the display text of a parameter is
 * built when it is asked for.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Package;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// The overloads of a method tip. A parameter is displayed as its type and name, in the order
    /// TypePrefixed asks for.
    /// </summary>
    public class AntlrMethods : Methods
    {
        private readonly IMethod[] _methods;

        public AntlrMethods()
            : this(Enumerable.Empty<IMethod>())
        {
        }

        public AntlrMethods(IEnumerable<IMethod> methods)
        {
            // A null sequence becomes an empty array. ToArray copies the entries, so later changes
            // to the sequence passed in do not change the tip.
            _methods = (methods ?? Enumerable.Empty<IMethod>()).ToArray();
        }

        public override int GetCount()
        {
            return _methods.Length;
        }

        public override string GetName(int index)
        {
            return _methods[index].Name;
        }

        public override string GetDescription(int index)
        {
            return _methods[index].Description;
        }

        public override string GetType(int index)
        {
            return _methods[index].Type;
        }

        public override int GetParameterCount(int index)
        {
            IList<IParameter> parameters = _methods[index].Parameters;
            // A null Parameters list counts as zero parameters.
            return parameters == null ? 0 : parameters.Count;
        }

        public override void GetParameterInfo(int index, int parameter, out string name, out string display, out string description)
        {
            IParameter info = _methods[index].Parameters[parameter];
            name = info.Name;
            description = info.Description;
            // Example: Type "int" and Name "count" display as "int count" when TypePrefixed is
            // set, else as "count int"; with no type the display is just "count".
            if (string.IsNullOrEmpty(info.Type))
                display = info.Name;
            else if (TypePrefixed)
                display = info.Type + " " + info.Name;
            else
                display = info.Name + " " + info.Type;
        }
    }
}

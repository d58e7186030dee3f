/*
 * Holds a list of references for the editor's reference list and answers each query by index from
 * one array, built and sorted once in the constructor.
 */
using System.Collections.Generic;
using System.Linq;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// The references of a symbol, sorted by location.
    /// </summary>
    public class AntlrReferences : References
    {
        private readonly IReference[] _references;

        public AntlrReferences(IEnumerable<IReference> references)
        {
            // Null becomes empty. OrderBy compares Location values with their default comparer and
            // is a stable sort, so references at equal locations keep their input order.
            _references = (references ?? Enumerable.Empty<IReference>()).OrderBy(reference => reference.Location).ToArray();
        }

        public override int GetCount()
        {
            return _references.Length;
        }

        public override CodeSpan GetLocation(int index)
        {
            return _references[index].Location;
        }

        public override string GetDisplayText(int index)
        {
            return _references[index].DisplayText;
        }

        public override IconImageIndex GetGlyph(int index)
        {
            return _references[index].Glyph;
        }

        public override bool IsValidReference(int index)
        {
            return _references[index].IsValid;
        }
    }
}

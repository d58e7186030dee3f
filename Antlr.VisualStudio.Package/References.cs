/*
 * Abstract, index-based list of references, each with a location, display text, glyph and validity
 * flag.
 */
namespace Antlr.VisualStudio.Package
{
	public abstract class References
	{
		public abstract int GetCount();

		public abstract CodeSpan GetLocation(int index);

		public abstract string GetDisplayText(int index);

		public abstract IconImageIndex GetGlyph(int index);

		public abstract bool IsValidReference(int index);
	}
}

using Microsoft.VisualStudio.Package;

namespace Pimp.VisualStudio.Utility
{
    /// <summary>
    /// Helpers over the language service's Source.
    /// </summary>
    public static class SourceExtensions
    {
        /// <summary>
        /// The colorizer's tokens for one line of the source's buffer.
        /// </summary>
        public static TokenInfo[] GetLineInfo(this Source source, int line)
        {
            return source.GetColorizer().GetLineInfo(source.GetTextLines(), line, source.ColorState);
        }
    }
}

/*
 * Lets TextSpan values call the shell's TextSpanHelper checks as instance methods. Each method
 * passes its arguments straight through and returns the helper's answer unchanged. The rules on
 * inclusive ends and span order are therefore the helper's, not this class's.
 */
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// TextSpanHelper as extension methods.
    /// </summary>
    public static class TextSpanExtensions
    {
        public static bool IsEmpty(this TextSpan span)
        {
            return TextSpanHelper.IsEmpty(span);
        }

        public static bool IsPositive(this TextSpan span)
        {
            return TextSpanHelper.IsPositive(span);
        }

        /// <summary>
        /// Argument order follows TextSpanHelper: line first, then column.
        /// </summary>
        public static bool ContainsInclusive(this TextSpan span, int line, int col)
        {
            return TextSpanHelper.ContainsInclusive(span, line, col);
        }

        /// <summary>
        /// True when span lies inside container.
        /// </summary>
        public static bool IsEmbedded(this TextSpan span, TextSpan container)
        {
            // The receiver is passed first as the inner span and container second, matching the
            // helper's parameter order.
            return TextSpanHelper.IsEmbedded(span, container);
        }

        public static bool IsSameSpan(this TextSpan span, TextSpan other)
        {
            return TextSpanHelper.IsSameSpan(span, other);
        }
    }
}

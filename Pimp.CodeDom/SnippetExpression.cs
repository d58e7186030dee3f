/*
 * An expression given as raw source text in Value, kept unchanged.
 */
namespace Pimp.CodeDom
{
    public sealed class SnippetExpression : Expression, ISnippetExpression
    {
        public string Value { get; set; }
    }
}

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Texts of the undo entries the source creates.
    /// </summary>
    internal static class SR
    {
        public const string CommentSelection = "Comment Selection";
        public const string UncommentSelection = "Uncomment Selection";
    }
}

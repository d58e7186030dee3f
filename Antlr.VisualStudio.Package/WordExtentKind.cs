namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// What a word extent covers: the expression at a position (WORDEXT_FINDEXPRESSION) or the
    /// single name.
    /// </summary>
    public enum WordExtentKind
    {
        Expression,
        Declaration
    }
}

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Which word is meant, as the move type of WORDEXTFLAGS gives it.
    /// </summary>
    public enum WordExtentLocation
    {
        Current = 0,
        Previous = 1,
        Next = 2,
        Nearest = 3
    }
}

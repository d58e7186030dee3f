/*
 * Empty implementation of IChildLanguage with only a parameterless constructor.
 */
namespace Antlr.VisualStudio.Package
{
    public class ChildLanguage : IChildLanguage
    {
        public ChildLanguage()
        {
        }
    }
}

/*
 * One parameter's name, description and type, as read by AntlrMethods.
 */
namespace Antlr.VisualStudio.Package
{
    public class AntlrParameter : IParameter
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
    }
}

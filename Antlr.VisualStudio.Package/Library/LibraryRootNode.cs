using System.Collections.Generic;
using System.Linq;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The top of the library: one child for each project. Its update count moves with every
    /// project added and with the counts of the projects.
    /// </summary>
    public class LibraryRootNode : AntlrLibraryNode
    {
        private readonly List<LibraryProjectNode> _projects = new List<LibraryProjectNode>();
        private uint _revision;

        public LibraryRootNode(AntlrLanguageService languageService)
            : base(languageService)
        {
        }

        protected List<LibraryProjectNode> ProjectsList
        {
            get { return _projects; }
        }

        public IEnumerable<LibraryProjectNode> Projects
        {
            get { return _projects; }
        }

        public virtual void AddProject(LibraryProjectNode project)
        {
            _projects.Add(project);
            _revision++;
        }

        public override IEnumerable<AntlrLibraryNode> Children
        {
            get { return _projects.Cast<AntlrLibraryNode>(); }
        }

        public override uint UpdateCount
        {
            get { return _projects.Aggregate(_revision, (count, project) => count + project.UpdateCount); }
        }
    }
}

/*
 * Keeps each assembly's AssemblyManager back-reference in step with its membership in this list.
 * Collection<T> routes Add, Insert, the indexer setter, Remove and Clear through the four
 * overrides below. Inserting or replacing points the incoming assembly at this collection's
 * manager. Removing, replacing or clearing sets the outgoing assembly's manager to null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Pimp.CodeDom.Collections
{
    public class AssemblyManagerAssembliesCollection : Collection<IAssembly>
    {
        public AssemblyManagerAssembliesCollection(IAssemblyManager assemblyManager)
        {
            this.AssemblyManager = assemblyManager;
        }

        public AssemblyManagerAssembliesCollection(IAssemblyManager assemblyManager, IList<IAssembly> assemblies)
            : base(assemblies)
        {
            this.AssemblyManager = assemblyManager;
        }

        public IAssemblyManager AssemblyManager { get; private set; }

        protected override void ClearItems()
        {
            // The snapshot must be taken first, because base.ClearItems empties Items and the old
            // assemblies could no longer be reached to detach them.
            var oldAssemblies = this.Items.ToArray();
            base.ClearItems();
            foreach (var a in oldAssemblies)
                a.AssemblyManager = null;
        }

        protected override void InsertItem(int index, IAssembly item)
        {
            base.InsertItem(index, item);
            item.AssemblyManager = this.AssemblyManager;
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before base.RemoveItem shifts the later items down, so the detached
            // assembly is the one actually removed.
            var assembly = this.Items[index];
            base.RemoveItem(index);
            assembly.AssemblyManager = null;
        }

        protected override void SetItem(int index, IAssembly item)
        {
            // The outgoing assembly is captured before base.SetItem overwrites the slot.
            var oldAssembly = this.Items[index];
            base.SetItem(index, item);
            // Detaching happens before attaching, so putting the same assembly back into its own
            // slot leaves it attached rather than null.
            oldAssembly.AssemblyManager = null;
            item.AssemblyManager = this.AssemblyManager;
        }
    }
}

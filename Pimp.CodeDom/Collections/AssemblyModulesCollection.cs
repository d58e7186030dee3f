/*
 * Keeps each module's Assembly back-reference in step with the collection. Inserting or setting a
 * module points it at the owning assembly, and removing, clearing or replacing it resets it to
 * null. Each override calls the base first, so a base failure such as a bad index leaves
 * back-references unchanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pimp.CodeDom.Collections {
    public class AssemblyModulesCollection : Collection<IModule> {
        public AssemblyModulesCollection(IAssembly assembly) => Assembly = assembly;
        /// <summary>
        /// Modules passed here are wrapped without InsertItem running, so this constructor does not
        /// assign their Assembly.
        /// </summary>
        public AssemblyModulesCollection(IAssembly assembly, IList<IModule> modules) : base(modules) => Assembly = assembly;
        public IAssembly Assembly { get; private set; }
        protected override void ClearItems() {
            // The snapshot is taken first because base.ClearItems empties Items.
            var items = Items.ToArray();
            base.ClearItems();
            foreach (var item in items)
                item.Assembly = null;
        }
        protected override void InsertItem(int index, IModule item) {
            base.InsertItem(index, item);
            item.Assembly = Assembly;
        }
        protected override void RemoveItem(int index) {
            var item = Items[index];
            base.RemoveItem(index);
            item.Assembly = null;
        }
        protected override void SetItem(int index, IModule item) {
            var oldItem = Items[index];
            base.SetItem(index, item);
            // The old module is reset before the new one is assigned, so setting a module over
            // itself leaves it pointing at this assembly.
            oldItem.Assembly = null;
            item.Assembly = Assembly;
        }
    }
}

/*
 * Keeps each member's DeclaringType in step with the collection that holds it. Adding or setting a
 * member assigns the owning type, and removing, clearing or replacing a member sets its
 * DeclaringType to null. Each override runs the base operation first, so an invalid index throws
 * before any member is changed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pimp.CodeDom.Collections {
    public class TypeMemberCollection<T> : Collection<T> where T : IMemberReference {
        public TypeMemberCollection(ITypeDeclaration type) => Type = type;
        /// <summary>
        /// Members passed here are wrapped without InsertItem running, so their DeclaringType is
        /// left as it was.
        /// </summary>
        public TypeMemberCollection(ITypeDeclaration type, IList<T> members) : base(members) => Type = type;
        public ITypeDeclaration Type { get; private set; }
        protected override void ClearItems() {
            var members = Items.ToArray();
            base.ClearItems();
            foreach (var member in members)
                member.DeclaringType = null;
        }
        protected override void InsertItem(int index, T item) {
            base.InsertItem(index, item);
            item.DeclaringType = Type;
        }
        protected override void RemoveItem(int index) {
            var member = Items[index];
            base.RemoveItem(index);
            member.DeclaringType = null;
        }
        protected override void SetItem(int index, T item) {
            var oldMember = Items[index];
            base.SetItem(index, item);
            // Reset happens before assignment, so replacing a member with itself still leaves it
            // owned by Type.
            oldMember.DeclaringType = null;
            item.DeclaringType = Type;
        }
    }
}

using System;

namespace Pimp.CodeDom
{
    public partial class MemberReference
    {
        /// <summary>
        /// Orders by name, then by declaring type.
        /// </summary>
        public int CompareTo(IMemberReference other)
        {
            if (ReferenceEquals(this, other))
                return 0;
            if (other == null)
                return 1;

            // Ordinal, so case counts: "B" sorts before "a".
            int result = string.Compare(Name, other.Name, StringComparison.Ordinal);
            // Equal names with the same declaring type, both null included, compare as 0.
            if (result != 0 || DeclaringType == other.DeclaringType)
                return result;
            // A null declaring type sorts before a non-null one.
            if (DeclaringType == null)
                return -1;
            return DeclaringType.CompareTo(other.DeclaringType);
        }
    }
}

using System;

namespace Pimp.CodeDom
{
    public partial class CodeModelType
    {
        /// <summary>
        /// Type references order by namespace, then name; other types by their node kind. The same
        /// instance compares equal.
        /// </summary>
        public int CompareTo(IType other)
        {
            if (ReferenceEquals(this, other))
                return 0;
            if (other == null)
                return 1;

            ITypeReference x = this as ITypeReference;
            ITypeReference y = other as ITypeReference;
            if (x != null && y != null)
            {
                int result = string.Compare(x.Namespace, y.Namespace, StringComparison.Ordinal);
                return result != 0 ? result : string.Compare(x.Name, y.Name, StringComparison.Ordinal);
            }

            return string.Compare(GetType().FullName, other.GetType().FullName, StringComparison.Ordinal);
        }
    }
}

/*
 * Expression node that gives a value expression to a referenced member inside an initializer.
 */
namespace Pimp.CodeDom
{
    public sealed class MemberInitializerExpression : Expression, IMemberInitializerExpression
    {
        public IMemberReference Member
        {
            get;
            set;
        }

        public IExpression Value
        {
            get;
            set;
        }
    }
}

/*
 * Expression node that selects a field reference on a target expression.
 */
namespace Pimp.CodeDom
{
    public sealed class FieldReferenceExpression : Expression, IFieldReferenceExpression
    {
        public IFieldReference Field
        {
            get;
            set;
        }

        public IExpression Target
        {
            get;
            set;
        }
    }
}

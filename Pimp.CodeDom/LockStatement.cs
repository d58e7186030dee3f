/*
 * Statement node with a body block guarded by a lock on an expression.
 */
namespace Pimp.CodeDom
{
    public sealed class LockStatement : Statement, ILockStatement
    {
        public IBlockStatement Body
        {
            get;
            set;
        }

        public IExpression Expression
        {
            get;
            set;
        }
    }
}

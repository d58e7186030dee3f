/*
 * Query join clause, made of a joined variable and its In source, the On and Equality expressions,
 * and an Into variable declaration.
 */
namespace Pimp.CodeDom
{
    public class JoinClause : IJoinClause
    {
        public IExpression Equality
        {
            get;
            set;
        }

        public IExpression In
        {
            get;
            set;
        }

        public IVariableDeclaration Into
        {
            get;
            set;
        }

        public IExpression On
        {
            get;
            set;
        }

        public IVariableDeclaration Variable
        {
            get;
            set;
        }
    }
}

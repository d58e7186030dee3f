/*
 * Statement node that attaches a name to another statement. The two-argument constructor sets both
 * at once.
 */
namespace Pimp.CodeDom
{
    public sealed class LabeledStatement : Statement, ILabeledStatement
    {
        public LabeledStatement()
        {
        }

        public LabeledStatement(string name, IStatement statement)
        {
            Name = name;
            Statement = statement;
        }

        public string Name
        {
            get;
            set;
        }

        public IStatement Statement
        {
            get;
            set;
        }
    }
}

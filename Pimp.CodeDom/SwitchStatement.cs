/*
 * A switch over Expression. Its cases are kept in order in a list that starts empty, and cases are
 * added through Cases.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class SwitchStatement : Statement, ISwitchStatement
    {
        private List<ISwitchCase> _cases;

        public SwitchStatement()
        {
            _cases = new List<ISwitchCase>();
        }

        public ICollection<ISwitchCase> Cases
        {
            get { return _cases; }
        }

        public IExpression Expression { get; set; }
    }
}

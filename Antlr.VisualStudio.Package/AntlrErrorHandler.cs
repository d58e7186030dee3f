using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Package;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Keeps errors and warnings apart, so that warnings can be dropped on their own; hints count as
    /// warnings.
    /// </summary>
    public class AntlrErrorHandler : IAntlrErrorHandler
    {
        private readonly List<ParseError> _errors = new List<ParseError>();
        private readonly List<ParseError> _warnings = new List<ParseError>();

        public ICollection<ParseError> Errors
        {
            get { return _errors; }
        }

        public ICollection<ParseError> Warnings
        {
            get { return _warnings; }
        }

        public void AddError(string message, int line, int column, int length, Severity severity, bool preprocessor)
        {
            bool warning = severity == Severity.Warning || severity == Severity.Hint;
            ParseError error = new ParseError(message, line, column, length, warning);
            if (warning)
                _warnings.Add(error);
            else
                _errors.Add(error);
        }

        public void Clear()
        {
            _errors.Clear();
            _warnings.Clear();
        }

        /// <summary>
        /// Errors and warnings together, by line then column.
        /// </summary>
        public IEnumerable<ParseError> SortedErrorList()
        {
            List<ParseError> all = _errors.Concat(_warnings).ToList();
            all.Sort();
            return all;
        }
    }
}

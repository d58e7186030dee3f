/*
 * Builds formatted text in a StringBuilder, and ToString returns the whole buffer. The write
 * methods append their text without markup. Indentation is deferred: WriteLine ends the line and
 * raises a flag, and the next write first puts in one Tab per indent level. WriteIndent and
 * WriteOutdent only change the level, so they take effect at the next line start.
 */
using System.Text;
using System.Diagnostics.SymbolStore;

namespace Pimp.CodeDom
{
    public class BasicFormatter : IFormatter
    {
        private StringBuilder _output;
        private int _indent;
        /// <summary>
        /// Set by WriteLine and cleared by the first write on the new line.
        /// </summary>
        private bool _nl;

        public BasicFormatter()
        {
            Tab = "    ";
            _output = new StringBuilder();
        }

        public string Tab
        {
            get;
            set;
        }

        /// <summary>
        /// Example: with Tab at four spaces and _indent at 2, the first write after WriteLine is
        /// preceded by eight spaces. With _indent at zero or below, nothing is added.
        /// </summary>
        private void CheckForLineStart()
        {
            if (_nl)
            {
                for (int i = 0; i < _indent; i++)
                {
                    _output.Append(Tab);
                }

                _nl = false;
            }
        }

        public override string ToString()
        {
            return _output.ToString();
        }

        public void Write(string value)
        {
            CheckForLineStart();
            _output.Append(value);
        }

        public void WriteComment(string value)
        {
            CheckForLineStart();
            _output.Append(value);
        }

        public void WriteDeclaration(string value)
        {
            CheckForLineStart();
            _output.Append(value);
        }

        public void WriteDeclaration(string value, object target)
        {
            CheckForLineStart();
            _output.Append(value);
        }

        public void WriteIndent()
        {
            _indent++;
        }

        public void WriteKeyword(string value)
        {
            CheckForLineStart();
            _output.Append(value);
        }

        public void WriteLine()
        {
            // No indentation is written here, so an empty line made by two WriteLine calls carries
            // no tabs.
            _output.AppendLine();
            _nl = true;
        }

        public void WriteLiteral(string value)
        {
            CheckForLineStart();
            _output.Append(value);
        }

        public void WriteOutdent()
        {
            _indent--;
        }

        /// <summary>
        /// Writes "name: value", as PlainTextFormatter does.
        /// </summary>
        public void WriteProperty(string name, string value)
        {
            CheckForLineStart();
            _output.Append(name).Append(": ").Append(value);
        }

        public void WriteReference(string value, string description, object target)
        {
            CheckForLineStart();
            _output.Append(value);
        }
    }
}

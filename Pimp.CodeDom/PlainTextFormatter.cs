/*
 * Writes code text to a TextWriter with indentation and no markup. Each method that takes text
 * puts the indent before the first text of a line, then writes the text unchanged, so keywords,
 * literals, declarations, references and comments all look the same. WriteIndent and WriteOutdent
 * change the depth for later lines, and WriteLine ends a line so the next write indents again. The
 * depth is read at a line's first write, so indent changes must come before that line's text.
 */
using System;
using System.IO;
using Pimp.CodeDom;

namespace Pimp.CodeDom
{
    public class PlainTextFormatter : IFormatter
    {
        private TextWriter _writer;
        /// <summary>
        /// Text written once per indent level, four spaces when the one-argument constructor is
        /// used.
        /// </summary>
        private string _indent;
        private int _indentLevel;
        /// <summary>
        /// True once the current line has its indent; WriteLine clears it.
        /// </summary>
        private bool _indented;

        public PlainTextFormatter(TextWriter writer)
            : this(writer, "    ")
        {
        }

        public PlainTextFormatter(TextWriter writer, string indent)
        {
            _writer = writer;
            _indent = indent;
        }

        private void CheckIndent()
        {
            // Example: at level 2 with the default indent, the first write on a line emits eight
            // spaces and later writes on that line emit none.
            if (!_indented)
            {
                for (int i = 0; i < _indentLevel; i++)
                    _writer.Write(_indent);
                _indented = true;
            }
        }

        public void Write(string value)
        {
            // Null or empty text writes nothing, not even the indent, so empty pieces leave no
            // trailing spaces on a blank line.
            if (String.IsNullOrEmpty(value))
                return;

            CheckIndent();
            _writer.Write(value);
        }

        public void WriteComment(string value)
        {
            if (String.IsNullOrEmpty(value))
                return;

            this.CheckIndent();
            _writer.Write(value);
        }

        public void WriteDeclaration(string value)
        {
            if (String.IsNullOrEmpty(value))
                return;

            this.CheckIndent();
            _writer.Write(value);
        }

        /// <summary>
        /// The target is ignored; only the text is written.
        /// </summary>
        public void WriteDeclaration(string value, object target)
        {
            if (String.IsNullOrEmpty(value))
                return;

            this.CheckIndent();
            _writer.Write(value);
        }

        public void WriteIndent()
        {
            _indentLevel++;
        }

        public void WriteKeyword(string value)
        {
            if (String.IsNullOrEmpty(value))
                return;

            this.CheckIndent();
            _writer.Write(value);
        }

        public void WriteLine()
        {
            _writer.WriteLine();
            _indented = false;
        }

        public void WriteLiteral(string value){
            if (String.IsNullOrEmpty(value))
                return;

            this.CheckIndent();
            _writer.Write(value);
        }

        public void WriteOutdent()
        {
            // Kept at zero or above, so extra outdents are ignored and the next WriteIndent starts
            // again at level 1.
            if (_indentLevel > 0)
                _indentLevel--;
        }

        public void WriteProperty(string name, string value)
        {
            this.WriteLine();
            // The property text skips CheckIndent, so it carries no indentation and the line still
            // counts as not yet indented.
            _writer.Write("{0}: {1}", name, value);
        }

        /// <summary>
        /// The description and target are ignored; only value is written.
        /// </summary>
        public void WriteReference(string value, string description, object target)
        {
            if (String.IsNullOrEmpty(value))
                return;

            this.CheckIndent();
            _writer.Write(value);
        }
    }
}

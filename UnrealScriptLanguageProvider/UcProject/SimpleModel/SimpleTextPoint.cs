/*
 * A fixed document position, given by a line and a column, exposed as an EnvDTE TextPoint. It
 * stores only those two numbers and the DTE. Comparisons and start-of-line checks therefore work
 * from them alone, while members that need the document text or an editor, such as lengths, edit
 * points and showing, throw NotImplementedException.
 */
using System;
using EnvDTE;
using EnvDTE80;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel
{
    public class SimpleTextPoint : TextPoint
    {
        private DTE _dte;
        private int _line;
        private int _col;

        public SimpleTextPoint(DTE dte, int line, int col)
        {
            _dte = dte;
            _line = line;
            _col = col;
        }

        public int AbsoluteCharOffset
        {
            get { throw new NotImplementedException(); }
        }

        public bool AtEndOfDocument
        {
            get { throw new NotImplementedException(); }
        }

        public bool AtEndOfLine
        {
            get { throw new NotImplementedException(); }
        }

        public bool AtStartOfDocument
        {
            get { return _line == 0 && _col == 0; }
        }

        public bool AtStartOfLine
        {
            get { return _col == 0; }
        }

        public EditPoint CreateEditPoint()
        {
            throw new NotImplementedException();
        }

        public DTE DTE
        {
            get { return _dte; }
        }

        public int DisplayColumn
        {
            // The stored column is returned unchanged, with no tab expansion.
            get { return _col; }
        }

        public bool EqualTo(TextPoint Point)
        {
            if (Point == null)
                return false;

            // Reads Line and LineCharOffset from the other point, so it works against any
            // TextPoint implementation; a null point is never equal.
            return Line == Point.Line && LineCharOffset == Point.LineCharOffset;
        }

        public bool GreaterThan(TextPoint Point)
        {
            if (Point == null)
                return false;

            // Orders by line first, then by column on the same line: (3,10) is greater than (3,4)
            // and (2,99). A null point gives false here and in LessThan, so neither ordering holds
            // against null.
            return Line > Point.Line || (Line == Point.Line && LineCharOffset > Point.LineCharOffset);
        }

        public bool LessThan(TextPoint Point)
        {
            if (Point == null)
                return false;

            return Line < Point.Line || (Line == Point.Line && LineCharOffset < Point.LineCharOffset);
        }

        public int Line
        {
            get { return _line; }
        }

        public int LineCharOffset
        {
            get { return _col; }
        }

        public int LineLength
        {
            get { throw new NotImplementedException(); }
        }

        public TextDocument Parent
        {
            get { throw new NotImplementedException(); }
        }

        public bool TryToShow(vsPaneShowHow How, object PointOrCount)
        {
            throw new NotImplementedException();
        }

        public CodeElement get_CodeElement(vsCMElement Scope)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Offers a fixed list of operators as completion declarations. OperatorDeclarations keeps the
 * operators in an array. On each enumeration of Operators it creates a new OperatorDeclaration for
 * every one. Each declaration inserts and displays the operator text and uses the Operator glyph.
 * It has no location, tip, description or colors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Microsoft.VisualStudio.Package;

namespace Antlr.VisualStudio.Package
{
    public class OperatorDeclaration : IDeclaration
    {
        public OperatorDeclaration(string op)
        {
            Operator = op;
        }

        string Operator { get; set; }

        public CodeElementLocation Location { get { return null; } }
        public IconImageIndex Glyph { get { return IconImageIndex.Operator; } }
        public string DropDownText { get { return null; } }
        public string InsertText { get { return Operator; } }
        public string DisplayText { get { return Operator; } }
        public string DataTipText { get { return null; } }
        public string Description { get { return null; } }
        public Color ForegroundColor { get { return Color.Empty; } }
        public Color BackgroundColor { get { return Color.Empty; } }

        public override string ToString()
        {
            return "Operator '" + DisplayText + "'";
        }
    }

    public class OperatorDeclarations : IDeclarationProvider
    {
        readonly string[] _operators;

        /// <summary>
        /// Shared instance with an empty operator list, exposed through Empty.
        /// </summary>
        static readonly OperatorDeclarations _empty = 
            new OperatorDeclarations(new string[0]);

        public OperatorDeclarations(IEnumerable<string> ops)
        {
            // Materialized once, so the provider is not affected by later changes to ops.
            _operators = ops.ToArray();
        }

        public static OperatorDeclarations Empty { get { return _empty; } }

        public IEnumerable<IDeclaration> Operators
        {
            get
            {
                foreach (string o in _operators)
                    yield return new OperatorDeclaration(o);
            }
        }

        /// <summary>
        /// The op argument is not used to filter: all operators come back on every call.
        /// </summary>
        IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
        {
            return Operators;
        }
    }
}

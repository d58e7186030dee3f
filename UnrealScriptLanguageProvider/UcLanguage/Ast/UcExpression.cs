using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime.Tree;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    /// <summary>
    /// Evaluates the tree of an expression parsed from the buffer (UcGrammarParser's
    /// standaloneExpression) against the context it stands in. The expression ends at the caret,
    /// so its last element is the one asked about.
    /// Quick info, goto and method tips get the declaration the whole expression names; member
    /// lists get the members of what stands before the last '.', or everything in scope for a bare
    /// name.
    /// Tree shapes read: a name leaf; ^(AST_MEMBER target member) for "a.b" and "a." (the member
    /// is AST_MISSING after a lone dot, and ^(UK_STATIC member), ^(UK_CONST member) or
    /// ^(UK_DEFAULT member) for "a.static.b", "a.const.b" and "a.default.b"); ^(AST_CALL target
    /// args) for calls; ^(AST_INDEX target index) for "a[i]"; ^(AST_POSTINC/AST_POSTDEC target);
    /// ^(AST_CLASSREF name) for class'Name'; ^(AST_CAST type expression) for casts and
    /// ^(AST_OBJECTREF class name) for object literals.
    /// </summary>
    internal class UcExpression : IExpression
    {
        private readonly CommonTree _tree;
        private readonly UcElementBase _context;
        private readonly TextSpan _span;

        public UcExpression(CommonTree tree, UcElementBase context, TextSpan span)
        {
            _tree = tree;
            _context = context;
            _span = span;
        }

        public TextSpan Span
        {
            get { return _span; }
        }

        /// <summary>
        /// The type "super" names from inside the given type: for a state the state it extends,
        /// else the state it overrides in the base class, else the base of its class; for any other
        /// type its base type. Null when there is none.
        /// </summary>
        public static UcType GetSuperType(UcType type)
        {
            var state = type as UcState;
            if (state != null)
            {
                var superState = state.ExtendsState ?? state.OverrideState;
                if (superState != null)
                    return superState;

                var globalType = state.GlobalType;
                return globalType != null ? globalType.BaseType : null;
            }

            return type != null ? type.BaseType : null;
        }

        public IEnumerable<IDeclaration> Evaluate2(int line, int col, ParseReason reason)
        {
            if (_tree == null)
                return UcElementBase.EmptyDeclarations;

            switch (reason)
            {
            case ParseReason.MemberSelect:
            case ParseReason.MemberSelectAndHighlightBraces:
            case ParseReason.CompleteWord:
            case ParseReason.DisplayMemberList:
                return GetMembers(_tree, line, col);

            default:
                return Resolve(_tree, line, col);
            }
        }

        /// <summary>
        /// The expression's text for a bare name, otherwise the tree in Antlr's notation, such as
        /// "(. a b)".
        /// </summary>
        public override string ToString()
        {
            if (_tree == null)
                return string.Empty;

            return IsName(_tree) ? _tree.Text : _tree.ToStringTree();
        }

        /// <summary>
        /// What a member list offers at the end of the expression.
        /// </summary>
        private IEnumerable<IDeclaration> GetMembers(CommonTree tree, int line, int col)
        {
            if (tree.Type == UcGrammarParser.AST_MEMBER && tree.ChildCount > 0)
            {
                string op;
                string member;
                SplitMemberAccess(tree, out op, out member);
                return GetDeclarations((CommonTree)tree.GetChild(0), op, line, col);
            }

            if (IsName(tree))
                return GetScopedDeclarations(line, col);

            return UcElementBase.EmptyDeclarations;
        }

        /// <summary>
        /// The declarations the whole expression names, nearest first.
        /// </summary>
        private IEnumerable<IDeclaration> Resolve(CommonTree tree, int line, int col)
        {
            if (IsName(tree))
            {
                // "global" names the class the current state function belongs to.
                if (string.Equals(tree.Text, "global", StringComparison.OrdinalIgnoreCase))
                    return GetGlobalType();

                return FindByName(GetScopedDeclarations(line, col), tree.Text);
            }

            switch (tree.Type)
            {
            case UcGrammarParser.AST_MEMBER:
                if (tree.ChildCount == 0)
                    break;

                string op;
                string member;
                SplitMemberAccess(tree, out op, out member);
                var target = (CommonTree)tree.GetChild(0);
                // "a." names nothing after the dot, so it stands for "a" itself.
                if (member == null)
                    return Resolve(target, line, col);

                return FindByName(GetDeclarations(target, op, line, col), member);

            case UcGrammarParser.AST_CALL:
                if (tree.ChildCount == 0)
                    break;

                return GetDeclarations((CommonTree)tree.GetChild(0), "()", line, col);

            case UcGrammarParser.AST_INDEX:
                if (tree.ChildCount == 0)
                    break;

                return GetDeclarations((CommonTree)tree.GetChild(0), "[]", line, col);

            case UcGrammarParser.AST_POSTINC:
            case UcGrammarParser.AST_POSTDEC:
                if (tree.ChildCount == 0)
                    break;

                return Resolve((CommonTree)tree.GetChild(0), line, col);

            case UcGrammarParser.AST_CLASSREF:
                if (tree.ChildCount == 0)
                    break;

                return new IDeclaration[] { new UcClassRef(GetQualifiedText((CommonTree)tree.GetChild(0))) };

            case UcGrammarParser.AST_CAST:
            case UcGrammarParser.AST_OBJECTREF:
                // A cast, or an object literal such as Texture2D'Pkg.Name', stands for an object
                // of the type named first.
                if (tree.ChildCount == 0)
                    break;

                var castType = UcType.FromCache(UcCache.ResolveType(GetQualifiedText((CommonTree)tree.GetChild(0))));
                if (castType != null)
                    return new IDeclaration[] { castType };

                break;
            }

            return UcElementBase.EmptyDeclarations;
        }

        /// <summary>
        /// Applies the operator to what the target names. ".static." and ".const." on a class'Name'
        /// reference go to the class itself.
        /// </summary>
        private IEnumerable<IDeclaration> GetDeclarations(CommonTree target, string op, int line, int col)
        {
            if ((op == ".static." || op == ".const.") && target.Type == UcGrammarParser.AST_CLASSREF && target.ChildCount > 0)
            {
                var classType = UcType.FromCache(UcCache.ResolveType(GetQualifiedText((CommonTree)target.GetChild(0))));
                return classType != null ? classType.GetDeclarations(op) : UcElementBase.EmptyDeclarations;
            }

            var provider = Resolve(target, line, col).OfType<IDeclarationProvider>().FirstOrDefault();
            if (provider == null)
                return UcElementBase.EmptyDeclarations;

            return provider.GetDeclarations(op);
        }

        private IEnumerable<IDeclaration> GetGlobalType()
        {
            var member = _context as UcMember;
            var owner = member != null ? member.Parent : _context as UcType;
            var state = owner as UcState;
            if (state != null)
                owner = state.GlobalType;

            return owner != null ? new IDeclaration[] { owner } : UcElementBase.EmptyDeclarations;
        }

        private IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
        {
            var scope = _context as IScopedDeclarationProvider;
            if (scope == null)
                return UcElementBase.EmptyDeclarations;

            return scope.GetScopedDeclarations(line, col);
        }

        /// <summary>
        /// Splits ^(AST_MEMBER target member) into the operator and the member name; the name is null
        /// when nothing follows the dot.
        /// </summary>
        private static void SplitMemberAccess(CommonTree tree, out string op, out string member)
        {
            op = ".";
            member = null;
            if (tree.ChildCount < 2)
                return;

            var right = (CommonTree)tree.GetChild(1);
            switch (right.Type)
            {
            case UcGrammarParser.UK_STATIC:
                op = ".static.";
                right = right.ChildCount > 0 ? (CommonTree)right.GetChild(0) : null;
                break;

            case UcGrammarParser.UK_CONST:
                op = ".const.";
                right = right.ChildCount > 0 ? (CommonTree)right.GetChild(0) : null;
                break;

            case UcGrammarParser.UK_DEFAULT:
                // The default object has the members of the instance.
                right = right.ChildCount > 0 ? (CommonTree)right.GetChild(0) : null;
                break;
            }

            if (right != null && IsName(right))
                member = right.Text;
        }

        private static IEnumerable<IDeclaration> FindByName(IEnumerable<IDeclaration> declarations, string name)
        {
            return declarations.Where(declaration => declaration != null && string.Equals(declaration.InsertText, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A leaf that holds a name (an identifier, or a keyword used as one), not a literal.
        /// </summary>
        private static bool IsName(CommonTree tree)
        {
            if (tree.ChildCount != 0 || string.IsNullOrEmpty(tree.Text))
                return false;

            switch (tree.Type)
            {
            case UcGrammarParser.STRING:
            case UcGrammarParser.INTEGER:
            case UcGrammarParser.REAL:
            case UcGrammarParser.NUMBER:
            case UcGrammarParser.SQUOTE:
            case UcGrammarParser.UK_TRUE:
            case UcGrammarParser.UK_FALSE:
            case UcGrammarParser.UK_NONE:
            case UcGrammarParser.AST_MISSING:
                return false;
            }

            string text = tree.Text;
            if (!(char.IsLetter(text[0]) || text[0] == '_'))
                return false;

            return text.All(c => char.IsLetterOrDigit(c) || c == '_');
        }

        /// <summary>
        /// The text of a name or a qualified name (AST_QID, AST_NAME), parts joined by '.', without
        /// the quotes of a name literal.
        /// </summary>
        private static string GetQualifiedText(CommonTree tree)
        {
            string text;
            if (tree.ChildCount == 0)
                text = tree.Text;
            else
                text = string.Join(".", tree.Children.Cast<CommonTree>().Select(GetQualifiedText).Where(part => !string.IsNullOrEmpty(part)).ToArray());

            return text == null ? null : text.Trim('\'');
        }
    }
}

/*
 * Turns each expression node of the code model into UnrealScript text through the formatter of the
 * owning language writer. Each handler writes its own tokens and passes child expressions back to
 * Writer.WriteExpression, so nesting recurses through the language writer's dispatch rather than
 * through direct calls here. Type names go through Writer.WriteTypeName for the same reason. Nodes
 * with no script form write a placeholder. The private helpers at the end supply the grouping
 * parentheses, comma lists, member targets, casts and class literals that several handlers share.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Pimp.CodeDom;
    using Pimp.CodeDom.Analysis;

    /// <summary>
    /// Renders expression nodes as UnrealScript text; constructs the script has no form for are
    /// written as the "&lt;badexp&gt;" placeholder instead of being dropped.
    /// </summary>
    public class UnrealScriptExpressionWriter : ExpressionHandler
    {
        /// <summary>
        /// Keeps only the language writer, so Formatter and Configuration are read through it on
        /// each use instead of being held here.
        /// </summary>
        public UnrealScriptExpressionWriter(UnrealScriptLanguageWriter languageWriter)
        {
            Writer = languageWriter;
        }

        private UnrealScriptLanguageWriter Writer { get; set; }
        /// <summary>
        /// Read on every access, so output always goes to whatever formatter the language writer
        /// holds at that moment.
        /// </summary>
        private IFormatter Formatter { get { return Writer.Formatter; } }
        private ILanguageWriterConfiguration Configuration { get { return Writer.Configuration; } }

        protected override void HandleNullExpression()
        {
            Formatter.Write("<nullexp>");
        }
        /// <summary>
        /// Pointer dereference and address-of have no script form, so both write the placeholder.
        /// </summary>
        protected override void OnAddressDereferenceExpression(IAddressDereferenceExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnAddressOfExpression(IAddressOfExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        /// <summary>
        /// Out and ref arguments are written as the bare inner expression; the out keyword appears
        /// only on parameter declarations, where the member writer adds it for by-reference types.
        /// </summary>
        protected override void OnAddressOutExpression(IAddressOutExpression expression)
        {
            Writer.WriteExpression(expression.Expression);
        }
        protected override void OnAddressReferenceExpression(IAddressReferenceExpression expression)
        {
            Writer.WriteExpression(expression.Expression);
        }
        protected override void OnAnonymousMethodExpression(IAnonymousMethodExpression expression)
        {
            Formatter.Write("<badexp>"); // Unreal Script doesn't support anonymous methods
        }
        protected override void OnArgumentListExpression(IArgumentListExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        /// <summary>
        /// A parameter is written by its name alone, passing the parameter object along with it.
        /// </summary>
        protected override void OnArgumentReferenceExpression(IArgumentReferenceExpression expression)
        {
            Formatter.WriteReference(expression.Parameter.Name, string.Empty, expression.Parameter);
        }
        protected override void OnArrayIndexerExpression(IArrayIndexerExpression expression)
        {
            // Copied to a list so indices can be read by position; an empty Indices collection
            // would fail at children[0].
            IList<IExpression> children = expression.Indices.ToArray();

            Writer.WriteExpression(expression.Target);

            Formatter.Write("[");

            // Only the first index is a real subscript; with a single index, a[i] is the whole
            // output.
            Writer.WriteExpression(children[0]);

            // UnrealScript indexes with one subscript, so extra indices are still written
            // comma-separated but flagged with a comment.
            if (children.Count > 1)
            {
                Formatter.WriteComment("/* TOO MANY INDICES */");
                for (int i = 1; i < expression.Indices.Count; i++)
                {
                    Formatter.Write(",");
                    Writer.WriteExpression(children[i]);
                }
            }

            Formatter.Write("]");
        }
        protected override void OnBaseReferenceExpression(IBaseReferenceExpression expression)
        {
            Formatter.WriteKeyword("super");
        }
        protected override void OnFieldReferenceExpression(IFieldReferenceExpression expression)
        {
            // A field read through a type name, not an instance, needs the class literal syntax,
            // e.g. class'Foo'.static.Bar.
            var typeTarget = expression.Target as ITypeReferenceExpression;

            if (typeTarget != null)
            {
	            // The "<DefaultObject>" pseudo-field maps to the class default object, written
	            // class'Foo'.default.
	            if(expression.Field.Name == "<DefaultObject>")
	            {
					// For type Foo this writes class'Foo'.default, with no field name after it.
					Formatter.Write(string.Format("class'{0}'.default", typeTarget.Type.Name));
					return;
	            }
	            
				// Any other field read through a type, e.g. Bar on Foo, becomes
				// class'Foo'.static.Bar, with the field name written as plain text.
				Formatter.Write(string.Format("class'{0}'.static.{1}", typeTarget.Type.Name, expression.Field.Name));
                return;
            }
            
            // An instance target is written in full, then a dot and the field name. A self target
            // is not left out here as it is in WriteTarget, so a field X on this instance is
            // written self.X.
            Writer.WriteExpression(expression.Target);
            Formatter.Write(".");
            Formatter.Write(expression.Field.Name);
        }
        protected override void OnGenericDefaultExpression(IGenericDefaultExpression expression)
        {
            Formatter.Write("<badexp>"); // ALL objects and primitives default to 0, so this is pointless
        }
        protected override void OnLambdaExpression(ILambdaExpression expression)
        {
            Formatter.Write("<badexp>"); // Not supported by unrealscript
        }
        /// <summary>
        /// The script has no ?? operator, so a ?? b becomes ( (a != none) ?a:b); the condition
        /// expression is written twice.
        /// </summary>
        protected override void OnNullCoalescingExpression(INullCoalescingExpression expression)
        {
            Formatter.Write("( (");
            Writer.WriteExpression(expression.Condition);
            Formatter.Write(" != none) ?");
            Writer.WriteExpression(expression.Condition);
            Formatter.Write(":");
            Writer.WriteExpression(expression.Expression);
            Formatter.Write(")");
        }
        /// <summary>
        /// UnrealScript spells the current instance "self" and the base class "super".
        /// </summary>
        protected override void OnThisReferenceExpression(IThisReferenceExpression expression)
        {
            Formatter.WriteKeyword("self");
        }
        /// <summary>
        /// The script's spelling of each binary operator; string concatenation is "$" instead of
        /// "+".
        /// </summary>
        private static readonly Dictionary<BinaryOperator, string> _binaryOperators = new Dictionary<BinaryOperator, string>
        {
            { BinaryOperator.Add, "+" },
            { BinaryOperator.Subtract, "-" },
            { BinaryOperator.Multiply, "*" },
            { BinaryOperator.Divide, "/" },
            { BinaryOperator.Modulus, "%" },
            { BinaryOperator.ShiftLeft, "<<" },
            { BinaryOperator.ShiftRight, ">>" },
            { BinaryOperator.LogicalShiftRight, ">>>" },
            { BinaryOperator.IdentityEquality, "==" },
            { BinaryOperator.IdentityInequality, "!=" },
            { BinaryOperator.ValueEquality, "==" },
            { BinaryOperator.ValueInequality, "!=" },
            { BinaryOperator.BitwiseOr, "|" },
            { BinaryOperator.BitwiseAnd, "&" },
            { BinaryOperator.BitwiseExclusiveOr, "^" },
            { BinaryOperator.BooleanOr, "||" },
            { BinaryOperator.BooleanAnd, "&&" },
            { BinaryOperator.LessThan, "<" },
            { BinaryOperator.LessThanOrEqual, "<=" },
            { BinaryOperator.GreaterThan, ">" },
            { BinaryOperator.GreaterThanOrEqual, ">=" },
        };

        protected override void HandleCustomExpression(IExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnArrayCreateExpression(IArrayCreateExpression expression)
        {
            Formatter.Write("<badexp>"); // dynamic arrays are declared, not created
        }
        protected override void OnAssignExpression(IAssignExpression expression)
        {
            // Assignment adds no parentheses of its own; WriteOperand wraps it when it is an
            // operand, e.g. (x = 1) + 2.
            Writer.WriteExpression(expression.Target);
            Formatter.Write(" = ");
            Writer.WriteExpression(expression.Expression);
        }
        /// <summary>
        /// A binary operand is put in parentheses, so the model's grouping is kept.
        /// </summary>
        protected override void OnBinaryExpression(IBinaryExpression expression)
        {
            // A nested binary or assignment operand is wrapped even where precedence would agree,
            // so a + (b * c) keeps its parentheses.
            WriteOperand(expression.Left);
            Formatter.Write(" ");
            // Add becomes $ when IsString finds a string on either side, e.g. "a" + 1 is written
            // "a" $ 1. Every other operator is looked up in the table, and an operator missing
            // from it throws KeyNotFoundException.
            Formatter.Write(expression.Operator == BinaryOperator.Add && (IsString(expression.Left) || IsString(expression.Right))
                ? "$" : _binaryOperators[expression.Operator]);
            Formatter.Write(" ");
            WriteOperand(expression.Right);
        }
        protected override void OnBlockExpression(IBlockExpression expression)
        {
            // The block's expressions are written comma-separated inside one pair of parentheses,
            // e.g. (a, b).
            Formatter.Write("(");
            WriteList(expression.Expressions);
            Formatter.Write(")");
        }
        /// <summary>
        /// An object cast gives none when it fails: (Type(expression) != none).
        /// </summary>
        protected override void OnCanCastExpression(ICanCastExpression expression)
        {
            Formatter.Write("(");
            WriteCast(expression.TargetType, expression.Expression);
            Formatter.Write(" != ");
            Formatter.WriteKeyword("none");
            Formatter.Write(")");
        }
        protected override void OnCastExpression(ICastExpression expression)
        {
            // Plain casts and try-casts share this form: Type(expression).
            WriteCast(expression.TargetType, expression.Expression);
        }
        protected override void OnConditionExpression(IConditionExpression expression)
        {
            // The conditional is always parenthesized, so it can stand as an operand without
            // WriteOperand wrapping it, e.g. (c ? 1 : 2).
            Formatter.Write("(");
            Writer.WriteExpression(expression.Condition);
            Formatter.Write(" ? ");
            Writer.WriteExpression(expression.Then);
            Formatter.Write(" : ");
            Writer.WriteExpression(expression.Else);
            Formatter.Write(")");
        }
        /// <summary>
        /// A delegate is made by naming the function.
        /// </summary>
        protected override void OnDelegateCreateExpression(IDelegateCreateExpression expression)
        {
            // WriteTarget drops a self target, so a delegate to this instance's function Foo is
            // written Foo, and one on Other is written Other.Foo.
            WriteTarget(expression.Target);
            Formatter.WriteReference(expression.Method.Name, string.Empty, expression.Method);
        }
        protected override void OnDelegateInvokeExpression(IDelegateInvokeExpression expression)
        {
            // The delegate expression is written as it stands, then its arguments in parentheses,
            // e.g. OnHit(a, b).
            Writer.WriteExpression(expression.Target);
            Formatter.Write("(");
            WriteList(expression.Arguments);
            Formatter.Write(")");
        }
        protected override void OnEventReferenceExpression(IEventReferenceExpression expression)
        {
            // Same target rule as delegates: an event on this instance is just its name.
            WriteTarget(expression.Target);
            Formatter.WriteReference(expression.Event.Name, string.Empty, expression.Event);
        }
        protected override void OnFieldOfExpression(IFieldOfExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnLiteralExpression(ILiteralExpression expression)
        {
            object value = expression.Value;
            if (value == null)
            {
                Formatter.WriteKeyword("none");
            }
            else if (value is bool)
            {
                Formatter.WriteKeyword((bool)value ? "true" : "false");
            }
            else if (value is string || value is char)
            {
                // Strings and chars are both double-quoted. Backslashes are doubled before quotes
                // are escaped, so the backslashes added for quotes are not doubled again: a\b
                // becomes "a\\b" and say "hi" becomes "say \"hi\"".
                Formatter.WriteLiteral("\"" + value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
            }
            else if (value is float || value is double || value is decimal)
            {
                // Float, double and decimal all go through double with the round-trip format and
                // the invariant culture, so the decimal point is a dot in any locale. A result
                // with no dot and no exponent gets .0 appended, so 3 becomes 3.0, while 1.5 and
                // 1E+20 are left as they are.
                string text = Convert.ToDouble(value).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                Formatter.WriteLiteral(text.IndexOfAny(new[] { '.', 'E' }) < 0 ? text + ".0" : text);
            }
            else
            {
                // Other values, such as integers, are written with invariant-culture formatting,
                // so -42 is written -42.
                Formatter.WriteLiteral(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
        /// <summary>
        /// Written as in struct defaults: Name=Value.
        /// </summary>
        protected override void OnMemberInitializerExpression(IMemberInitializerExpression expression)
        {
            Formatter.WriteReference(expression.Member.Name, string.Empty, expression.Member);
            Formatter.Write("=");
            Writer.WriteExpression(expression.Value);
        }
        protected override void OnMethodInvokeExpression(IMethodInvokeExpression expression)
        {
            // The method expression writes the callee, including any class'Foo'.static. prefix
            // from OnMethodReferenceExpression, before the parenthesized arguments.
            Writer.WriteExpression(expression.Method);
            Formatter.Write("(");
            WriteList(expression.Arguments);
            Formatter.Write(")");
        }
        protected override void OnMethodOfExpression(IMethodOfExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        /// <summary>
        /// A static function is called through its class: class'Foo'.static.Bar.
        /// </summary>
        protected override void OnMethodReferenceExpression(IMethodReferenceExpression expression)
        {
            // A call through a type gives class'Foo'.static.Bar. Any other target goes through
            // WriteTarget, so self and a missing target both leave only Bar.
            var typeTarget = expression.Target as ITypeReferenceExpression;
            if (typeTarget != null)
            {
                Formatter.Write(string.Format("class'{0}'.", typeTarget.Type.Name));
                Formatter.WriteKeyword("static");
                Formatter.Write(".");
            }
            else
            {
                WriteTarget(expression.Target);
            }
            Formatter.WriteReference(expression.Method.Name, string.Empty, expression.Method);
        }
        /// <summary>
        /// Objects are made with new class'Foo'; the script's new takes no constructor arguments.
        /// </summary>
        protected override void OnObjectCreateExpression(IObjectCreateExpression expression)
        {
            Formatter.WriteKeyword("new");
            Formatter.Write(" ");
            Formatter.WriteKeyword("class");
            Formatter.Write("'");
            Writer.WriteTypeName(expression.Type);
            Formatter.Write("'");
        }
        protected override void OnPropertyIndexerExpression(IPropertyIndexerExpression expression)
        {
            // Unlike array indexers, a property indexer writes every index comma-separated, with
            // no marker.
            Writer.WriteExpression(expression.Target);
            Formatter.Write("[");
            WriteList(expression.Indices);
            Formatter.Write("]");
        }
        protected override void OnPropertyReferenceExpression(IPropertyReferenceExpression expression)
        {
            // The member writer declares properties as variables, so a reference is written as
            // target.Name, the same as a field.
            WriteTarget(expression.Target);
            Formatter.WriteReference(expression.Property.Name, string.Empty, expression.Property);
        }
        protected override void OnQueryExpression(IQueryExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnSizeOfExpression(ISizeOfExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnSnippetExpression(ISnippetExpression expression)
        {
            // Snippet text is written verbatim, without escaping.
            Formatter.Write(expression.Value);
        }
        protected override void OnStackAllocateExpression(IStackAllocateExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnTryCastExpression(ITryCastExpression expression)
        {
            // A script object cast already gives none on failure, so a try-cast is written like a
            // plain cast.
            WriteCast(expression.TargetType, expression.Expression);
        }
        protected override void OnTypedReferenceCreateExpression(ITypedReferenceCreateExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnTypeOfExpression(ITypeOfExpression expression)
        {
            WriteClassLiteral(expression.Type);
        }
        protected override void OnTypeOfTypedReferenceExpression(ITypeOfTypedReferenceExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnTypeReferenceExpression(ITypeReferenceExpression expression)
        {
            // A bare type reference is written as the class literal class'Foo', the same as
            // typeof.
            WriteClassLiteral(expression.Type);
        }
        protected override void OnUnaryExpression(IUnaryExpression expression)
        {
            // Post-increment and post-decrement write the operand first and return. Every other
            // listed operator writes its symbol and then falls through to the shared operand write
            // below.
            switch (expression.Operator)
            {
                case UnaryOperator.PostIncrement:
                    WriteOperand(expression.Expression);
                    Formatter.Write("++");
                    return;
                case UnaryOperator.PostDecrement:
                    WriteOperand(expression.Expression);
                    Formatter.Write("--");
                    return;
                case UnaryOperator.Plus:
                    Formatter.Write("+");
                    break;
                case UnaryOperator.Negate:
                    Formatter.Write("-");
                    break;
                case UnaryOperator.BooleanNot:
                    Formatter.Write("!");
                    break;
                case UnaryOperator.BitwiseNot:
                    Formatter.Write("~");
                    break;
                case UnaryOperator.PreIncrement:
                    Formatter.Write("++");
                    break;
                case UnaryOperator.PreDecrement:
                    Formatter.Write("--");
                    break;
            }
            // An operator not in the switch writes no symbol, only the operand. A binary operand
            // is grouped, so negating a + b gives -(a + b).
            WriteOperand(expression.Expression);
        }
        protected override void OnValueOfTypedReferenceExpression(IValueOfTypedReferenceExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        /// <summary>
        /// Locals are declared at the top of the function, so only the name is written here.
        /// </summary>
        protected override void OnVariableDeclarationExpression(IVariableDeclarationExpression expression)
        {
            Formatter.WriteDeclaration(expression.Variable.Name, expression.Variable);
        }
        protected override void OnVariableReferenceExpression(IVariableReferenceExpression expression)
        {
            // The reference is resolved to its declaration, and the declaration's name and object
            // are the ones written.
            IVariableDeclaration variable = expression.Variable.Resolve();
            Formatter.WriteReference(variable.Name, string.Empty, variable);
        }

        private void WriteOperand(IExpression operand)
        {
            // Only binary and assignment operands are wrapped. Literals, references, calls and the
            // already-parenthesized conditional are written bare, e.g. -x but -(x + 1).
            bool group = operand is IBinaryExpression || operand is IAssignExpression;
            if (group)
                Formatter.Write("(");
            Writer.WriteExpression(operand);
            if (group)
                Formatter.Write(")");
        }
        private static bool IsString(IExpression expression)
        {
            ILiteralExpression literal = expression as ILiteralExpression;
            IBinaryExpression binary = expression as IBinaryExpression;
            // True for a string literal, or for an Add with such a literal anywhere down either
            // side, so ("a" + b) + c counts as a string. Only literals are checked; the type of a
            // variable or call is not looked at.
            return (literal != null && literal.Value is string)
                || (binary != null && binary.Operator == BinaryOperator.Add && (IsString(binary.Left) || IsString(binary.Right)));
        }
        private void WriteList(IEnumerable<IExpression> expressions)
        {
            // The separator goes before every element but the first, so an empty list writes
            // nothing and a call with no arguments is written Foo().
            bool first = true;
            foreach (IExpression expression in expressions)
            {
                if (!first)
                    Formatter.Write(", ");
                first = false;
                Writer.WriteExpression(expression);
            }
        }
        /// <summary>
        /// Writes "target." before a member; no target, or self, writes nothing.
        /// </summary>
        private void WriteTarget(IExpression target)
        {
            if (target == null || target is IThisReferenceExpression)
                return;
            Writer.WriteExpression(target);
            Formatter.Write(".");
        }
        /// <summary>
        /// The script's casts look like calls: Type(expression).
        /// </summary>
        private void WriteCast(IType type, IExpression expression)
        {
            Writer.WriteTypeName(type);
            Formatter.Write("(");
            Writer.WriteExpression(expression);
            Formatter.Write(")");
        }
        private void WriteClassLiteral(IType type)
        {
            // The name goes through WriteTypeName, so a keyword type is spelled as the keyword
            // inside the quotes, e.g. System.Int32 gives class'int'.
            Formatter.WriteKeyword("class");
            Formatter.Write("'");
            Writer.WriteTypeName(type);
            Formatter.Write("'");
        }
    }
}

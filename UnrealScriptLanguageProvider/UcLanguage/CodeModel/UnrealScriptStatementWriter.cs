/*
 * Turns each statement node into UnrealScript lines through the shared formatter. Nested
 * statements recurse through Writer.WriteStatement and every expression goes through
 * Writer.WriteExpression. Indentation is balanced in pairs: each WriteIndent after an opening
 * brace or a case label has a matching WriteOutdent before the closing brace or the next case.
 * Simple statements end through WriteEnd with ; and a line break. Control statements write a
 * header line, then a braced body through WriteBlock.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeModel
{
    using Pimp.CodeDom.Analysis;
    using Pimp.CodeDom;

    /// <summary>
    /// Writes statements as UnrealScript, one a line; blocks are braced and indented. Statements
    /// the script has no form for are written as the "&lt;badstmt&gt;" placeholder.
    /// </summary>
    public class UnrealScriptStatementWriter : StatementHandler
    {
        public UnrealScriptStatementWriter(UnrealScriptLanguageWriter languageWriter)
        {
            Writer = languageWriter;
        }
        private UnrealScriptLanguageWriter Writer { get; set; }
        private IFormatter Formatter { get { return Writer.Formatter; } }
        private Pimp.CodeDom.ILanguageWriterConfiguration Configuration { get { return Writer.Configuration; } }

        protected override void HandleCustomStatement(IStatement statement)
        {
            WriteBad();
        }
        /// <summary>
        /// Delegates are attached by assignment: Event = Listener;
        /// </summary>
        protected override void OnAttachEventStatement(IAttachEventStatement statement)
        {
            // For OnHit += Handle this writes OnHit = Handle;, which replaces whatever the
            // delegate held instead of adding to it.
            Writer.WriteExpression(statement.Event);
            Formatter.Write(" = ");
            Writer.WriteExpression(statement.Listener);
            WriteEnd();
        }
        protected override void OnBlockStatement(IBlockStatement statement)
        {
            Formatter.Write("{");
            Formatter.WriteLine();
            // The children are indented one step deeper than the braces, which stay at the outer
            // level.
            Formatter.WriteIndent();
            WriteStatements(statement);
            Formatter.WriteOutdent();
            Formatter.Write("}");
            Formatter.WriteLine();
        }
        protected override void OnBreakStatement(IBreakStatement statement)
        {
            Formatter.WriteKeyword("break");
            WriteEnd();
        }
        protected override void OnCommentStatement(ICommentStatement statement)
        {
            // The comment text is written after // on one line.
            Formatter.WriteComment("// " + statement.Comment.Text);
            Formatter.WriteLine();
        }
        protected override void OnConditionStatement(IConditionStatement statement)
        {
            // The then part is always braced. An else is written only when it exists and has at
            // least one statement, so an empty else block leaves no else keyword.
            WriteHeader("if", statement.Condition);
            WriteBlock(statement.Then);
            if (statement.Else != null && statement.Else.Statements.Count > 0)
            {
                Formatter.WriteKeyword("else");
                Formatter.WriteLine();
                WriteBlock(statement.Else);
            }
        }
        protected override void OnContinueStatement(IContinueStatement statement)
        {
            Formatter.WriteKeyword("continue");
            WriteEnd();
        }
        protected override void OnDebugBreakStatement(IDebugBreakStatement statement)
        {
            WriteBad();
        }
        /// <summary>
        /// The script loops do ... until (end), so the condition to go on is negated.
        /// </summary>
        protected override void OnDoStatement(IDoStatement statement)
        {
            // For a loop on i < 10 this writes do, the braced body, then until (!(i < 10));.
            Formatter.WriteKeyword("do");
            Formatter.WriteLine();
            WriteBlock(statement.Body);
            Formatter.WriteKeyword("until");
            Formatter.Write(" (!(");
            Writer.WriteExpression(statement.Condition);
            Formatter.Write("))");
            WriteEnd();
        }
        protected override void OnExpressionStatement(IExpressionStatement statement)
        {
            Writer.WriteExpression(statement.Expression);
            WriteEnd();
        }
        protected override void OnFixedStatement(IFixedStatement statement)
        {
            WriteBad();
        }
        /// <summary>
        /// The script's iterator forms: foreach Iterator(Arguments, Variable) over an iterator
        /// function, foreach Array(Variable) over an array.
        /// </summary>
        protected override void OnForEachStatement(IForEachStatement statement)
        {
            Formatter.WriteKeyword("foreach");
            Formatter.Write(" ");
            // When the loop expression is a call, only the callee goes before the parentheses. Its
            // arguments go inside, each followed by a comma, with the loop variable last: foreach
            // AllActors(class'Pawn', P). Any other expression, such as an array Items, gives
            // foreach Items(P).
            IMethodInvokeExpression iterator = statement.Expression as IMethodInvokeExpression;
            Writer.WriteExpression(iterator != null ? iterator.Method : statement.Expression);
            Formatter.Write("(");
            if (iterator != null)
            {
                foreach (IExpression argument in iterator.Arguments)
                {
                    Writer.WriteExpression(argument);
                    Formatter.Write(", ");
                }
            }
            Formatter.WriteReference(statement.Variable.Name, string.Empty, statement.Variable);
            Formatter.Write(")");
            Formatter.WriteLine();
            WriteBlock(statement.Body);
        }
        protected override void OnForStatement(IForStatement statement)
        {
            Formatter.WriteKeyword("for");
            Formatter.Write(" (");
            // Initializer and increment are written inline without ; and a null one leaves its
            // slot empty, e.g. for (; i < 10; ).
            WriteInline(statement.Initializer);
            Formatter.Write("; ");
            Writer.WriteExpression(statement.Condition);
            Formatter.Write("; ");
            WriteInline(statement.Increment);
            Formatter.Write(")");
            Formatter.WriteLine();
            WriteBlock(statement.Body);
        }
        protected override void OnGotoStatement(IGotoStatement statement)
        {
            Formatter.WriteKeyword("goto");
            Formatter.Write(" ");
            Formatter.WriteReference(statement.Name, string.Empty, statement);
            WriteEnd();
        }
        protected override void OnLabeledStatement(ILabeledStatement statement)
        {
            // The label goes on its own line with a colon, then the labeled statement follows.
            Formatter.WriteDeclaration(statement.Name, statement);
            Formatter.Write(":");
            Formatter.WriteLine();
            Writer.WriteStatement(statement.Statement);
        }
        protected override void OnLockStatement(ILockStatement statement)
        {
            WriteBad();
        }
        protected override void OnMemoryCopyStatement(IMemoryCopyStatement statement)
        {
            WriteBad();
        }
        protected override void OnMemoryInitializeStatement(IMemoryInitializeStatement statement)
        {
            WriteBad();
        }
        protected override void OnMethodReturnStatement(IMethodReturnStatement statement)
        {
            Formatter.WriteKeyword("return");
            // A return with no value is written as return; alone.
            if (statement.Expression != null)
            {
                Formatter.Write(" ");
                Writer.WriteExpression(statement.Expression);
            }
            WriteEnd();
        }
        /// <summary>
        /// A delegate is detached by setting it to none.
        /// </summary>
        protected override void OnRemoveEventStatement(IRemoveEventStatement statement)
        {
            Writer.WriteExpression(statement.Event);
            Formatter.Write(" = ");
            Formatter.WriteKeyword("none");
            WriteEnd();
        }
        protected override void OnSwitchStatement(ISwitchStatement statement)
        {
            // The switch header is its own line, with the opening brace on the next line.
            WriteHeader("switch", statement.Expression);
            Formatter.Write("{");
            Formatter.WriteLine();
            Formatter.WriteIndent();
            foreach (ISwitchCase switchCase in statement.Cases)
            {
                // A case with a condition writes case value:. Any other switch case writes
                // default:.
                IConditionCase conditionCase = switchCase as IConditionCase;
                if (conditionCase != null)
                {
                    Formatter.WriteKeyword("case");
                    Formatter.Write(" ");
                    Writer.WriteExpression(conditionCase.Condition);
                }
                else
                {
                    Formatter.WriteKeyword("default");
                }
                Formatter.Write(":");
                Formatter.WriteLine();
                Formatter.WriteIndent();
                // Case bodies are indented one step past their labels. Their statements are
                // written as they are, so a break appears only if the model has one.
                WriteStatements(switchCase.Body);
                Formatter.WriteOutdent();
            }
            Formatter.WriteOutdent();
            Formatter.Write("}");
            Formatter.WriteLine();
        }
        protected override void OnThrowExceptionStatement(IThrowExceptionStatement statement)
        {
            WriteBad();
        }
        protected override void OnTryCatchFinallyStatement(ITryCatchFinallyStatement statement)
        {
            WriteBad();
        }
        protected override void OnUsingStatement(IUsingStatement statement)
        {
            WriteBad();
        }
        protected override void OnWhileStatement(IWhileStatement statement)
        {
            // A while loop keeps its own form: the header line, then the braced body.
            WriteHeader("while", statement.Condition);
            WriteBlock(statement.Body);
        }

        /// <summary>
        /// A missing block is written as an empty one.
        /// </summary>
        private void WriteBlock(IBlockStatement block)
        {
            if (block == null)
            {
                Formatter.Write("{");
                Formatter.WriteLine();
                Formatter.Write("}");
                Formatter.WriteLine();
                return;
            }
            // A present block goes through the same path as a nested block statement, so it is
            // braced and indented.
            OnBlockStatement(block);
        }
        /// <summary>
        /// keyword (expression), then the line end.
        /// </summary>
        private void WriteHeader(string keyword, IExpression expression)
        {
            Formatter.WriteKeyword(keyword);
            Formatter.Write(" (");
            Writer.WriteExpression(expression);
            Formatter.Write(")");
            Formatter.WriteLine();
        }
        private void WriteStatements(IBlockStatement block)
        {
            // A null block writes no statements, leaving an empty case body or empty braces.
            if (block == null)
                return;
            foreach (IStatement child in block.Statements)
            {
                Writer.WriteStatement(child);
            }
        }
        /// <summary>
        /// The initializer and increment of a for loop: an expression without ";" or line end.
        /// </summary>
        private void WriteInline(IStatement statement)
        {
            // An expression statement gives its bare expression, e.g. i++. A null statement writes
            // nothing. Any other statement writes the placeholder without a line break, so the for
            // header stays on one line.
            IExpressionStatement expressionStatement = statement as IExpressionStatement;
            if (expressionStatement != null)
                Writer.WriteExpression(expressionStatement.Expression);
            else if (statement != null)
                Formatter.Write("<badstmt>");
        }
        private void WriteEnd()
        {
            Formatter.Write(";");
            Formatter.WriteLine();
        }
        private void WriteBad()
        {
            // The line break after the placeholder keeps the next statement on its own line.
            Formatter.Write("<badstmt>");
            Formatter.WriteLine();
        }
    }
}

/*
 * Rewrites a lock statement into a block that copies the locked expression into a temporary
 * variable, calls Monitor.Enter on it, then runs the original body inside a try whose finally
 * calls Monitor.Exit on that same variable. Every other statement kind, custom ones included,
 * comes back as the same instance it was given. Blocks, loops, conditions and try statements are
 * not walked into, so only a lock statement handed straight to this handler is lowered.
 */
using System;

namespace Pimp.CodeDom.Analysis
{
    public partial class LowerLockStatementHandler : StatementHandler<IStatement>
    {
        protected override IStatement OnLockStatement(ILockStatement statement)
        {
            IBlockStatement result = new BlockStatement();
            // The expression is evaluated once into this temporary, so Enter and Exit both receive
            // the same object even if evaluating the expression again would give a different one.
            IVariableDeclaration temporaryVariable = CreateTemporaryVariable(statement.Expression);
            // Assigning to a VariableDeclarationExpression declares and initializes the temporary
            // in one statement, which must come first in the block so the later references to it
            // are in scope.
            result.Statements.Add(new ExpressionStatement(new AssignExpression(new VariableDeclarationExpression { Variable = temporaryVariable }, statement.Expression)));
            IMethodInvokeExpression enterStatement = CreateMethodInvokeExpression(typeof(System.Threading.Monitor), "Enter", new VariableReferenceExpression(temporaryVariable));

            // Enter sits before the try, not inside it, so if Enter itself throws, the finally is
            // never reached and Exit is not called on a monitor that was never entered.
            result.Statements.Add(new ExpressionStatement(enterStatement));

            ITryCatchFinallyStatement tryCatch = new TryCatchFinallyStatement();
            // The original body is reused as the try block unchanged, and no catch clauses are
            // added, so exceptions from the body still propagate after the finally runs.
            tryCatch.Try = statement.Body;
            tryCatch.Finally = new BlockStatement();

            IMethodInvokeExpression exitStatement = CreateMethodInvokeExpression(typeof(System.Threading.Monitor), "Exit", new VariableReferenceExpression(temporaryVariable));

            // Exit in the finally releases the monitor whether the body completes normally,
            // returns early or throws.
            tryCatch.Finally.Statements.Add(new ExpressionStatement(exitStatement));
            result.Statements.Add(tryCatch);

            return result;
        }

        /// <summary>
        /// Builds a static call of the form Type.methodName(arguments), using a type reference
        /// expression as the call target; the arguments are passed through in the given order.
        /// </summary>
        private IMethodInvokeExpression CreateMethodInvokeExpression(Type type, string methodName, params IExpression[] arguments)
        {
            return new MethodInvokeExpression(
                new MethodReferenceExpression(
                    new TypeReferenceExpression(CreateTypeReference(type)), CreateMethodReference(type, methodName)), arguments);
        }

        /// <summary>
        /// Custom statements are returned as they are, with no handler lookup, so unknown statement
        /// kinds never cause an exception here.
        /// </summary>
        protected override IStatement HandleCustomStatement(IStatement statement)
        {
            return statement;
        }

        protected override IStatement OnAttachEventStatement(IAttachEventStatement statement)
        {
            return statement;
        }

        protected override IStatement OnBlockStatement(IBlockStatement statement)
        {
            return statement;
        }

        protected override IStatement OnBreakStatement(IBreakStatement statement)
        {
            return statement;
        }

        protected override IStatement OnCommentStatement(ICommentStatement statement)
        {
            return statement;
        }

        protected override IStatement OnConditionStatement(IConditionStatement statement)
        {
            return statement;
        }

        protected override IStatement OnContinueStatement(IContinueStatement statement)
        {
            return statement;
        }

        protected override IStatement OnDebugBreakStatement(IDebugBreakStatement statement)
        {
            return statement;
        }

        protected override IStatement OnDoStatement(IDoStatement statement)
        {
            return statement;
        }

        protected override IStatement OnExpressionStatement(IExpressionStatement statement)
        {
            return statement;
        }

        protected override IStatement OnFixedStatement(IFixedStatement statement)
        {
            return statement;
        }

        protected override IStatement OnForEachStatement(IForEachStatement statement)
        {
            return statement;
        }

        protected override IStatement OnForStatement(IForStatement statement)
        {
            return statement;
        }

        protected override IStatement OnGotoStatement(IGotoStatement statement)
        {
            return statement;
        }

        protected override IStatement OnLabeledStatement(ILabeledStatement statement)
        {
            return statement;
        }

        protected override IStatement OnMemoryCopyStatement(IMemoryCopyStatement statement)
        {
            return statement;
        }

        protected override IStatement OnMemoryInitializeStatement(IMemoryInitializeStatement statement)
        {
            return statement;
        }

        protected override IStatement OnMethodReturnStatement(IMethodReturnStatement statement)
        {
            return statement;
        }

        protected override IStatement OnRemoveEventStatement(IRemoveEventStatement statement)
        {
            return statement;
        }

        protected override IStatement OnSwitchStatement(ISwitchStatement statement)
        {
            return statement;
        }

        protected override IStatement OnThrowExceptionStatement(IThrowExceptionStatement statement)
        {
            return statement;
        }

        protected override IStatement OnTryCatchFinallyStatement(ITryCatchFinallyStatement statement)
        {
            return statement;
        }

        protected override IStatement OnUsingStatement(IUsingStatement statement)
        {
            return statement;
        }

        protected override IStatement OnWhileStatement(IWhileStatement statement)
        {
            return statement;
        }
    }
}

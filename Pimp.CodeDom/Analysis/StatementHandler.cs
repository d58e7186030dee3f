/*
 * Routes a code-model statement to a per-kind method, so subclasses can act on each statement kind
 * without writing their own type tests. HandleStatement tests the argument against 24 statement
 * interfaces in a fixed order. It calls the first matching On method with the already-cast value
 * and sends anything else to HandleCustomStatement. Null goes to HandleNullStatement instead.
 * There are two parallel bases: StatementHandler<T> returns a value from every handler, and the
 * non-generic StatementHandler returns nothing. Neither declares fields, so a subclass owns any
 * state it gathers between calls.
 */
namespace Pimp.CodeDom.Analysis
{
    /// <summary>
    /// Value-returning base: each handler returns T, and the public HandleStatement passes that
    /// value straight back. A subclass must override all 24 On methods plus HandleCustomStatement,
    /// and may override HandleNullStatement. When the object is used through IStatementHandler, the
    /// explicit implementation below runs the same dispatch and drops the result.
    /// </summary>
    public abstract class StatementHandler<T> : IStatementHandler
    {
        /// <summary>
        /// Fallback for a non-null statement that implements none of the 24 interfaces tested in
        /// HandleStatement. It receives the statement uncast, so the override must do any further
        /// type testing itself.
        /// </summary>
        protected abstract T HandleCustomStatement(IStatement statement);
        /// <summary>
        /// Each On method is reached only with a non-null argument already cast to its interface,
        /// so overrides need no null or type check on the parameter itself.
        /// </summary>
        protected abstract T OnAttachEventStatement(IAttachEventStatement statement);
        protected abstract T OnBlockStatement(IBlockStatement statement);
        protected abstract T OnBreakStatement(IBreakStatement statement);
        protected abstract T OnCommentStatement(ICommentStatement statement);
        protected abstract T OnConditionStatement(IConditionStatement statement);
        protected abstract T OnContinueStatement(IContinueStatement statement);
        protected abstract T OnDebugBreakStatement(IDebugBreakStatement statement);
        protected abstract T OnDoStatement(IDoStatement statement);
        protected abstract T OnExpressionStatement(IExpressionStatement statement);
        protected abstract T OnFixedStatement(IFixedStatement statement);
        protected abstract T OnForEachStatement(IForEachStatement statement);
        protected abstract T OnForStatement(IForStatement statement);
        protected abstract T OnGotoStatement(IGotoStatement statement);
        protected abstract T OnLabeledStatement(ILabeledStatement statement);
        protected abstract T OnLockStatement(ILockStatement statement);
        protected abstract T OnMemoryCopyStatement(IMemoryCopyStatement statement);
        protected abstract T OnMemoryInitializeStatement(IMemoryInitializeStatement statement);
        protected abstract T OnMethodReturnStatement(IMethodReturnStatement statement);
        protected abstract T OnRemoveEventStatement(IRemoveEventStatement statement);
        protected abstract T OnSwitchStatement(ISwitchStatement statement);
        protected abstract T OnThrowExceptionStatement(IThrowExceptionStatement statement);
        protected abstract T OnTryCatchFinallyStatement(ITryCatchFinallyStatement statement);
        protected abstract T OnUsingStatement(IUsingStatement statement);
        protected abstract T OnWhileStatement(IWhileStatement statement);
        /// <summary>
        /// Dispatch is a chain of as-casts tried top to bottom, returning on the first hit, so
        /// order decides precedence. An object implementing both IBlockStatement and
        /// IWhileStatement reaches OnBlockStatement, because the block test comes earlier. A
        /// statement with no matching interface costs 24 failed tests before HandleCustomStatement
        /// runs. To walk nested statements, call HandleStatement again from inside an On method; a
        /// null child then lands in HandleNullStatement rather than in a handler.
        /// </summary>
        public T HandleStatement(IStatement statement)
        {
            // Without this check every as-cast below would yield null, and the call would fall
            // through to HandleCustomStatement with a null argument. Instead it returns
            // HandleNullStatement's value: default(T) unless overridden, for example null for a
            // reference T.
            if(statement == null)
                return HandleNullStatement();
            // First of 24 identical steps: an as-cast that yields null on mismatch, then a null
            // test before calling the typed handler and returning its value.
            IAttachEventStatement result_attachevent = statement as IAttachEventStatement;
            if(result_attachevent != null)
                return OnAttachEventStatement(result_attachevent);
            IBlockStatement result_block = statement as IBlockStatement;
            if(result_block != null)
                return OnBlockStatement(result_block);
            IBreakStatement result_break = statement as IBreakStatement;
            if(result_break != null)
                return OnBreakStatement(result_break);
            ICommentStatement result_comment = statement as ICommentStatement;
            if(result_comment != null)
                return OnCommentStatement(result_comment);
            IConditionStatement result_condition = statement as IConditionStatement;
            if(result_condition != null)
                return OnConditionStatement(result_condition);
            IContinueStatement result_continue = statement as IContinueStatement;
            if(result_continue != null)
                return OnContinueStatement(result_continue);
            IDebugBreakStatement result_debugbreak = statement as IDebugBreakStatement;
            if(result_debugbreak != null)
                return OnDebugBreakStatement(result_debugbreak);
            IDoStatement result_do = statement as IDoStatement;
            if(result_do != null)
                return OnDoStatement(result_do);
            IExpressionStatement result_expression = statement as IExpressionStatement;
            if(result_expression != null)
                return OnExpressionStatement(result_expression);
            IFixedStatement result_fixed = statement as IFixedStatement;
            if(result_fixed != null)
                return OnFixedStatement(result_fixed);
            // ForEach is tested before For, so an object implementing both interfaces is handled
            // as a foreach loop. Swapping these two blocks would change which handler such an
            // object reaches.
            IForEachStatement result_foreach = statement as IForEachStatement;
            if(result_foreach != null)
                return OnForEachStatement(result_foreach);
            IForStatement result_for = statement as IForStatement;
            if(result_for != null)
                return OnForStatement(result_for);
            IGotoStatement result_goto = statement as IGotoStatement;
            if(result_goto != null)
                return OnGotoStatement(result_goto);
            ILabeledStatement result_labeled = statement as ILabeledStatement;
            if(result_labeled != null)
                return OnLabeledStatement(result_labeled);
            ILockStatement result_lock = statement as ILockStatement;
            if(result_lock != null)
                return OnLockStatement(result_lock);
            IMemoryCopyStatement result_memorycopy = statement as IMemoryCopyStatement;
            if(result_memorycopy != null)
                return OnMemoryCopyStatement(result_memorycopy);
            IMemoryInitializeStatement result_memoryinitialize = statement as IMemoryInitializeStatement;
            if(result_memoryinitialize != null)
                return OnMemoryInitializeStatement(result_memoryinitialize);
            IMethodReturnStatement result_methodreturn = statement as IMethodReturnStatement;
            if(result_methodreturn != null)
                return OnMethodReturnStatement(result_methodreturn);
            IRemoveEventStatement result_removeevent = statement as IRemoveEventStatement;
            if(result_removeevent != null)
                return OnRemoveEventStatement(result_removeevent);
            ISwitchStatement result_switch = statement as ISwitchStatement;
            if(result_switch != null)
                return OnSwitchStatement(result_switch);
            IThrowExceptionStatement result_throwexception = statement as IThrowExceptionStatement;
            if(result_throwexception != null)
                return OnThrowExceptionStatement(result_throwexception);
            ITryCatchFinallyStatement result_trycatchfinally = statement as ITryCatchFinallyStatement;
            if(result_trycatchfinally != null)
                return OnTryCatchFinallyStatement(result_trycatchfinally);
            IUsingStatement result_using = statement as IUsingStatement;
            if(result_using != null)
                return OnUsingStatement(result_using);
            IWhileStatement result_while = statement as IWhileStatement;
            if(result_while != null)
                return OnWhileStatement(result_while);
            // Reached only when every test above failed. To give a new statement interface its own
            // handler, add an abstract method and a test here, placed according to the precedence
            // it should have. Make the same edit in the non-generic class so both keep identical
            // routing.
            return HandleCustomStatement(statement);
        }
        /// <summary>
        /// Virtual so a subclass can decide what a null statement means. The default returns
        /// default(T), so a bool T yields false and an int T yields 0.
        /// </summary>
        protected virtual T HandleNullStatement()
        {
            return default(T);
        }
        /// <summary>
        /// Explicit implementation of the void interface member. It forwards to the typed
        /// HandleStatement above and discards the T result, so a caller holding only an
        /// IStatementHandler gets the side effects of dispatch but never the value.
        /// </summary>
        void IStatementHandler.HandleStatement(IStatement statement)
        {
            HandleStatement(statement);
        }
    }

    /// <summary>
    /// Void counterpart of StatementHandler&lt;T&gt;, with the same 24 handlers, the same test
    /// order, and the same null and fallback routing. Its public HandleStatement matches the
    /// interface member directly, so no explicit implementation is needed.
    /// </summary>
    public abstract class StatementHandler : IStatementHandler
    {
        /// <summary>
        /// Called for a non-null statement that matched none of the tests in HandleStatement,
        /// receiving it uncast.
        /// </summary>
        protected abstract void HandleCustomStatement(IStatement statement);
        protected abstract void OnAttachEventStatement(IAttachEventStatement statement);
        protected abstract void OnBlockStatement(IBlockStatement statement);
        protected abstract void OnBreakStatement(IBreakStatement statement);
        protected abstract void OnCommentStatement(ICommentStatement statement);
        protected abstract void OnConditionStatement(IConditionStatement statement);
        protected abstract void OnContinueStatement(IContinueStatement statement);
        protected abstract void OnDebugBreakStatement(IDebugBreakStatement statement);
        protected abstract void OnDoStatement(IDoStatement statement);
        protected abstract void OnExpressionStatement(IExpressionStatement statement);
        protected abstract void OnFixedStatement(IFixedStatement statement);
        protected abstract void OnForEachStatement(IForEachStatement statement);
        protected abstract void OnForStatement(IForStatement statement);
        protected abstract void OnGotoStatement(IGotoStatement statement);
        protected abstract void OnLabeledStatement(ILabeledStatement statement);
        protected abstract void OnLockStatement(ILockStatement statement);
        protected abstract void OnMemoryCopyStatement(IMemoryCopyStatement statement);
        protected abstract void OnMemoryInitializeStatement(IMemoryInitializeStatement statement);
        protected abstract void OnMethodReturnStatement(IMethodReturnStatement statement);
        protected abstract void OnRemoveEventStatement(IRemoveEventStatement statement);
        protected abstract void OnSwitchStatement(ISwitchStatement statement);
        protected abstract void OnThrowExceptionStatement(IThrowExceptionStatement statement);
        protected abstract void OnTryCatchFinallyStatement(ITryCatchFinallyStatement statement);
        protected abstract void OnUsingStatement(IUsingStatement statement);
        protected abstract void OnWhileStatement(IWhileStatement statement);

        /// <summary>
        /// Each branch calls one handler and then returns at once, so at most one handler runs per
        /// call. Without a return, a later test could also fire for an object implementing several
        /// of these interfaces.
        /// </summary>
        public void HandleStatement(IStatement statement)
        {
            // Same null routing as the generic class, but nothing is returned, and by default
            // HandleNullStatement does nothing. Without this branch a null would reach
            // HandleCustomStatement.
            if(statement == null)
            {
                HandleNullStatement();
                return;
            }

            IAttachEventStatement result_attachevent = statement as IAttachEventStatement;
            if(result_attachevent != null)
            {
                OnAttachEventStatement(result_attachevent);
                return;
            }
            IBlockStatement result_block = statement as IBlockStatement;
            if(result_block != null)
            {
                OnBlockStatement(result_block);
                return;
            }
            IBreakStatement result_break = statement as IBreakStatement;
            if(result_break != null)
            {
                OnBreakStatement(result_break);
                return;
            }
            ICommentStatement result_comment = statement as ICommentStatement;
            if(result_comment != null)
            {
                OnCommentStatement(result_comment);
                return;
            }
            IConditionStatement result_condition = statement as IConditionStatement;
            if(result_condition != null)
            {
                OnConditionStatement(result_condition);
                return;
            }
            IContinueStatement result_continue = statement as IContinueStatement;
            if(result_continue != null)
            {
                OnContinueStatement(result_continue);
                return;
            }
            IDebugBreakStatement result_debugbreak = statement as IDebugBreakStatement;
            if(result_debugbreak != null)
            {
                OnDebugBreakStatement(result_debugbreak);
                return;
            }
            IDoStatement result_do = statement as IDoStatement;
            if(result_do != null)
            {
                OnDoStatement(result_do);
                return;
            }
            IExpressionStatement result_expression = statement as IExpressionStatement;
            if(result_expression != null)
            {
                OnExpressionStatement(result_expression);
                return;
            }
            IFixedStatement result_fixed = statement as IFixedStatement;
            if(result_fixed != null)
            {
                OnFixedStatement(result_fixed);
                return;
            }
            // As in the generic class, ForEach precedes For, so an object implementing both goes
            // to OnForEachStatement.
            IForEachStatement result_foreach = statement as IForEachStatement;
            if(result_foreach != null)
            {
                OnForEachStatement(result_foreach);
                return;
            }
            IForStatement result_for = statement as IForStatement;
            if(result_for != null)
            {
                OnForStatement(result_for);
                return;
            }
            IGotoStatement result_goto = statement as IGotoStatement;
            if(result_goto != null)
            {
                OnGotoStatement(result_goto);
                return;
            }
            ILabeledStatement result_labeled = statement as ILabeledStatement;
            if(result_labeled != null)
            {
                OnLabeledStatement(result_labeled);
                return;
            }
            ILockStatement result_lock = statement as ILockStatement;
            if(result_lock != null)
            {
                OnLockStatement(result_lock);
                return;
            }
            IMemoryCopyStatement result_memorycopy = statement as IMemoryCopyStatement;
            if(result_memorycopy != null)
            {
                OnMemoryCopyStatement(result_memorycopy);
                return;
            }
            IMemoryInitializeStatement result_memoryinitialize = statement as IMemoryInitializeStatement;
            if(result_memoryinitialize != null)
            {
                OnMemoryInitializeStatement(result_memoryinitialize);
                return;
            }
            IMethodReturnStatement result_methodreturn = statement as IMethodReturnStatement;
            if(result_methodreturn != null)
            {
                OnMethodReturnStatement(result_methodreturn);
                return;
            }
            IRemoveEventStatement result_removeevent = statement as IRemoveEventStatement;
            if(result_removeevent != null)
            {
                OnRemoveEventStatement(result_removeevent);
                return;
            }
            ISwitchStatement result_switch = statement as ISwitchStatement;
            if(result_switch != null)
            {
                OnSwitchStatement(result_switch);
                return;
            }
            IThrowExceptionStatement result_throwexception = statement as IThrowExceptionStatement;
            if(result_throwexception != null)
            {
                OnThrowExceptionStatement(result_throwexception);
                return;
            }
            ITryCatchFinallyStatement result_trycatchfinally = statement as ITryCatchFinallyStatement;
            if(result_trycatchfinally != null)
            {
                OnTryCatchFinallyStatement(result_trycatchfinally);
                return;
            }
            IUsingStatement result_using = statement as IUsingStatement;
            if(result_using != null)
            {
                OnUsingStatement(result_using);
                return;
            }
            IWhileStatement result_while = statement as IWhileStatement;
            if(result_while != null)
            {
                OnWhileStatement(result_while);
                return;
            }
            // Reached only after all 24 tests fail. Unlike the generic version there is no value
            // to return, so the call simply ends after the fallback.
            HandleCustomStatement(statement);
        }
        /// <summary>
        /// No-op by default, so a null statement is skipped silently unless a subclass overrides
        /// this to record or reject it.
        /// </summary>
        protected virtual void HandleNullStatement()
        {
        }
    }
}

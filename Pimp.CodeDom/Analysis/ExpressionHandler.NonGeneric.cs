/*
 * Routes an expression node to one typed callback per node kind. HandleExpression tries the node
 * against each expression interface in a fixed order using as-casts. It calls the abstract hook
 * for the first interface the node implements, then returns at once. A null input goes to the
 * overridable HandleNullExpression, and a node that matches none of the interfaces goes to
 * HandleCustomExpression. The class keeps no state, so the outcome of a call depends only on the
 * overrides and the node passed in.
 */
namespace Pimp.CodeDom.Analysis
{
  /// <summary>
  /// Base for visitors whose callbacks return nothing. The dispatch never looks below the node it
  /// is given, so a derived class that wants to reach child expressions has to call
  /// HandleExpression again from inside a hook.
  /// </summary>
  public abstract class ExpressionHandler : IExpressionHandler
  {
    /// <summary>
    /// Receives every non-null node that implements none of the interfaces tested in
    /// HandleExpression. It is the one place a new expression kind can be handled without changing
    /// the dispatch chain. An implementation that ignores its input silently drops such nodes.
    /// </summary>
    protected abstract void HandleCustomExpression(IExpression expression);
    /// <summary>
    /// Each hook receives the node already cast to its interface, so an implementation can use that
    /// interface's members directly. A hook is only ever reached with a non-null node.
    /// </summary>
    protected abstract void OnAddressDereferenceExpression(IAddressDereferenceExpression expression);
    protected abstract void OnAddressOfExpression(IAddressOfExpression expression);
    protected abstract void OnAddressOutExpression(IAddressOutExpression expression);
    protected abstract void OnAddressReferenceExpression(IAddressReferenceExpression expression);
    protected abstract void OnAnonymousMethodExpression(IAnonymousMethodExpression expression);
    protected abstract void OnArgumentListExpression(IArgumentListExpression expression);
    protected abstract void OnArgumentReferenceExpression(IArgumentReferenceExpression expression);
    protected abstract void OnArrayCreateExpression(IArrayCreateExpression expression);
    protected abstract void OnArrayIndexerExpression(IArrayIndexerExpression expression);
    protected abstract void OnAssignExpression(IAssignExpression expression);
    protected abstract void OnBaseReferenceExpression(IBaseReferenceExpression expression);
    protected abstract void OnBinaryExpression(IBinaryExpression expression);
    protected abstract void OnBlockExpression(IBlockExpression expression);
    protected abstract void OnCanCastExpression(ICanCastExpression expression);
    protected abstract void OnCastExpression(ICastExpression expression);
    protected abstract void OnConditionExpression(IConditionExpression expression);
    protected abstract void OnDelegateCreateExpression(IDelegateCreateExpression expression);
    protected abstract void OnDelegateInvokeExpression(IDelegateInvokeExpression expression);
    protected abstract void OnEventReferenceExpression(IEventReferenceExpression expression);
    protected abstract void OnFieldOfExpression(IFieldOfExpression expression);
    protected abstract void OnFieldReferenceExpression(IFieldReferenceExpression expression);
    protected abstract void OnGenericDefaultExpression(IGenericDefaultExpression expression);
    protected abstract void OnLambdaExpression(ILambdaExpression expression);
    protected abstract void OnLiteralExpression(ILiteralExpression expression);
    protected abstract void OnMemberInitializerExpression(IMemberInitializerExpression expression);
    protected abstract void OnMethodInvokeExpression(IMethodInvokeExpression expression);
    protected abstract void OnMethodOfExpression(IMethodOfExpression expression);
    protected abstract void OnMethodReferenceExpression(IMethodReferenceExpression expression);
    protected abstract void OnNullCoalescingExpression(INullCoalescingExpression expression);
    protected abstract void OnObjectCreateExpression(IObjectCreateExpression expression);
    protected abstract void OnPropertyIndexerExpression(IPropertyIndexerExpression expression);
    protected abstract void OnPropertyReferenceExpression(IPropertyReferenceExpression expression);
    protected abstract void OnQueryExpression(IQueryExpression expression);
    protected abstract void OnSizeOfExpression(ISizeOfExpression expression);
    protected abstract void OnSnippetExpression(ISnippetExpression expression);
    protected abstract void OnStackAllocateExpression(IStackAllocateExpression expression);
    protected abstract void OnThisReferenceExpression(IThisReferenceExpression expression);
    protected abstract void OnTryCastExpression(ITryCastExpression expression);
    protected abstract void OnTypedReferenceCreateExpression(ITypedReferenceCreateExpression expression);
    protected abstract void OnTypeOfExpression(ITypeOfExpression expression);
    protected abstract void OnTypeOfTypedReferenceExpression(ITypeOfTypedReferenceExpression expression);
    protected abstract void OnTypeReferenceExpression(ITypeReferenceExpression expression);
    protected abstract void OnUnaryExpression(IUnaryExpression expression);
    protected abstract void OnValueOfTypedReferenceExpression(IValueOfTypedReferenceExpression expression);
    protected abstract void OnVariableDeclarationExpression(IVariableDeclarationExpression expression);
    protected abstract void OnVariableReferenceExpression(IVariableReferenceExpression expression);

    /// <summary>
    /// Dispatches one node and returns after exactly one callback, with no recursion of its own.
    /// The order of the tests is part of the behaviour: a node that implements several of these
    /// interfaces reaches only the hook for the first one tested. For example, an object
    /// implementing both IBinaryExpression and IUnaryExpression goes to OnBinaryExpression, because
    /// that test comes earlier, and OnUnaryExpression is never called for it.
    /// </summary>
    public void HandleExpression(IExpression expression)
    {
      // Null is handled first because every as-cast below would yield null for it. Without this
      // check, a null node would fall through to HandleCustomExpression as if it were an unknown
      // kind.
      if (expression == null)
      {
        HandleNullExpression();
        return;
      }
      // Each block casts with as and compares with null, so the interface test and the conversion
      // share one step. Moving a block changes which hook wins for a node that implements more
      // than one interface. The four address-related interfaces are tried before all others.
      var cAddressDereferenceExpression = expression as IAddressDereferenceExpression;

      if (cAddressDereferenceExpression != null)
      {
        OnAddressDereferenceExpression(cAddressDereferenceExpression);
        return;
      }
      var cAddressOfExpression = expression as IAddressOfExpression;

      if (cAddressOfExpression != null)
      {
        OnAddressOfExpression(cAddressOfExpression);
        return;
      }
      var cAddressOutExpression = expression as IAddressOutExpression;

      if (cAddressOutExpression != null)
      {
        OnAddressOutExpression(cAddressOutExpression);
        return;
      }
      var cAddressReferenceExpression = expression as IAddressReferenceExpression;

      if (cAddressReferenceExpression != null)
      {
        OnAddressReferenceExpression(cAddressReferenceExpression);
        return;
      }
      var cAnonymousMethodExpression = expression as IAnonymousMethodExpression;

      if (cAnonymousMethodExpression != null)
      {
        OnAnonymousMethodExpression(cAnonymousMethodExpression);
        return;
      }
      var cArgumentListExpression = expression as IArgumentListExpression;

      if (cArgumentListExpression != null)
      {
        OnArgumentListExpression(cArgumentListExpression);
        return;
      }
      var cArgumentReferenceExpression = expression as IArgumentReferenceExpression;

      if (cArgumentReferenceExpression != null)
      {
        OnArgumentReferenceExpression(cArgumentReferenceExpression);
        return;
      }
      var cArrayCreateExpression = expression as IArrayCreateExpression;

      if (cArrayCreateExpression != null)
      {
        OnArrayCreateExpression(cArrayCreateExpression);
        return;
      }
      var cArrayIndexerExpression = expression as IArrayIndexerExpression;

      if (cArrayIndexerExpression != null)
      {
        OnArrayIndexerExpression(cArrayIndexerExpression);
        return;
      }
      var cAssignExpression = expression as IAssignExpression;

      if (cAssignExpression != null)
      {
        OnAssignExpression(cAssignExpression);
        return;
      }
      var cBaseReferenceExpression = expression as IBaseReferenceExpression;

      if (cBaseReferenceExpression != null)
      {
        OnBaseReferenceExpression(cBaseReferenceExpression);
        return;
      }
      var cBinaryExpression = expression as IBinaryExpression;

      if (cBinaryExpression != null)
      {
        OnBinaryExpression(cBinaryExpression);
        return;
      }
      var cBlockExpression = expression as IBlockExpression;

      if (cBlockExpression != null)
      {
        OnBlockExpression(cBlockExpression);
        return;
      }
      var cCanCastExpression = expression as ICanCastExpression;

      if (cCanCastExpression != null)
      {
        OnCanCastExpression(cCanCastExpression);
        return;
      }
      // ICanCastExpression is tried before ICastExpression and ITryCastExpression, so a node
      // implementing more than one of these reaches OnCanCastExpression.
      var cCastExpression = expression as ICastExpression;

      if (cCastExpression != null)
      {
        OnCastExpression(cCastExpression);
        return;
      }
      var cConditionExpression = expression as IConditionExpression;

      if (cConditionExpression != null)
      {
        OnConditionExpression(cConditionExpression);
        return;
      }
      var cDelegateCreateExpression = expression as IDelegateCreateExpression;

      if (cDelegateCreateExpression != null)
      {
        OnDelegateCreateExpression(cDelegateCreateExpression);
        return;
      }
      var cDelegateInvokeExpression = expression as IDelegateInvokeExpression;

      if (cDelegateInvokeExpression != null)
      {
        OnDelegateInvokeExpression(cDelegateInvokeExpression);
        return;
      }
      var cEventReferenceExpression = expression as IEventReferenceExpression;

      if (cEventReferenceExpression != null)
      {
        OnEventReferenceExpression(cEventReferenceExpression);
        return;
      }
      var cFieldOfExpression = expression as IFieldOfExpression;

      if (cFieldOfExpression != null)
      {
        OnFieldOfExpression(cFieldOfExpression);
        return;
      }
      var cFieldReferenceExpression = expression as IFieldReferenceExpression;

      if (cFieldReferenceExpression != null)
      {
        OnFieldReferenceExpression(cFieldReferenceExpression);
        return;
      }
      var cGenericDefaultExpression = expression as IGenericDefaultExpression;

      if (cGenericDefaultExpression != null)
      {
        OnGenericDefaultExpression(cGenericDefaultExpression);
        return;
      }
      var cLambdaExpression = expression as ILambdaExpression;

      if (cLambdaExpression != null)
      {
        OnLambdaExpression(cLambdaExpression);
        return;
      }
      var cLiteralExpression = expression as ILiteralExpression;

      if (cLiteralExpression != null)
      {
        OnLiteralExpression(cLiteralExpression);
        return;
      }
      var cMemberInitializerExpression = expression as IMemberInitializerExpression;

      if (cMemberInitializerExpression != null)
      {
        OnMemberInitializerExpression(cMemberInitializerExpression);
        return;
      }
      var cMethodInvokeExpression = expression as IMethodInvokeExpression;

      if (cMethodInvokeExpression != null)
      {
        OnMethodInvokeExpression(cMethodInvokeExpression);
        return;
      }
      var cMethodOfExpression = expression as IMethodOfExpression;

      if (cMethodOfExpression != null)
      {
        OnMethodOfExpression(cMethodOfExpression);
        return;
      }
      var cMethodReferenceExpression = expression as IMethodReferenceExpression;

      if (cMethodReferenceExpression != null)
      {
        OnMethodReferenceExpression(cMethodReferenceExpression);
        return;
      }
      var cNullCoalescingExpression = expression as INullCoalescingExpression;

      if (cNullCoalescingExpression != null)
      {
        OnNullCoalescingExpression(cNullCoalescingExpression);
        return;
      }
      var cObjectCreateExpression = expression as IObjectCreateExpression;

      if (cObjectCreateExpression != null)
      {
        OnObjectCreateExpression(cObjectCreateExpression);
        return;
      }
      var cPropertyIndexerExpression = expression as IPropertyIndexerExpression;

      if (cPropertyIndexerExpression != null)
      {
        OnPropertyIndexerExpression(cPropertyIndexerExpression);
        return;
      }
      // IPropertyIndexerExpression is tried ahead of IPropertyReferenceExpression, so a node
      // implementing both reaches only OnPropertyIndexerExpression.
      var cPropertyReferenceExpression = expression as IPropertyReferenceExpression;

      if (cPropertyReferenceExpression != null)
      {
        OnPropertyReferenceExpression(cPropertyReferenceExpression);
        return;
      }
      var cQueryExpression = expression as IQueryExpression;

      if (cQueryExpression != null)
      {
        OnQueryExpression(cQueryExpression);
        return;
      }
      var cSizeOfExpression = expression as ISizeOfExpression;

      if (cSizeOfExpression != null)
      {
        OnSizeOfExpression(cSizeOfExpression);
        return;
      }
      var cSnippetExpression = expression as ISnippetExpression;

      if (cSnippetExpression != null)
      {
        OnSnippetExpression(cSnippetExpression);
        return;
      }
      var cStackAllocateExpression = expression as IStackAllocateExpression;

      if (cStackAllocateExpression != null)
      {
        OnStackAllocateExpression(cStackAllocateExpression);
        return;
      }
      var cThisReferenceExpression = expression as IThisReferenceExpression;

      if (cThisReferenceExpression != null)
      {
        OnThisReferenceExpression(cThisReferenceExpression);
        return;
      }
      var cTryCastExpression = expression as ITryCastExpression;

      if (cTryCastExpression != null)
      {
        OnTryCastExpression(cTryCastExpression);
        return;
      }
      var cTypedReferenceCreateExpression = expression as ITypedReferenceCreateExpression;

      if (cTypedReferenceCreateExpression != null)
      {
        OnTypedReferenceCreateExpression(cTypedReferenceCreateExpression);
        return;
      }
      // ITypeOfExpression is tried before ITypeOfTypedReferenceExpression and
      // ITypeReferenceExpression, so it takes precedence over them for a node implementing
      // several.
      var cTypeOfExpression = expression as ITypeOfExpression;

      if (cTypeOfExpression != null)
      {
        OnTypeOfExpression(cTypeOfExpression);
        return;
      }
      var cTypeOfTypedReferenceExpression = expression as ITypeOfTypedReferenceExpression;

      if (cTypeOfTypedReferenceExpression != null)
      {
        OnTypeOfTypedReferenceExpression(cTypeOfTypedReferenceExpression);
        return;
      }
      var cTypeReferenceExpression = expression as ITypeReferenceExpression;

      if (cTypeReferenceExpression != null)
      {
        OnTypeReferenceExpression(cTypeReferenceExpression);
        return;
      }
      var cUnaryExpression = expression as IUnaryExpression;

      if (cUnaryExpression != null)
      {
        OnUnaryExpression(cUnaryExpression);
        return;
      }
      var cValueOfTypedReferenceExpression = expression as IValueOfTypedReferenceExpression;

      if (cValueOfTypedReferenceExpression != null)
      {
        OnValueOfTypedReferenceExpression(cValueOfTypedReferenceExpression);
        return;
      }
      // IVariableDeclarationExpression is tried before IVariableReferenceExpression, so an object
      // implementing both is treated as a declaration.
      var cVariableDeclarationExpression = expression as IVariableDeclarationExpression;

      if (cVariableDeclarationExpression != null)
      {
        OnVariableDeclarationExpression(cVariableDeclarationExpression);
        return;
      }
      var cVariableReferenceExpression = expression as IVariableReferenceExpression;

      if (cVariableReferenceExpression != null)
      {
        OnVariableReferenceExpression(cVariableReferenceExpression);
        return;
      }
      // Reached only for a non-null node that matched none of the tested interfaces. The reference
      // is passed uncast so the override can inspect its runtime type.
      HandleCustomExpression(expression);
    }

    /// <summary>
    /// Does nothing by default, so a null child passed to HandleExpression is skipped quietly
    /// unless a subclass overrides this. It is called instead of any other hook, never alongside
    /// one.
    /// </summary>
    protected virtual void HandleNullExpression()
    {
    }
  }
}

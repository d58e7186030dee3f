/*
 * Decides whether an expression is resolved. It returns false as soon as a referenced member, type
 * or variable that is not a declaration is found, or a nested expression, statement or type fails
 * the same test. Each hook does one of three things: tests a referenced member with is against its
 * declaration interface, defers to the analyzer's type, statement or query handlers, or recurses
 * through HandleExpression. Results are joined with &&, so checking stops at the first failure.
 * Kinds outside the fixed dispatch set go through a static registry of per-type handlers, with a
 * cache from runtime type to the chosen handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pimp.CodeDom.Analysis
{
  /// <summary>
  /// Reports true when an expression and everything it contains refer only to declarations rather
  /// than unresolved references.
  /// </summary>
  public class IsExpressionResolvedHandler : ExpressionHandler<bool>
  {
    /// <summary>
    /// Registered custom handlers as type and handler pairs. They are kept in a list so
    /// HandleCustomExpression can scan for every entry whose key type is assignable from a node's
    /// runtime type. Registration replaces an existing entry, so each key type has at most one. The
    /// list is static and shared by every instance.
    /// </summary>
    private static List<KeyValuePair<Type, Func<IExpression, bool>>> _customExpressionHandlers = new List<KeyValuePair<Type, Func<IExpression, bool>>>();
    /// <summary>
    /// Cache from a node's exact runtime type to the handler picked from the list. An entry may
    /// hold null when no handler matched, and HandleCustomExpression treats that as a miss and
    /// recomputes it.
    /// </summary>
    private static Dictionary<Type, Func<IExpression, bool>> _expressionHandlerMap = new Dictionary<Type, Func<IExpression, bool>>();

    public IsExpressionResolvedHandler(IsResolvedAnalyzer analyzer)
    {
      Analyzer = analyzer;
    }

    public IsResolvedAnalyzer Analyzer { get; private set; }
    /// <summary>
    /// These forward to the analyzer's sibling handlers, so the analyzer's StatementHandler and
    /// TypeHandler must be set before an expression containing a statement or type is checked.
    /// </summary>
    bool HandleStatement(IStatement statement) { return Analyzer.StatementHandler.HandleStatement(statement); }
    bool HandleType(IType type) { return Analyzer.TypeHandler.HandleType(type); }

    /// <summary>
    /// Wraps a strongly typed handler in one that takes IExpression. The cast inside succeeds
    /// whenever it is reached through HandleCustomExpression, which only picks handlers whose key
    /// type is assignable from the node's type.
    /// </summary>
    private static void RegisterCustomExpressionHandler<T>(Func<T, bool> handler) where T : IExpression
    {
      RegisterCustomExpressionHandler(typeof(T), expression => handler((T)expression));
    }
    private static void RegisterCustomExpressionHandler(Type expressionType, Func<IExpression, bool> handler)
    {
      // Replaces the handler for the same key type in place, rather than adding a second entry
      // that would compete with it.
      var existingHandlerIndex = _customExpressionHandlers.FindIndex(h => h.Key == expressionType);
      if (existingHandlerIndex != -1)
        _customExpressionHandlers[existingHandlerIndex] = new KeyValuePair<Type, Func<IExpression, bool>>(expressionType, handler);
      else
        _customExpressionHandlers.Add(new KeyValuePair<Type, Func<IExpression, bool>>(expressionType, handler));
      // Drops cached choices for every runtime type the new key covers, so those types select a
      // handler again on next use and can pick up this one if it is more specific. Types outside
      // the key's hierarchy keep their cache entries.
      foreach (var otherHandlerType in _expressionHandlerMap.Where(p => expressionType.IsAssignableFrom(p.Key)).ToArray())
        _expressionHandlerMap.Remove(otherHandlerType.Key);
    }
    
    /// <summary>
    /// A missing child counts as resolved. This lets hooks below pass a possibly absent part, such
    /// as Initializer, straight to HandleExpression without their own null check.
    /// </summary>
    protected override bool HandleNullExpression()
    {
      return true;
    }

    protected override bool HandleCustomExpression(IExpression expression)
    {
      Type expressionType = expression.GetType();
      Func<IExpression, bool> mappedHandler;
      // A stored null is treated like a missing entry, so a type that had no handler is looked up
      // again each time.
      if (!_expressionHandlerMap.TryGetValue(expressionType, out mappedHandler) || mappedHandler == null)
      {
        // Sorts the matching candidates with BestHandler so the most derived key type comes first.
        // When nothing matches, FirstOrDefault yields a default pair whose Value is null, and that
        // null is cached.
        _expressionHandlerMap[expressionType] = mappedHandler = _customExpressionHandlers.Where(p => p.Key.IsAssignableFrom(expressionType)).OrderBy(p => p.Key, new BestHandler(expressionType)).FirstOrDefault().Value;
      }
      if (mappedHandler == null)
        throw new NotSupportedException("No handler is registered for this expression type.");
      return mappedHandler(expression);
    }

    /// <summary>
    /// Orders handler key types so more derived types sort before their base types; types unrelated
    /// by inheritance compare as equal.
    /// </summary>
    private class BestHandler : IComparer<Type>
    {
      Type _type;

      public BestHandler(Type type)
      {
        _type = type;
      }

      /// <summary>
      /// Example: with keys B and IExpression for a node type derived from B, Compare(IExpression,
      /// B) finds IExpression assignable from B but not the reverse, so it returns 1. IExpression
      /// sorts after B, and B's handler is chosen.
      /// </summary>
      public int Compare(Type x, Type y)
      {
        if (x.IsAssignableFrom(y))
          return y.IsAssignableFrom(x) ? 0 : 1;
        return y.IsAssignableFrom(x) ? -1 : 0;
      }
    }

    protected override bool OnAddressDereferenceExpression(IAddressDereferenceExpression expression)
    {
      return HandleExpression(expression.Expression);
    }

    protected override bool OnAddressOfExpression(IAddressOfExpression expression)
    {
      return HandleExpression(expression.Expression);
    }

    protected override bool OnAddressOutExpression(IAddressOutExpression expression)
    {
      return HandleExpression(expression.Expression);
    }

    protected override bool OnAddressReferenceExpression(IAddressReferenceExpression expression)
    {
      return HandleExpression(expression.Expression);
    }

    /// <summary>
    /// ReturnType may be null and is then skipped; otherwise its Type is checked. The body is a
    /// statement, and this is the only hook here that calls HandleStatement.
    /// </summary>
    protected override bool OnAnonymousMethodExpression(IAnonymousMethodExpression expression)
    {
      return HandleType(expression.DelegateType)
        && expression.Parameters.All(p => HandleType(p.ParameterType))
        && (expression.ReturnType == null || HandleType(expression.ReturnType.Type))
        && HandleStatement(expression.Body);
    }

    protected override bool OnArgumentListExpression(IArgumentListExpression expression)
    {
      return true;
    }

    /// <summary>
    /// Resolved only when the parameter is a declaration; a null Parameter fails the is-test and
    /// gives false.
    /// </summary>
    protected override bool OnArgumentReferenceExpression(IArgumentReferenceExpression expression)
    {
      return expression.Parameter is IParameterDeclaration;
    }

    protected override bool OnArrayCreateExpression(IArrayCreateExpression expression)
    {
      return HandleType(expression.Type) && expression.Dimensions.All(e => HandleExpression(e)) && HandleExpression(expression.Initializer);
    }

    protected override bool OnArrayIndexerExpression(IArrayIndexerExpression expression)
    {
      return HandleExpression(expression.Target) && expression.Indices.All(e => HandleExpression(e));
    }

    protected override bool OnAssignExpression(IAssignExpression expression)
    {
      // Both sides go through the same dispatch; the assigned value is checked before the target.
      return HandleExpression(expression.Expression) && HandleExpression(expression.Target);
    }

    protected override bool OnBaseReferenceExpression(IBaseReferenceExpression expression)
    {
      return true;
    }

    protected override bool OnBinaryExpression(IBinaryExpression expression)
    {
      return HandleExpression(expression.Left) && HandleExpression(expression.Right);
    }

    protected override bool OnBlockExpression(IBlockExpression expression)
    {
      return expression.Expressions.All(e => HandleExpression(e));
    }

    protected override bool OnCanCastExpression(ICanCastExpression expression)
    {
      return HandleExpression(expression.Expression) && HandleType(expression.TargetType);
    }

    protected override bool OnCastExpression(ICastExpression expression)
    {
      return HandleExpression(expression.Expression) && HandleType(expression.TargetType);
    }

    protected override bool OnConditionExpression(IConditionExpression expression)
    {
      return HandleExpression(expression.Condition) && HandleExpression(expression.Then) && HandleExpression(expression.Else);
    }

    protected override bool OnDelegateCreateExpression(IDelegateCreateExpression expression)
    {
      // The method and delegate type are tested with is directly rather than through HandleType,
      // so a null or non-declaration value gives false here.
      return expression.Method is IMethodDeclaration && expression.DelegateType is ITypeDeclaration && HandleExpression(expression.Target);
    }

    protected override bool OnDelegateInvokeExpression(IDelegateInvokeExpression expression)
    {
      return HandleExpression(expression.Target) && expression.Arguments.All(e => HandleExpression(e));
    }

    protected override bool OnEventReferenceExpression(IEventReferenceExpression expression)
    {
      return expression.Event is IEventDeclaration && HandleExpression(expression.Target);
    }

    protected override bool OnFieldOfExpression(IFieldOfExpression expression)
    {
      // Only the field and its declaring type are tested; there is no target expression to walk.
      return expression.Field is IFieldDeclaration && expression.Type is ITypeDeclaration;
    }

    protected override bool OnFieldReferenceExpression(IFieldReferenceExpression expression)
    {
      return expression.Field is IFieldDeclaration && HandleExpression(expression.Target);
    }

    protected override bool OnGenericDefaultExpression(IGenericDefaultExpression expression)
    {
      return true;
    }

    protected override bool OnLambdaExpression(ILambdaExpression expression)
    {
      return expression.Parameters.All(p => HandleType(p.VariableType)) && HandleExpression(expression.Body);
    }

    protected override bool OnLiteralExpression(ILiteralExpression expression)
    {
      return true;
    }

    protected override bool OnMemberInitializerExpression(IMemberInitializerExpression expression)
    {
      return expression.Member is IMemberDeclaration && HandleExpression(expression.Value);
    }

    protected override bool OnMethodInvokeExpression(IMethodInvokeExpression expression)
    {
      // Method is itself an expression, so it is checked by dispatching it again rather than with
      // an is-test.
      return HandleExpression(expression.Method) && expression.Arguments.All(e => HandleExpression(e));
    }

    protected override bool OnMethodOfExpression(IMethodOfExpression expression)
    {
      return expression.Method is IMethodDeclaration && expression.Type is ITypeDeclaration;
    }

    protected override bool OnMethodReferenceExpression(IMethodReferenceExpression expression)
    {
      return expression.Method is IMethodDeclaration && HandleExpression(expression.Target);
    }

    protected override bool OnNullCoalescingExpression(INullCoalescingExpression expression)
    {
      return HandleExpression(expression.Condition) && HandleExpression(expression.Expression);
    }

    protected override bool OnObjectCreateExpression(IObjectCreateExpression expression)
    {
      // A value type may be created without a constructor.
      return (expression.Constructor == null || expression.Constructor is IMethodDeclaration)
        && HandleType(expression.Type)
        && expression.Arguments.All(e => HandleExpression(e))
        && HandleExpression(expression.Initializer);
    }

    protected override bool OnPropertyIndexerExpression(IPropertyIndexerExpression expression)
    {
      return HandleExpression(expression.Target) && expression.Indices.All(e => HandleExpression(e));
    }

    protected override bool OnPropertyReferenceExpression(IPropertyReferenceExpression expression)
    {
      return expression.Property is IPropertyDeclaration && HandleExpression(expression.Target);
    }

    protected override bool OnQueryExpression(IQueryExpression expression)
    {
      // Queries go to the analyzer's query handler; the from clause is checked before the body.
      return Analyzer.QueryHandler.HandleQueryClause(expression.From) && Analyzer.QueryHandler.HandleQueryBody(expression.Body);
    }

    protected override bool OnSizeOfExpression(ISizeOfExpression expression)
    {
      return HandleType(expression.Type);
    }

    protected override bool OnSnippetExpression(ISnippetExpression expression)
    {
      return true;
    }

    protected override bool OnStackAllocateExpression(IStackAllocateExpression expression)
    {
      return HandleType(expression.Type) && HandleExpression(expression.Expression);
    }

    protected override bool OnThisReferenceExpression(IThisReferenceExpression expression)
    {
      return true;
    }

    protected override bool OnTryCastExpression(ITryCastExpression expression)
    {
      return HandleExpression(expression.Expression) && HandleType(expression.TargetType);
    }

    protected override bool OnTypedReferenceCreateExpression(ITypedReferenceCreateExpression expression)
    {
      return HandleExpression(expression.Expression);
    }

    protected override bool OnTypeOfExpression(ITypeOfExpression expression)
    {
      return HandleType(expression.Type);
    }

    protected override bool OnTypeOfTypedReferenceExpression(ITypeOfTypedReferenceExpression expression)
    {
      return HandleExpression(expression.Expression);
    }

    protected override bool OnTypeReferenceExpression(ITypeReferenceExpression expression)
    {
      // Tested with is directly, so a null Type gives false.
      return expression.Type is ITypeDeclaration;
    }

    protected override bool OnUnaryExpression(IUnaryExpression expression)
    {
      return HandleExpression(expression.Expression);
    }

    protected override bool OnValueOfTypedReferenceExpression(IValueOfTypedReferenceExpression expression)
    {
      return HandleExpression(expression.Expression) && HandleType(expression.TargetType);
    }

    protected override bool OnVariableDeclarationExpression(IVariableDeclarationExpression expression)
    {
      // Only the declared variable's type is checked; the variable object itself is not tested.
      return HandleType(expression.Variable.VariableType);
    }

    protected override bool OnVariableReferenceExpression(IVariableReferenceExpression expression)
    {
      // Resolved only when the referenced variable is a declaration; null gives false.
      return expression.Variable is IVariableDeclaration;
    }
  }
}

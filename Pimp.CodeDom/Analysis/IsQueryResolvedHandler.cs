/*
 * Decides whether a query in the code model counts as resolved by walking its body, clauses,
 * continuation and final operation. Each embedded expression is checked by the expression handler,
 * and each range variable's type by the type handler, of the shared IsResolvedAnalyzer. Every
 * check is a chain of && that stops at the first failing part, so a body fails as soon as one
 * clause does. The null-case hooks all return true. Clause and operation kinds without a dedicated
 * override go to custom handlers, looked up in two static registries by type and cached for each
 * concrete type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pimp.CodeDom.Analysis
{
  public class IsQueryResolvedHandler : QueryHandler<bool>
  {
    /// <summary>
    /// Registered clause handlers in registration order; registering a type again replaces its
    /// entry in place. The two operation fields below mirror this pair.
    /// </summary>
    private static List<KeyValuePair<Type, Func<IQueryClause, bool>>> _customQueryClauseHandlers;
    /// <summary>
    /// For each concrete clause type, the handler chosen on an earlier lookup, or null when none
    /// matched; shared by all instances.
    /// </summary>
    private static Dictionary<Type, Func<IQueryClause, bool>> _queryClauseHandlerMap;
    private static List<KeyValuePair<Type, Func<IQueryOperation, bool>>> _customQueryOperationHandlers;
    private static Dictionary<Type, Func<IQueryOperation, bool>> _queryOperationHandlerMap;

    public IsQueryResolvedHandler(IsResolvedAnalyzer analyzer)
    {
      Analyzer = analyzer;
    }

    public IsResolvedAnalyzer Analyzer
    {
      get;
      private set;
    }

    private bool HandleExpression(IExpression expression)
    {
      return Analyzer.ExpressionHandler.HandleExpression(expression);
    }

    private bool HandleType(IType type)
    {
      return Analyzer.TypeHandler.HandleType(type);
    }

    /// <summary>
    /// Only the declared type of a range variable is checked. Its name plays no part. An absent
    /// variable, such as the into of a join without one, counts as resolved.
    /// </summary>
    private bool HandleVariable(IVariableDeclaration variable)
    {
      return variable == null || HandleType(variable.VariableType);
    }

    static IsQueryResolvedHandler()
    {
      _customQueryClauseHandlers = new List<KeyValuePair<Type, Func<IQueryClause, bool>>>();
      _queryClauseHandlerMap = new Dictionary<Type, Func<IQueryClause, bool>>();
      _customQueryOperationHandlers = new List<KeyValuePair<Type, Func<IQueryOperation, bool>>>();
      _queryOperationHandlerMap = new Dictionary<Type, Func<IQueryOperation, bool>>();
    }

    private static void RegisterCustomQueryClauseHandler<T>(Func<T, bool> handler)
      where T : IQueryClause
    {
      RegisterCustomQueryClauseHandler(typeof(T), clause => handler((T)clause));
    }

    private static void RegisterCustomQueryClauseHandler(Type typeType, Func<IQueryClause, bool> handler)
    {
      var existingIndex = _customQueryClauseHandlers.FindIndex(h => h.Key == typeType);

      if (existingIndex != -1)
      {
        _customQueryClauseHandlers[existingIndex] = new KeyValuePair<Type, Func<IQueryClause, bool>>(typeType, handler);
      }
      else
      {
        _customQueryClauseHandlers.Add(new KeyValuePair<Type, Func<IQueryClause, bool>>(typeType, handler));
      }

      // Drops cached choices for every clause type the new handler could serve, so the next lookup
      // for those types reconsiders the registry.
      foreach (var existingMemberMap in _queryClauseHandlerMap.Where(p => typeType.IsAssignableFrom(p.Key)).ToArray())
      {
        _queryClauseHandlerMap.Remove(existingMemberMap.Key);
      }
    }

    private static void RegisterCustomQueryOperationHandler<T>(Func<T, bool> handler)
      where T : IQueryOperation
    {
      RegisterCustomQueryOperationHandler(typeof(T), expression => handler((T)expression));
    }

    private static void RegisterCustomQueryOperationHandler(Type typeType, Func<IQueryOperation, bool> handler)
    {
      var existingIndex = _customQueryOperationHandlers.FindIndex(h => h.Key == typeType);

      if (existingIndex != -1)
      {
        _customQueryOperationHandlers[existingIndex] = new KeyValuePair<Type, Func<IQueryOperation, bool>>(typeType, handler);
      }
      else
      {
        _customQueryOperationHandlers.Add(new KeyValuePair<Type, Func<IQueryOperation, bool>>(typeType, handler));
      }

      // Same eviction for operations: any cached concrete type assignable to the newly registered
      // type is looked up again on its next use.
      foreach (var existingMemberMap in _queryOperationHandlerMap.Where(p => typeType.IsAssignableFrom(p.Key)).ToArray())
      {
        _queryOperationHandlerMap.Remove(existingMemberMap.Key);
      }
    }

    protected override bool HandleNullQueryBody()
    {
      return true;
    }

    protected override bool HandleNullQueryContinuation()
    {
      return true;
    }

    protected override bool HandleNullQueryClause()
    {
      return true;
    }

    protected override bool HandleNullQueryOperation()
    {
      return true;
    }

    protected override bool HandleCustomQueryClause(IQueryClause clause)
    {
      var elementType = clause.GetType();
      Func<IQueryClause, bool> handler;

      // A cached null counts as a miss, so an unmatched clause type is searched again on each
      // call.
      if (!_queryClauseHandlerMap.TryGetValue(elementType, out handler) || handler == null)
      {
        // The most derived matching registered type wins; if none matches, the default pair yields
        // a null Value and the exception below is thrown.
        handler = _customQueryClauseHandlers
          .Where(p => p.Key.IsAssignableFrom(elementType))
          .OrderBy(p => p.Key, new BestHandler(elementType))
          .FirstOrDefault().Value;

        _queryClauseHandlerMap[elementType] =
        handler;
      }

      if (handler == null)
      {
        throw new NotSupportedException("No handler is registered for this query clause type.");
      }

      return handler(clause);
    }

    protected override bool HandleCustomQueryOperation(IQueryOperation operation)
    {
      var elementType = operation.GetType();
      Func<IQueryOperation, bool> handler;

      if (!_queryOperationHandlerMap.TryGetValue(elementType, out handler) || handler == null)
      {
        // Same selection for operations: most derived match first, and a null Value when nothing
        // is assignable.
        handler = _customQueryOperationHandlers
          .Where(p => p.Key.IsAssignableFrom(elementType))
          .OrderBy(p => p.Key, new BestHandler(elementType))
          .FirstOrDefault().Value;

        _queryOperationHandlerMap[elementType] =
        handler;
      }

      if (handler == null)
      {
        throw new NotSupportedException("No handler is registered for this query operation type.");
      }

      return handler(operation);
    }

    protected override bool OnQueryBody(IQueryBody body)
    {
      // All is true for an empty clause list, so a body with no clauses rests on its continuation
      // and operation alone; the continuation is checked before the operation.
      return body.Clauses.All (clause => HandleQueryClause(clause)) 
        && HandleQueryContinuation(body.Continuation)
        && HandleQueryOperation(body.Operation);
    }

    protected override bool OnQueryContinuation(IQueryContinuation continuation)
    {
      // The continuation's body is checked first, and its variable's type only when the body
      // resolved.
      return HandleQueryBody(continuation.Body)
        && HandleVariable(continuation.Variable);
    }

    protected override bool OnFromClause(IFromClause clause)
    {
      // The source expression must resolve before the range variable's declared type is checked.
      return HandleExpression(clause.Expression)
        && HandleVariable(clause.Variable);
    }

    /// <summary>
    /// Every part of a join must resolve; an absent into variable counts as resolved.
    /// </summary>
    protected override bool OnJoinClause(IJoinClause clause)
    {
      return HandleExpression(clause.Equality)
        && HandleExpression(clause.In)
        && HandleExpression(clause.On)
        && HandleVariable(clause.Into)
        && HandleVariable(clause.Variable);
    }

    protected override bool OnLetClause(ILetClause clause)
    {
      // A let clause needs both its computed expression and the declared type of the variable it
      // introduces.
      return HandleExpression(clause.Expression)
        && HandleVariable(clause.Variable);
    }

    protected override bool OnOrderClause(IOrderClause clause)
    {
      return HandleExpression(clause.Expression);
    }

    protected override bool OnWhereClause(IWhereClause clause)
    {
      return HandleExpression(clause.Expression);
    }

    protected override bool OnGroupOperation(IGroupOperation operation)
    {
      // A group is resolved only when both the grouped item and the key expressions are.
      return HandleExpression(operation.Item)
        && HandleExpression(operation.Key);
    }

    protected override bool OnSelectOperation(ISelectOperation operation)
    {
      return HandleExpression(operation.Expression);
    }

    class BestHandler : IComparer<Type>
    {
      private Type _type;

      public BestHandler(Type type)
      {
        _type = type;
      }

      /// <summary>
      /// Orders a more derived type before its base by returning 1 when only x is assignable from
      /// y; unrelated types compare as 0 and stay in registration order under the stable OrderBy.
      /// </summary>
      public int Compare(Type x, Type y)
      {
        if (x.IsAssignableFrom(y))
        {
          if (y.IsAssignableFrom(x))
          {
            return 0;
          }
          else
          {
            return 1;
          }
        }
        else if (y.IsAssignableFrom(x))
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
  }
}

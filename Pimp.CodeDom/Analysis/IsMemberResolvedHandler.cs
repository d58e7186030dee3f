/*
 * Decides whether a member of the code model counts as resolved. Field and property declarations
 * depend on their initializer, and method declarations on their body, checked through the
 * expression and statement handlers of the shared IsResolvedAnalyzer. Event declarations always
 * pass and bare member references always fail. Any other member kind goes to HandleCustomMember,
 * which picks a handler from a static registry keyed by type and caches that choice for each
 * concrete type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pimp.CodeDom.Analysis
{
  public class IsMemberResolvedHandler : MemberHandler<bool>
  {
    /// <summary>
    /// Registered handlers in registration order; registering a type again replaces its entry in
    /// place.
    /// </summary>
    private static List<KeyValuePair<Type, Func<IMemberReference, bool>>> _customMemberHandlers;
    /// <summary>
    /// Cache from concrete member type to the handler chosen for it, shared by all instances; it
    /// can hold null when no handler matched.
    /// </summary>
    private static Dictionary<Type, Func<IMemberReference, bool>> _memberHandlerMap;

    public IsMemberResolvedHandler(IsResolvedAnalyzer analyzer)
    {
      Analyzer = analyzer;
    }

    public IsResolvedAnalyzer Analyzer
    {
      get;
      private set;
    }

    private bool HandleStatement (IStatement statement)
    {
      return Analyzer.StatementHandler.HandleStatement(statement);
    }

    private bool HandleExpression(IExpression expression)
    {
      return Analyzer.ExpressionHandler.HandleExpression(expression);
    }

    static IsMemberResolvedHandler()
    {
      _customMemberHandlers = new List<KeyValuePair<Type, Func<IMemberReference, bool>>>();
      _memberHandlerMap = new Dictionary<Type, Func<IMemberReference, bool>>();
    }

    private static void RegisterCustomMemberHandler<T>(Func<T, bool> handler)
      where T : IMemberReference
    {
      RegisterCustomExpressionHandler(typeof(T), expression => handler((T)expression));
    }

    private static void RegisterCustomExpressionHandler(Type typeType, Func<IMemberReference, bool> handler)
    {
      var existingIndex = _customMemberHandlers.FindIndex(h => h.Key == typeType);

      if (existingIndex != -1)
      {
        _customMemberHandlers[existingIndex] = new KeyValuePair<Type, Func<IMemberReference, bool>>(typeType, handler);
      }
      else
      {
        _customMemberHandlers.Add(new KeyValuePair<Type, Func<IMemberReference, bool>>(typeType, handler));
      }

      // Evicts cached choices for every type the new handler could serve, e.g. registering a base
      // class drops the cached entry for a class derived from it, so the next lookup chooses
      // again.
      foreach (var existingMemberMap in _memberHandlerMap.Where(p => typeType.IsAssignableFrom(p.Key)).ToArray())
      {
        _memberHandlerMap.Remove(existingMemberMap.Key);
      }
    }

    protected override bool HandleNullMember()
    {
      return true;
    }

    protected override bool HandleCustomMember(IMemberReference member)
    {
      var elementType = member.GetType();
      Func<IMemberReference, bool> handler;

      // A cached null counts as a miss, so a type without a handler is searched again on each call
      // and a handler registered later can still be found.
      if (!_memberHandlerMap.TryGetValue(elementType, out handler) || handler == null)
      {
        // Among registered types the member's type is assignable to, the most derived comes first;
        // with no match, FirstOrDefault gives a default pair whose Value is null.
        handler = _customMemberHandlers
          .Where(p => p.Key.IsAssignableFrom(elementType))
          .OrderBy(p => p.Key, new BestHandler(elementType))
          .FirstOrDefault().Value;

        _memberHandlerMap[elementType] =
        handler;
      }

      if (handler == null)
      {
        throw new NotSupportedException("No handler is registered for this type.");
      }

      return handler(member);
    }

    /// <summary>
    /// A declaration is resolved when the code it holds is.
    /// </summary>
    protected override bool OnEventDeclaration(IEventDeclaration member)
    {
      return true;
    }

    protected override bool OnFieldDeclaration(IFieldDeclaration member)
    {
      return HandleExpression(member.Initializer);
    }

    protected override bool OnMethodDeclaration(IMethodDeclaration member)
    {
      return HandleStatement(member.Body);
    }

    protected override bool OnPropertyDeclaration(IPropertyDeclaration member)
    {
      return HandleExpression(member.Initializer);
    }

    /// <summary>
    /// A bare reference is unresolved, as for type references.
    /// </summary>
    protected override bool OnEventReference(IEventReference member)
    {
      return false;
    }

    protected override bool OnFieldReference(IFieldReference member)
    {
      return false;
    }

    protected override bool OnMethodReference(IMethodReference member)
    {
      return false;
    }

    protected override bool OnPropertyReference(IPropertyReference member)
    {
      return false;
    }

    class BestHandler : IComparer<Type>
    {
      private Type _type;

      public BestHandler(Type type)
      {
        _type = type;
      }

      /// <summary>
      /// Puts a more derived type before its base: for x = IMemberReference and y = a class
      /// implementing it, only x is assignable from y, so 1 sorts y first. Unrelated or equal types
      /// compare as 0 and keep registration order, as OrderBy is stable.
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

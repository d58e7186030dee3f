/*
 * Decides whether a custom attribute is resolved by checking its constructor through the
 * analyzer's member handler and each argument through its expression handler; a null attribute
 * counts as resolved.
 */
using System.Linq;

namespace Pimp.CodeDom.Analysis
{
  public class IsCustomAttributeResolvedHandler : CustomAttributeHandler<bool>
  {
    public IsCustomAttributeResolvedHandler(IsResolvedAnalyzer analyzer)
    {
      Analyzer = analyzer;
    }

    public IsResolvedAnalyzer Analyzer { get; private set; }
    bool HandleMember(IMemberReference member) { return Analyzer.MemberHandler.HandleMember(member); }
    bool HandleExpression(IExpression expression) { return Analyzer.ExpressionHandler.HandleExpression(expression); }

    protected override bool HandleNullCustomAttribute()
    {
      return true;
    }

    protected override bool OnCustomAttribute(ICustomAttribute attribute)
    {
      // The constructor is checked first, and All stops at the first failing argument; an empty
      // argument list passes.
      return HandleMember(attribute.Constructor) && attribute.Arguments.All(expr => HandleExpression(expr));
    }
  }
}

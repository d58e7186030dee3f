/*
 * Ties the resolution checks together: the constructor creates one handler of each of the six
 * kinds and passes itself to each, so handlers reach one another through these properties. For
 * example, the member handler calls the statement and expression handlers this way. The setters
 * are public and the member and query handlers read these properties on each call, so a
 * replacement applies to later checks. The three Analyze methods are entry points.
 */
namespace Pimp.CodeDom.Analysis
{
  public class IsResolvedAnalyzer
  {
    public IsResolvedAnalyzer()
    {
      TypeHandler = new IsTypeResolvedHandler(this);
      CustomAttributeHandler = new IsCustomAttributeResolvedHandler(this);
      MemberHandler = new IsMemberResolvedHandler(this);
      StatementHandler = new IsStatementResolvedHandler(this);
      QueryHandler = new IsQueryResolvedHandler(this);
      ExpressionHandler = new IsExpressionResolvedHandler(this);
    }

    public IsTypeResolvedHandler TypeHandler
    {
      get;
      set;
    }

    public IsCustomAttributeResolvedHandler CustomAttributeHandler
    {
      get;
      set;
    }

    public IsMemberResolvedHandler MemberHandler
    {
      get;
      set;
    }

    public IsStatementResolvedHandler StatementHandler
    {
      get;
      set;
    }

    public IsQueryResolvedHandler QueryHandler
    {
      get;
      set;
    }

    public IsExpressionResolvedHandler ExpressionHandler
    {
      get;
      set;
    }

    public bool AnalyzeType(IType type)
    {
      return TypeHandler.HandleType(type);
    }

    public bool AnalyzeStatement(IStatement statement)
    {
      return StatementHandler.HandleStatement(statement);
    }

    public bool AnalyzeExpression(IExpression expression)
    {
      return ExpressionHandler.HandleExpression(expression);
    }
  }
}

namespace Pimp.CodeDom
{
    /// <summary>
    /// Blocks left null are absent.
    /// </summary>
    public interface ITryCatchFinallyStatement : IStatement
    {
        System.Collections.Generic.ICollection<ICatchClause> CatchClauses { get; }
        IBlockStatement Fault { get; set; }
        IBlockStatement Finally { get; set; }
        IBlockStatement Try { get; set; }
    }
}

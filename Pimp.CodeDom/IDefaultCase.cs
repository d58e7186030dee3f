namespace Pimp.CodeDom
{
    /// <summary>
    /// Switch case without a condition; Body is inherited.
    /// </summary>
    public interface IDefaultCase : ISwitchCase
    {
    }
}

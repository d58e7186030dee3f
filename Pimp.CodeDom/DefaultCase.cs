/*
 * Switch case without members, used for the default branch.
 */
namespace Pimp.CodeDom
{
    public class DefaultCase : SwitchCase, IDefaultCase
    {
    }
}

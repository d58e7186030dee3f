/*
 * One switch case; it holds only its body block.
 */
namespace Pimp.CodeDom
{
    public class SwitchCase : ISwitchCase
    {
        public IBlockStatement Body { get; set; }
    }
}

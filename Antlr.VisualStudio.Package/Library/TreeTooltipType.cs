/*
 * Names the three VSTREETOOLTIPTYPE values in this code's casing, so a tooltip request can be
 * switched on without the interop names.
 */
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of VSTREETOOLTIPTYPE.
    /// </summary>
    public enum TreeTooltipType
    {
        Default = (int)VSTREETOOLTIPTYPE.TIPTYPE_DEFAULT,
        Icon = (int)VSTREETOOLTIPTYPE.TIPTYPE_ICON,
        StateIcon = (int)VSTREETOOLTIPTYPE.TIPTYPE_STATEICON
    }
}

using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of VSTREETEXTOPTIONS, and beyond them the texts a node gives to its own callers
    /// (property pages, descriptions), which Visual Studio never asks for.
    /// </summary>
    public enum TreeTextOptions
    {
        Default = VSTREETEXTOPTIONS.TTO_DEFAULT,
        DisplayText = VSTREETEXTOPTIONS.TTO_DISPLAYTEXT,
        Prefix = VSTREETEXTOPTIONS.TTO_PREFIX,
        Prefix2 = VSTREETEXTOPTIONS.TTO_PREFIX2,
        Extended = VSTREETEXTOPTIONS.TTO_EXTENDED,
        SortText = VSTREETEXTOPTIONS.TTO_SORTTEXT,
        SearchText = VSTREETEXTOPTIONS.TTO_SEARCHTEXT,
        BaseText = VSTREETEXTOPTIONS.TTO_BASETEXT,
        Custom = VSTREETEXTOPTIONS.TTO_CUSTOM,

        Description = 0x10000,
        InformationTypeName = 0x20000,
        EditText = 0x40000,
        Name = 0x80000,
        ToolTipText = 0x100000
    }
}

/*
 * Registers the UnrealScript block tagger with the editor, so that brace blocks in UnrealScript
 * buffers are tagged by a GenericBlockTagger that uses UnrealScriptParser.
 */
#region --- Using Directives ---

using System.ComponentModel.Composition;

using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;

using Microsoft.VisualStudio.Extensions.BlockTagger;

#endregion

namespace Pimp.UnrealScript.BlockTagger {
    [Export(typeof(ITaggerProvider))]
    [ContentType("UnrealScript")]
    [TagType(typeof(IBlockTag))]
    public class UnrealScriptBlockTaggerProvider : ITaggerProvider {

        public ITagger<T> CreateTagger<T>(ITextBuffer buffer)
            where T : ITag {
            // The tagger is stored in the buffer's properties under the provider's type, so every
            // request for the same buffer gets the same tagger instead of a second one that would
            // parse again.
            return buffer.Properties.GetOrCreateSingletonProperty(typeof(UnrealScriptBlockTaggerProvider), () => new GenericBlockTagger(buffer, new UnrealScriptParser()) as ITagger<T>);
        }

    }
}

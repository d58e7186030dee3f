// Stand-in for the Microsoft.VisualStudio.Extensions.BlockTagger types (BlockType, IBlockTag, CodeBlock),
// which no package serves. Own code, written from what Pimp.UnrealScript.BlockTagger calls; compiled into
// Pimp.UnrealScript.BlockTagger. BraceParser.cs beside it holds the parser base.

#region --- Using Directives ---

using System.Collections.Generic;

using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;

#endregion

namespace Microsoft.VisualStudio.Extensions.BlockTagger {
    public enum BlockType {
        Unknown,
        FunctionBlock,
        ClassBlock,
        Loop,
        Condition,
        Special
    }

    // A tag over one brace block: from the start of its statement to its closing brace.
    public interface IBlockTag : ITag {
        SnapshotSpan Span { get; }
        int Level { get; }
        BlockType Type { get; }
        string Statement { get; }
    }

    // One brace block of a snapshot. The root block spans the whole snapshot, has level 0 and no parent.
    public class CodeBlock : IBlockTag {
        private readonly List<CodeBlock> children = new List<CodeBlock>();

        public CodeBlock(CodeBlock parent, BlockType type, string statement, SnapshotSpan span) {
            Parent = parent;
            Type = type;
            Statement = statement;
            Span = span;
            if (parent != null) {
                Level = parent.Level + 1;
                parent.children.Add(this);
            }
        }

        public CodeBlock Parent { get; }
        public IList<CodeBlock> Children => children;
        public SnapshotSpan Span { get; internal set; }
        public int Level { get; }
        public BlockType Type { get; }
        public string Statement { get; }
    }
}

#region --- Using Directives ---

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

using Microsoft.VisualStudio.Utilities;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;

using Microsoft.VisualStudio.Extensions.BlockTagger;

#endregion

namespace Pimp.UnrealScript.BlockTagger {
    // Callback for a parser that wants to abort without finishing
    public delegate bool AbortCheck();

    // Top level interface of a parser
    public interface IParser {
        /// <summary>
        /// Returns the root block for the snapshot. The abort callback lets the caller stop a parse
        /// that is no longer wanted.
        /// </summary>
        CodeBlock Parse(ITextSnapshot snapshot, AbortCheck abort);
    }

    // Tags the brace blocks of one buffer. The first parse runs at once; each change parses the new
    // snapshot in the background, and a parse whose snapshot is no longer current is aborted.
    public class GenericBlockTagger : ITagger<IBlockTag> {
        private readonly ITextBuffer buffer;
        private readonly IParser parser;
        private readonly object sync = new object();
        private CodeBlock root;

        public event EventHandler<SnapshotSpanEventArgs> TagsChanged;

        public GenericBlockTagger(ITextBuffer buffer, IParser parser) {
            this.buffer = buffer;
            this.parser = parser;
            buffer.Changed += (sender, e) => _ = Task.Run(() => Parse(e.After));
            Parse(buffer.CurrentSnapshot);
        }

        private void Parse(ITextSnapshot snapshot) {
            CodeBlock parsed = parser.Parse(snapshot, () => buffer.CurrentSnapshot != snapshot);
            lock (sync) {
                if (parsed == null || buffer.CurrentSnapshot != snapshot)
                    return;
                root = parsed;
            }
            // A brace anywhere can move the end of any block, so the whole snapshot changes.
            TagsChanged?.Invoke(this, new SnapshotSpanEventArgs(new SnapshotSpan(snapshot, 0, snapshot.Length)));
        }

        public IEnumerable<ITagSpan<IBlockTag>> GetTags(NormalizedSnapshotSpanCollection spans) {
            CodeBlock current;
            lock (sync)
                current = root;
            if (current == null || spans.Count == 0)
                return new ITagSpan<IBlockTag>[0];
            var tags = new List<ITagSpan<IBlockTag>>();
            AddTags(current.Children, spans, tags);
            return tags;
        }

        // Children lie inside their parent, so a block that meets no span hides none that does.
        private static void AddTags(IList<CodeBlock> blocks, NormalizedSnapshotSpanCollection spans, List<ITagSpan<IBlockTag>> tags) {
            foreach (CodeBlock block in blocks) {
                SnapshotSpan span = block.Span.TranslateTo(spans[0].Snapshot, SpanTrackingMode.EdgeExclusive);
                if (!spans.IntersectsWith(new NormalizedSnapshotSpanCollection(span)))
                    continue;
                tags.Add(new TagSpan<IBlockTag>(span, block));
                AddTags(block.Children, spans, tags);
            }
        }
    }

}

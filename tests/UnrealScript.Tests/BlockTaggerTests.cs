/*
 * Tests the UnrealScript block tagger through its provider on a minimal in-memory buffer.
 * TestBuffer holds a TestSnapshot over a plain string and raises Changed only from SetText. Most
 * other editing, version, line and tracking members throw NotSupportedException, so these tests
 * pass only while the tagger works from snapshot text, positions, Length and Changed. Tags are
 * compared as statement, block type and nesting level. The cases cover a full source, filtering by
 * requested span, reparsing after a change, which must raise TagsChanged on the new snapshot, and
 * unbalanced braces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.VisualStudio.Extensions.BlockTagger;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;
using Pimp.UnrealScript.BlockTagger;
using Xunit;

namespace UnrealScript.Tests
{
    public class BlockTaggerTests
    {
        const string Source =
            "class Pawn2 extends Pawn; // { a comment brace\n" +
            "struct Hit { var int Damage; };\n" +
            "/* function Fake() { */\n" +
            "function Tick(float Delta) {\n" +
            "    local string S; S = \"}{\";\n" +
            "    if (Force > 0) { Force = 0; } else { Force = 1; }\n" +
            "    for (i = 0; i < 3; i++) { S $= 'x'; }\n" +
            "    foreach DynamicActors(PawnClass, P) { P.Destroy(); }\n" +
            "}\n" +
            "state Idle { event Touch(Actor A) { } }\n" +
            "defaultproperties { Health=100 }\n";

        static ITagger<IBlockTag> CreateTagger(TestBuffer buffer)
        {
            return new UnrealScriptBlockTaggerProvider().CreateTagger<IBlockTag>(buffer);
        }

        static List<IBlockTag> Tags(ITagger<IBlockTag> tagger, SnapshotSpan span)
        {
            // Keeps only the tag objects, since each IBlockTag carries its own span.
            return tagger.GetTags(new NormalizedSnapshotSpanCollection(span)).Select(t => t.Tag).ToList();
        }

        static List<IBlockTag> AllTags(ITagger<IBlockTag> tagger, ITextSnapshot snapshot)
        {
            return Tags(tagger, new SnapshotSpan(snapshot, 0, snapshot.Length));
        }

        [Fact]
        public void TagsEveryBlockWithItsTypeAndNesting()
        {
            var buffer = new TestBuffer(Source);
            var tagger = CreateTagger(buffer);
            // A second CreateTagger call for the same buffer returns the same tagger instance.
            Assert.Same(tagger, CreateTagger(buffer));

            var tags = AllTags(tagger, buffer.CurrentSnapshot);
            // Levels count enclosing blocks: the if, else, for and foreach sit at 2 inside Tick,
            // and Touch at 2 inside state Idle.
            Assert.Equal(new[] {
                    "struct Hit:ClassBlock:1", "function Tick(float Delta):FunctionBlock:1",
                    "if (Force > 0):Condition:2", "else:Condition:2", "for (i = 0; i < 3; i++):Loop:2", "foreach DynamicActors(PawnClass, P):Loop:2",
                    "state Idle:ClassBlock:1", "event Touch(Actor A):FunctionBlock:2", "defaultproperties:Special:1" },
                tags.Select(t => t.Statement + ":" + t.Type + ":" + t.Level));

            var function = tags[1];
            Assert.StartsWith("function Tick", function.Span.GetText());
            // The function span runs from its keyword to its closing brace, without the newline
            // that follows it.
            Assert.EndsWith("P.Destroy(); }\n}", function.Span.GetText());
        }

        [Fact]
        public void ReturnsOnlyTheBlocksThatMeetTheRequestedSpan()
        {
            var buffer = new TestBuffer(Source);
            var snapshot = buffer.CurrentSnapshot;
            // Force = 1 lies in the else block inside Tick, so a one-character request returns
            // just those two, outer first; the if block ends before that point and is left out.
            int at = Source.IndexOf("Force = 1");
            var tags = Tags(CreateTagger(buffer), new SnapshotSpan(snapshot, at, 1));
            Assert.Equal(new[] { "function Tick(float Delta)", "else" }, tags.Select(t => t.Statement));
        }

        [Fact]
        public void ParsesAgainWhenTheBufferChanges()
        {
            var buffer = new TestBuffer("function A() { }");
            var tagger = CreateTagger(buffer);
            // Reparsing may finish on another thread, so the test waits up to five seconds for
            // TagsChanged.
            using (var changed = new ManualResetEventSlim())
            {
                SnapshotSpan changedSpan = default(SnapshotSpan);
                tagger.TagsChanged += (s, e) => { changedSpan = e.Span; changed.Set(); };
                buffer.SetText("state S { function A() { while (true) { } } }");
                Assert.True(changed.Wait(5000));
                // The event must report a span on the new snapshot, not on the one the tagger
                // started with.
                Assert.Same(buffer.CurrentSnapshot, changedSpan.Snapshot);
            }
            // The rebuilt tags are state, function and while, listed outer to inner.
            Assert.Equal("ClassBlock FunctionBlock Loop",
                string.Join(" ", AllTags(tagger, buffer.CurrentSnapshot).Select(t => t.Type)));
        }

        [Fact]
        public void UnbalancedBracesCloseAtTheEnd()
        {
            // The leading '}' characters have nothing to close and give no tag; the function and
            // if blocks are never closed, so both must end at the snapshot's length.
            var buffer = new TestBuffer("} } function A() { if (b) { x = \"unterminated;\n");
            var tags = AllTags(CreateTagger(buffer), buffer.CurrentSnapshot);
            Assert.Equal(new[] { "function A():FunctionBlock:1", "if (b):Condition:2" },
                tags.Select(t => t.Statement + ":" + t.Type + ":" + t.Level));
            Assert.All(tags, t => Assert.Equal(buffer.CurrentSnapshot.Length, t.Span.End.Position));
        }

        // The editor's buffer implementation is not served: this one carries the text and raises Changed.
        class TestBuffer : ITextBuffer
        {
            public TestBuffer(string text) { CurrentSnapshot = new TestSnapshot(this, text); }

            public void SetText(string text)
            {
                // The snapshot is replaced before Changed is raised, so handlers that read
                // CurrentSnapshot already see the new text.
                var before = CurrentSnapshot;
                CurrentSnapshot = new TestSnapshot(this, text);
                Changed?.Invoke(this, new TextContentChangedEventArgs(before, CurrentSnapshot, EditOptions.None, null));
            }

            public ITextSnapshot CurrentSnapshot { get; private set; }
            public PropertyCollection Properties { get; } = new PropertyCollection();
            public event EventHandler<TextContentChangedEventArgs> Changed;
            /// <summary>
            /// Events other than Changed accept handlers and drop them, so subscribing succeeds but
            /// they never fire.
            /// </summary>
            public event EventHandler<TextContentChangedEventArgs> ChangedLowPriority { add { } remove { } }
            public event EventHandler<TextContentChangedEventArgs> ChangedHighPriority { add { } remove { } }
            public event EventHandler<TextContentChangingEventArgs> Changing { add { } remove { } }
            public event EventHandler PostChanged { add { } remove { } }
            public event EventHandler<SnapshotSpanEventArgs> ReadOnlyRegionsChanged { add { } remove { } }
            public event EventHandler<ContentTypeChangedEventArgs> ContentTypeChanged { add { } remove { } }
            /// <summary>
            /// Members outside the text and change path throw NotSupportedException, so any use of
            /// them fails the test.
            /// </summary>
            public IContentType ContentType => throw new NotSupportedException();
            public bool EditInProgress => false;
            public void ChangeContentType(IContentType newContentType, object editTag) => throw new NotSupportedException();
            public bool CheckEditAccess() => true;
            public ITextEdit CreateEdit() => throw new NotSupportedException();
            public ITextEdit CreateEdit(EditOptions options, int? reiteratedVersionNumber, object editTag) => throw new NotSupportedException();
            public IReadOnlyRegionEdit CreateReadOnlyRegionEdit() => throw new NotSupportedException();
            public ITextSnapshot Delete(Span deleteSpan) => throw new NotSupportedException();
            public NormalizedSpanCollection GetReadOnlyExtents(Span span) => throw new NotSupportedException();
            public ITextSnapshot Insert(int position, string text) => throw new NotSupportedException();
            public bool IsReadOnly(int position) => false;
            public bool IsReadOnly(int position, bool isEdit) => false;
            public bool IsReadOnly(Span span) => false;
            public bool IsReadOnly(Span span, bool isEdit) => false;
            public ITextSnapshot Replace(Span replaceSpan, string replaceWith) => throw new NotSupportedException();
            public void TakeThreadOwnership() { }
        }

        class TestSnapshot : ITextSnapshot
        {
            readonly string text;
            /// <summary>
            /// A snapshot is an unchanging string; SetText makes a new snapshot rather than editing
            /// this one.
            /// </summary>
            public TestSnapshot(ITextBuffer buffer, string text) { TextBuffer = buffer; this.text = text; }

            public ITextBuffer TextBuffer { get; }
            public int Length => text.Length;
            public char this[int position] => text[position];
            public string GetText() => text;
            public string GetText(Span span) => text.Substring(span.Start, span.Length);
            public string GetText(int startIndex, int length) => text.Substring(startIndex, length);
            public char[] ToCharArray(int startIndex, int length) => text.ToCharArray(startIndex, length);
            public void CopyTo(int sourceIndex, char[] destination, int destinationIndex, int count) => text.CopyTo(sourceIndex, destination, destinationIndex, count);
            public IContentType ContentType => throw new NotSupportedException();
            /// <summary>
            /// Version, line and tracking members throw, so the tagger has to work from positions
            /// and text alone here.
            /// </summary>
            public ITextVersion Version => throw new NotSupportedException();
            public int LineCount => throw new NotSupportedException();
            public IEnumerable<ITextSnapshotLine> Lines => throw new NotSupportedException();
            public ITrackingPoint CreateTrackingPoint(int position, PointTrackingMode trackingMode) => throw new NotSupportedException();
            public ITrackingPoint CreateTrackingPoint(int position, PointTrackingMode trackingMode, TrackingFidelityMode trackingFidelity) => throw new NotSupportedException();
            public ITrackingSpan CreateTrackingSpan(Span span, SpanTrackingMode trackingMode) => throw new NotSupportedException();
            public ITrackingSpan CreateTrackingSpan(Span span, SpanTrackingMode trackingMode, TrackingFidelityMode trackingFidelity) => throw new NotSupportedException();
            public ITrackingSpan CreateTrackingSpan(int start, int length, SpanTrackingMode trackingMode) => throw new NotSupportedException();
            public ITrackingSpan CreateTrackingSpan(int start, int length, SpanTrackingMode trackingMode, TrackingFidelityMode trackingFidelity) => throw new NotSupportedException();
            public ITextSnapshotLine GetLineFromLineNumber(int lineNumber) => throw new NotSupportedException();
            public ITextSnapshotLine GetLineFromPosition(int position) => throw new NotSupportedException();
            public int GetLineNumberFromPosition(int position) => throw new NotSupportedException();
            /// <summary>
            /// Write copies the whole text, or the given span, straight to the writer.
            /// </summary>
            public void Write(System.IO.TextWriter writer) => writer.Write(text);
            public void Write(System.IO.TextWriter writer, Span span) => writer.Write(GetText(span));
        }
    }
}

/*
 * Tests for a utility library that wraps Visual Studio interop: launching debug targets through
 * IVsDebugger2, a TextMarker over editor line markers, and walking an IVsHierarchy. Each Visual
 * Studio interface is a Fake<T> proxy. A test puts handlers, keyed by method name, on the fake,
 * drives the library, and then checks the arguments the handlers saw or the method names the fake
 * recorded. The marker and hierarchy tests build their fakes with the helper classes and methods
 * below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using DebugBase;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using Xunit;

namespace UnrealScript.Tests
{
    public class VisualStudioUtilityTests
    {
        /// <summary>
        /// The shared stand-in for a Visual Studio interface, also recording the name of each call.
        /// </summary>
        class Fake<T> : UnrealScript.Tests.Antlr.Fake where T : class
        {
            /// <summary>
            /// Method names in call order, including calls that have no handler. Tests clear it so
            /// that only the calls caused by one step remain.
            /// </summary>
            public readonly List<string> Calls = new List<string>();

            /// <summary>
            /// The base is given typeof(T), so the proxy it builds can be cast to T.
            /// </summary>
            public Fake() : base(typeof(T)) { }

            public T Object { get { return (T)GetTransparentProxy(); } }

            public override IMessage Invoke(IMessage msg)
            {
                // The name is recorded before the base handles the call, so it is kept whatever
                // the handler returns.
                Calls.Add(((IMethodCallMessage)msg).MethodName);
                return base.Invoke(msg);
            }
        }

        [Fact]
        public void LaunchDebugTargetsLaysOutEachTargetWithTheDebuggersNumbers()
        {
            // Random GUIDs can only match the asserts if the library copies them through
            // unchanged.
            var engine1 = Guid.NewGuid();
            var engine2 = Guid.NewGuid();
            var port = Guid.NewGuid();
            // The first target covers strings, flags and the port supplier. The second covers
            // AlreadyRunning with a process id, two engines and no strings.
            var targets = new[]
            {
                new DebugTargetInfo
                {
                    Executable = @"C:\Game\Binaries\Game.exe",
                    CurrentDirectory = @"C:\Game\Binaries",
                    LaunchOperation = DebugLaunchOperation.CreateProcess,
                    LaunchFlags = DebugLaunchFlags.NoDebug | DebugLaunchFlags.StopDebuggingOnEnd,
                    SendToOutputWindow = true,
                    PortSupplier = port,
                    DebugEngines = new[] { engine1 }
                },
                new DebugTargetInfo
                {
                    LaunchOperation = DebugLaunchOperation.AlreadyRunning,
                    ProcessId = 42,
                    DebugEngines = new[] { engine1, engine2 }
                }
            };
            // Arguments starts as null, and null + " -vadebug" gives " -vadebug", which is the
            // bstrArg expected below.
            targets[0].Arguments += " -vadebug";

            // Read field by field: Mono marshals the structure out but not back.
            var seen = new List<Dictionary<string, object>>();
            var debugger = new Fake<IVsDebugger2>();
            debugger.Handlers["LaunchDebugTargets2"] = args =>
            {
                // The structures lie back to back, so item i starts at args[1] + i * size; the
                // second target is at the base address plus size.
                int size = Marshal.SizeOf(typeof(VsDebugTargetInfo2));
                // args[0] is the target count, boxed as uint.
                for (int i = 0; i < (uint)args[0]; i++)
                {
                    var item = new IntPtr(((IntPtr)args[1]).ToInt64() + i * size);
                    // Gives the address of a named field inside the current item, using its
                    // marshalled offset.
                    Func<string, IntPtr> at = name => new IntPtr(item.ToInt64() + Marshal.OffsetOf(typeof(VsDebugTargetInfo2), name).ToInt64());
                    var fields = new Dictionary<string, object>();
                    foreach (var name in new[] { "bstrExe", "bstrCurDir", "bstrArg" })
                    {
                        var bstr = Marshal.ReadIntPtr(at(name));
                        // A zero BSTR pointer is read as null, which the second target's bstrExe
                        // check relies on.
                        fields[name] = bstr == IntPtr.Zero ? null : Marshal.PtrToStringBSTR(bstr);
                    }
                    foreach (var name in new[] { "cbSize", "dlo", "LaunchFlags", "dwProcessId", "fSendToOutputWindow", "dwDebugEngineCount" })
                        fields[name] = (uint)Marshal.ReadInt32(at(name));
                    fields["guidPortSupplier"] = Marshal.PtrToStructure(at("guidPortSupplier"), typeof(Guid));
                    var engines = Marshal.ReadIntPtr(at("pDebugEngines"));
                    // pDebugEngines points to dwDebugEngineCount GUIDs of 16 bytes each, so the
                    // second engine is read at the pointer plus 16.
                    fields["engines"] = Enumerable.Range(0, (int)(uint)fields["dwDebugEngineCount"])
                        .Select(e => (Guid)Marshal.PtrToStructure(new IntPtr(engines.ToInt64() + e * 16), typeof(Guid))).ToArray();
                    seen.Add(fields);
                }
                return VSConstants.S_OK;
            };

            // The handler runs during this call and fills seen with what the library wrote.
            Assert.Equal(VSConstants.S_OK, debugger.Object.LaunchDebugTargets(targets));

            Assert.Equal(2, seen.Count);
            Assert.Equal(@"C:\Game\Binaries\Game.exe", seen[0]["bstrExe"]);
            Assert.Equal(@"C:\Game\Binaries", seen[0]["bstrCurDir"]);
            Assert.Equal(" -vadebug", seen[0]["bstrArg"]);
            // The library's launch operation and flags must come out as the interop's DLO_ and
            // DBGLAUNCH_ values.
            Assert.Equal((uint)DEBUG_LAUNCH_OPERATION.DLO_CreateProcess, seen[0]["dlo"]);
            Assert.Equal((uint)(__VSDBGLAUNCHFLAGS.DBGLAUNCH_NoDebug | __VSDBGLAUNCHFLAGS.DBGLAUNCH_StopDebuggingOnEnd), seen[0]["LaunchFlags"]);
            Assert.NotEqual(0u, seen[0]["fSendToOutputWindow"]);
            Assert.Equal(port, seen[0]["guidPortSupplier"]);
            // cbSize must hold the marshalled structure size.
            Assert.Equal((uint)Marshal.SizeOf(typeof(VsDebugTargetInfo2)), seen[0]["cbSize"]);
            Assert.Equal(new[] { engine1 }, seen[0]["engines"]);

            Assert.Equal((uint)DEBUG_LAUNCH_OPERATION.DLO_AlreadyRunning, seen[1]["dlo"]);
            Assert.Equal(42u, seen[1]["dwProcessId"]);
            // SendToOutputWindow was left false on the second target, so it arrives as 0.
            Assert.Equal(0u, seen[1]["fSendToOutputWindow"]);
            Assert.Null(seen[1]["bstrExe"]);
            Assert.Equal(new[] { engine1, engine2 }, seen[1]["engines"]);
        }

        /// <summary>
        /// A buffer whose line markers answer behaviour and visual style as the editor's defaults
        /// for them; each marker created is kept, with its own fake.
        /// </summary>
        class MarkerBuffer
        {
            /// <summary>
            /// The buffer fake that TextMarker is constructed on.
            /// </summary>
            public readonly Fake<IVsTextLines> Buffer = new Fake<IVsTextLines>();
            /// <summary>
            /// The fake of each marker the buffer created, in creation order, so a rebuilt marker
            /// shows up as a second entry.
            /// </summary>
            public readonly List<Fake<IVsTextLineMarker>> Markers = new List<Fake<IVsTextLineMarker>>();
            /// <summary>
            /// The raw arguments of each CreateLineMarker call: type, four span values, client,
            /// then the out array.
            /// </summary>
            public readonly List<object[]> Creations = new List<object[]>();

            public MarkerBuffer()
            {
                // Each created marker answers MB_MULTILINESPAN and MV_BORDER, so a test can check
                // that TextMarker reads these defaults back after creation.
                Buffer.Handlers["CreateLineMarker"] = args =>
                {
                    var marker = new Fake<IVsTextLineMarker>();
                    marker.Handlers["GetBehavior"] = a => { a[0] = (uint)MARKERBEHAVIORFLAGS.MB_MULTILINESPAN; return VSConstants.S_OK; };
                    marker.Handlers["GetVisualStyle"] = a => { a[0] = (uint)MARKERVISUAL.MV_BORDER; return VSConstants.S_OK; };
                    Markers.Add(marker);
                    Creations.Add(args);
                    ((IVsTextLineMarker[])args[6])[0] = marker.Object;
                    return VSConstants.S_OK;
                };
            }
        }

        static TextSpan Span(int startLine, int startIndex, int endLine, int endIndex)
        {
            return new TextSpan { iStartLine = startLine, iStartIndex = startIndex, iEndLine = endLine, iEndIndex = endIndex };
        }

        [Fact]
        public void TextMarkerCreatesTheEditorsMarkerTypeAndTakesItsDefaults()
        {
            var buffer = new MarkerBuffer();
            // MarkerType.Rectangle is expected to map to MARKER_EXSTENCIL.
            var marker = new TextMarker(buffer.Buffer.Object, Span(2, 4, 2, 9), MarkerType.Rectangle);

            Assert.Single(buffer.Creations);
            Assert.Equal((int)MARKERTYPE2.MARKER_EXSTENCIL, buffer.Creations[0][0]);
            // The span values go in the order start line, start index, end line, end index.
            Assert.Equal(new object[] { 2, 4, 2, 9 }, buffer.Creations[0].Skip(1).Take(4).ToArray());
            // The TextMarker passes itself as the marker's client, which is how MarkerInvalidated
            // reaches it later.
            Assert.Same(marker, buffer.Creations[0][5]);
            Assert.Equal(MarkerBehaviors.MultilineSpan, marker.Behavior);
            Assert.Equal(MarkerVisuals.Border, marker.VisualStyle);
            Assert.True(marker.Valid);
            // An end line (1) before the start line (3) is refused.
            Assert.Throws<ArgumentException>(() => new TextMarker(buffer.Buffer.Object, Span(3, 0, 1, 0), MarkerType.Bookmark));
        }

        [Fact]
        public void TextMarkerPushesEveryStoredSettingOnAChangeAndSkipsAnUnchangedValue()
        {
            var buffer = new MarkerBuffer();
            var marker = new TextMarker(buffer.Buffer.Object, Span(0, 0, 0, 5), MarkerType.Bookmark);
            // The live marker created by the constructor.
            var live = buffer.Markers[0];
            var pushed = new Dictionary<string, object>();
            foreach (var name in new[] { "SetBehavior", "SetType", "SetVisualStyle" })
                live.Handlers[name] = args => { pushed[name] = args[0]; return VSConstants.S_OK; };
            // Drops the constructor's calls so only those caused by the Behavior change remain.
            live.Calls.Clear();

            marker.Behavior = MarkerBehaviors.LineSpan | MarkerBehaviors.TrackEditOnReload;

            // A change resets the span and then pushes all three stored settings, including the
            // type and visual style that did not change.
            Assert.Equal(new[] { "ResetSpan", "SetBehavior", "SetType", "SetVisualStyle" }, live.Calls);
            Assert.Equal((uint)(MARKERBEHAVIORFLAGS.MB_LINESPAN | MARKERBEHAVIORFLAGS.MB_TRACK_EDIT_ON_RELOAD), pushed["SetBehavior"]);
            Assert.Equal((int)MARKERTYPE.MARKER_BOOKMARK, pushed["SetType"]);
            // The visual style pushed is the default read at creation, MV_BORDER.
            Assert.Equal((uint)MARKERVISUAL.MV_BORDER, pushed["SetVisualStyle"]);

            live.Calls.Clear();
            // Setting the same behaviour and the same span again must cause no call on the live
            // marker.
            marker.Behavior = MarkerBehaviors.LineSpan | MarkerBehaviors.TrackEditOnReload;
            marker.Span = Span(0, 0, 0, 5);
            Assert.Empty(live.Calls);
            Assert.Throws<ArgumentException>(() => marker.Span = Span(1, 0, 0, 0));
        }

        [Fact]
        public void TextMarkerRebuildsAMarkerTheEditorRefusesAndReportsOneItDiscards()
        {
            var buffer = new MarkerBuffer();
            var marker = new TextMarker(buffer.Buffer.Object, Span(1, 0, 1, 3), MarkerType.Bookmark);
            // Glyph is stored before the failure, so the rebuilt marker has to receive it.
            marker.VisualStyle = MarkerVisuals.Glyph;
            // Making ResetSpan fail forces the marker to be rebuilt on the next change.
            buffer.Markers[0].Handlers["ResetSpan"] = args => VSConstants.E_FAIL;

            marker.MarkerType = MarkerType.Warning;

            // The refused marker is invalidated before it is replaced.
            Assert.Contains("Invalidate", buffer.Markers[0].Calls);
            Assert.Equal(2, buffer.Markers.Count);
            // The replacement is created with the new type, MARKER_WARNING.
            Assert.Equal((int)MARKERTYPE2.MARKER_WARNING, buffer.Creations[1][0]);
            var fresh = buffer.Markers[1];
            // The fresh marker gets the same reset-and-push sequence as a normal change.
            Assert.Equal(new[] { "ResetSpan", "SetBehavior", "SetType", "SetVisualStyle" }, fresh.Calls);
            Assert.Equal(MarkerVisuals.Glyph, marker.VisualStyle);
            Assert.True(marker.Valid);

            int raised = 0;
            marker.Invalidated += (s, e) => raised++;
            ((IVsTextMarkerClient)marker).MarkerInvalidated();
            // MarkerInvalidated marks the wrapper invalid and raises Invalidated exactly once.
            Assert.False(marker.Valid);
            Assert.Equal(1, raised);
            Assert.Equal(0, marker.Priority);
        }

        /// <summary>
        /// root: 1 "Classes" (holding 3 "Pawn2.uc") and 2 "obj" (hidden); item ids come back boxed
        /// as int, as the project system gives them.
        /// </summary>
        static Fake<IVsHierarchy> SmallHierarchy()
        {
            // VSITEMID_ROOT and VSITEMID_NIL are large uint values; boxed as int through unchecked
            // casts they become negative numbers.
            const uint root = VSConstants.VSITEMID_ROOT;
            const uint nil = VSConstants.VSITEMID_NIL;
            // Item 2 is the hidden one: the visible-chain queries below filter it out.
            var children = new Dictionary<uint, uint[]> { { root, new uint[] { 1, 2 } }, { 1, new uint[] { 3 } }, { 2, new uint[0] }, { 3, new uint[0] } };
            var names = new Dictionary<uint, string> { { root, "Example" }, { 1, "Classes" }, { 2, "obj" }, { 3, "Pawn2.uc" } };
            // Finds the item whose child list holds the id, so parent(3) is 1. The root has no
            // parent and gets nil.
            Func<uint, uint> parent = id => children.Where(c => c.Value.Contains(id)).Select(c => c.Key).DefaultIfEmpty(nil).First();
            // The sibling after id in the list, so next({1, 2}, 1) is 2 and next({1, 2}, 2) is
            // nil.
            Func<uint[], uint, uint> next = (list, id) => list.SkipWhile(c => c != id).Skip(1).DefaultIfEmpty(nil).First();

            var hierarchy = new Fake<IVsHierarchy>();
            hierarchy.Handlers["GetProperty"] = args =>
            {
                var id = (uint)args[0];
                // The siblings without item 2; for the root, whose parent is nil, the root's own
                // children are used.
                var visible = children[parent(id) == nil ? root : parent(id)].Where(c => c != 2).ToArray();
                switch ((__VSHPROPID)(int)args[1])
                {
                    // unchecked is needed because nil does not fit in an int.
                    case __VSHPROPID.VSHPROPID_FirstChild: args[2] = unchecked((int)children[id].DefaultIfEmpty(nil).First()); break;
                    case __VSHPROPID.VSHPROPID_NextSibling: args[2] = unchecked((int)next(children[parent(id)], id)); break;
                    case __VSHPROPID.VSHPROPID_FirstVisibleChild: args[2] = unchecked((int)children[id].Where(c => c != 2).DefaultIfEmpty(nil).First()); break;
                    case __VSHPROPID.VSHPROPID_NextVisibleSibling: args[2] = unchecked((int)next(visible, id)); break;
                    case __VSHPROPID.VSHPROPID_Parent: args[2] = unchecked((int)parent(id)); break;
                    case __VSHPROPID.VSHPROPID_Caption: args[2] = names[id]; break;
                    // Answers 1 only for items that have children, so Classes is expandable and
                    // Pawn2.uc is not.
                    case __VSHPROPID.VSHPROPID_Expandable: args[2] = children[id].Length > 0 ? 1 : 0; break;
                    // Any property outside this switch is refused.
                    default: return VSConstants.E_NOTIMPL;
                }
                return VSConstants.S_OK;
            };
            hierarchy.Handlers["GetCanonicalName"] = args =>
            {
                // The canonical name is a fixed folder followed by the caption, so item 3 gives
                // C:\Example\Pawn2.uc.
                args[1] = @"C:\Example\" + names[(uint)args[0]];
                return VSConstants.S_OK;
            };
            // A failing GetNestedHierarchy leaves no nested item, which the last assert checks.
            hierarchy.Handlers["GetNestedHierarchy"] = args => VSConstants.E_FAIL;
            return hierarchy;
        }

        [Fact]
        public void HierarchyItemsWalkTheTreeDepthFirstAndTheVisibleChainSkipsHiddenItems()
        {
            var hierarchy = SmallHierarchy().Object;
            var root = new HierarchyItem(hierarchy, VSConstants.VSITEMID_ROOT);

            // Children include the hidden item 2; VisibleChildren do not.
            Assert.Equal(new uint[] { 1, 2 }, root.Children.Select(i => i.ItemId));
            Assert.Equal(new uint[] { 1 }, root.VisibleChildren.Select(i => i.ItemId));
            // Depth first: Pawn2.uc comes before its parent's sibling obj, and the root itself is
            // not listed.
            Assert.Equal(new[] { "Classes", "Pawn2.uc", "obj" }, hierarchy.GetHierarchyItems().Select(i => i.Caption));
            Assert.Equal(@"C:\Example\Pawn2.uc", hierarchy.GetHierarchyItems().ElementAt(1).GetCanonicalName());

            var file = root.Children.First().Children.Single();
            Assert.Equal(1u, file.Parent.ItemId);
            // The root's parent id is nil, so Parent is null.
            Assert.Null(root.Parent);
            Assert.True(file.Parent.Expandable);
            Assert.False(file.Expandable);
            // Name reads null, since the fake refuses every property except those in its switch.
            Assert.Null(file.Name);
            Assert.Null(file.NestedItem);
        }
    }
}

/*
 * Carries a symbol's place in the library as two lists of path steps and hands them to the shell
 * through IVsNavInfo. The constructor fixes both lists. Each time the shell asks for a list, it
 * gets a fresh NodeEnumerator, a cursor over that same list instance. The library's GUID and the
 * symbol's list type are reported alongside the lists.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The path to a symbol of a library, as canonical nodes (to find it) and presentation nodes
    /// (to show it).
    /// </summary>
    public class LibraryNavInfo : IVsNavInfo
    {
        private readonly AntlrLibrary _library;
        private readonly LibraryListType _symbolType;

        /// <summary>
        /// A null canonicalNodes becomes an empty array. A null presentationNodes falls back to the
        /// canonical list itself, so both enumerations then walk one list.
        /// </summary>
        public LibraryNavInfo(AntlrLibrary library, LibraryListType symbolType, IList<IVsNavInfoNode> canonicalNodes, IList<IVsNavInfoNode> presentationNodes)
        {
            _library = library;
            _symbolType = symbolType;
            CanonicalNodes = canonicalNodes ?? new IVsNavInfoNode[0];
            PresentationNodes = presentationNodes ?? CanonicalNodes;
        }

        public IList<IVsNavInfoNode> CanonicalNodes { get; private set; }

        public IList<IVsNavInfoNode> PresentationNodes { get; private set; }

        int IVsNavInfo.EnumCanonicalNodes(out IVsEnumNavInfoNodes ppEnum)
        {
            ppEnum = new NodeEnumerator(CanonicalNodes, 0);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// dwFlags is not read. Every call starts a new enumerator at position zero, so earlier
        /// enumerations never affect a later one.
        /// </summary>
        int IVsNavInfo.EnumPresentationNodes(uint dwFlags, out IVsEnumNavInfoNodes ppEnum)
        {
            ppEnum = new NodeEnumerator(PresentationNodes, 0);
            return VSConstants.S_OK;
        }

        int IVsNavInfo.GetLibGuid(out Guid pGuid)
        {
            // With no library, this reports Guid.Empty and still returns S_OK.
            pGuid = _library == null ? Guid.Empty : _library.LibraryGuid;
            return VSConstants.S_OK;
        }

        int IVsNavInfo.GetSymbolType(out uint pdwType)
        {
            pdwType = (uint)_symbolType;
            return VSConstants.S_OK;
        }

        private sealed class NodeEnumerator : IVsEnumNavInfoNodes
        {
            private readonly IList<IVsNavInfoNode> _nodes;
            private int _position;

            public NodeEnumerator(IList<IVsNavInfoNode> nodes, int position)
            {
                _nodes = nodes;
                _position = position;
            }

            public int Clone(out IVsEnumNavInfoNodes ppEnum)
            {
                ppEnum = new NodeEnumerator(_nodes, _position);
                return VSConstants.S_OK;
            }

            /// <summary>
            /// Copies up to celt nodes into rgelt from the current position and advances past them,
            /// returning S_FALSE if the list runs out first. Example: with 3 nodes, position 1 and
            /// celt 5, it copies two nodes, sets pceltFetched to 2 and returns S_FALSE.
            /// </summary>
            public int Next(uint celt, IVsNavInfoNode[] rgelt, out uint pceltFetched)
            {
                pceltFetched = 0;
                while (pceltFetched < celt && _position < _nodes.Count)
                    rgelt[pceltFetched++] = _nodes[_position++];
                return pceltFetched == celt ? VSConstants.S_OK : VSConstants.S_FALSE;
            }

            public int Reset()
            {
                _position = 0;
                return VSConstants.S_OK;
            }

            public int Skip(uint celt)
            {
                // Clamps the position at the end of the list. The result is S_FALSE whenever the
                // position lands on the end, even if exactly celt nodes were skipped; for example,
                // 3 nodes, position 1, Skip(2) gives position 3 and S_FALSE.
                _position = (int)Math.Min(_nodes.Count, _position + celt);
                return _position < _nodes.Count ? VSConstants.S_OK : VSConstants.S_FALSE;
            }
        }
    }
}

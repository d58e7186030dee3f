/*
 * Exposes the language service's symbol tree to Visual Studio through IVsSimpleLibrary2. One root
 * node is created in the constructor, and GetProjectNode adds each project hierarchy under it
 * once. GetList2 turns the raw request into a typed list type, flags and an optional first search
 * criterion, then routes them through GetList. An unfiltered request gets the root itself,
 * call-browser options get a call-browser node, and find-references requests get a references
 * node. Every other request gets a filter node over the root. Supported category fields come from
 * virtual properties derived from Capabilities, and GetNodeByName resolves dotted names by walking
 * down from the root's physical-container child.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio.Utility.Extensions;

namespace Antlr.VisualStudio.Package.Library
{
    public class AntlrLibrary : IVsSimpleLibrary2
    {
        #region Constants
        /// <summary>
        /// A dwCustom value meaning "return the sequence stored by SetFindReferencesResults" rather
        /// than a lookup of szName.
        /// </summary>
        public const int FindReferencesResults = 100;

        private const VSOBSEARCHTYPE ExactSearch = VSOBSEARCHTYPE.SO_ENTIREWORD;
        /// <summary>
        /// Search-option bits. A search counts as a call-browser request when either bit in
        /// CallBrowserSearchOptions is set.
        /// </summary>
        private const uint SupersetOfSearchOption = (uint)_VSOBSEARCHOPTIONS.VSOBSO_LOOKINREFS;
        private const uint CallBrowserSearchOptions = (uint)(_VSOBSEARCHOPTIONS2.VSOBSO_CALLSTO | _VSOBSEARCHOPTIONS2.VSOBSO_CALLSFROM);
        #endregion

        #region Fields
        private Guid _guid;
        private LibraryRootNode _root;
        /// <summary>
        /// Null until SetFindReferencesResults is called, and passed unchanged to the
        /// EnumeratedReferencesNode built for the FindReferencesResults marker.
        /// </summary>
        private IEnumerable<AntlrLibraryNode> _findReferenceResults;
        #endregion

        #region Constructors
        /// <summary>
        /// CreateRootNode is virtual and runs inside this constructor, after Language is assigned.
        /// An override therefore sees Language set, but it runs before any derived constructor
        /// body.
        /// </summary>
        public AntlrLibrary(AntlrLanguageService languageService, Guid libraryGuid)
        {
            _guid = libraryGuid;

            Language = languageService;
            // The same separator splits names in GetNodeByName, joins prefixes in filter nodes and
            // is returned to Visual Studio. An empty value would make
            // GetSeparatorStringWithOwnership return E_FAIL.
            SeparatorString = ".";
            Flags = LibraryFlags.Project;
            Capabilities = LibraryCapabilities.AlwaysUpdate;

            _root = CreateRootNode();
        }
        #endregion

        #region Properties
        public AntlrLanguageService Language { get; private set; }

        public Guid LibraryGuid
        {
            get { return _guid; }
        }

        public AntlrLibraryNode RootNode
        {
            get { return _root; }
        }
        #endregion

        #region Virutal Properties
        public LibraryFlags Flags { get; protected set; }

        public LibraryCapabilities Capabilities { get; protected set; }

        public string SeparatorString { get; protected set; }

        /// <summary>
        /// A null return from any of these properties marks the category as unsupported, which
        /// GetSupportedCategoryFields2 reports as E_FAIL with a field value of 0.
        /// </summary>
        public virtual LibraryMemberType? SupportedMemberType { get { return LibraryMemberType.Function | LibraryMemberType.Variable; } }

        public virtual LibraryMemberAccess? SupportedMemberAccess { get { return LibraryMemberAccess.Public | LibraryMemberAccess.Private | LibraryMemberAccess.Protected; } }
        public virtual LibraryClassType? SupportedClassType { get { return LibraryClassType.Class | LibraryClassType.Struct; } }

        /// <summary>
        /// Without the PrivateMembers capability only Public is reported; with it, Public|Private.
        /// </summary>
        public virtual LibraryClassAccess? SupportedClassAccess
        {
            get
            {
                LibraryClassAccess ca = LibraryClassAccess.Public;
                if ((Capabilities & LibraryCapabilities.PrivateMembers) == LibraryCapabilities.PrivateMembers)
                    ca |= LibraryClassAccess.Private;

                return ca;
            }
        }

        public virtual LibraryActiveProject? SupportedActiveProject { get { return LibraryActiveProject.ShowAlways; } }

        public virtual LibraryListType? SupportedListType
        {
            get { return LibraryListType.Hierarchy | LibraryListType.Classes | LibraryListType.Members | LibraryListType.PhysicalContainers; }
        }

        public virtual LibraryVisibility? SupportedVisibility { get { return LibraryVisibility.Visible | LibraryVisibility.Hidden; } }

        public virtual LibraryModifierType? SupportedModifierType { get { return null; } }

        public virtual LibraryPhysicalContainerType? SupportedPhysicalContainerType { get { return null; } }

        /// <summary>
        /// Starts from 0, so with none of the three capabilities the result is an empty set rather
        /// than null, and the category still reports success. CallBrowser is mapped to the Unknown
        /// hierarchy type.
        /// </summary>
        public virtual LibraryHierarchyType? SupportedHierarchyType
        {
            get
            {
                LibraryHierarchyType ht = 0;
                if ((Capabilities & LibraryCapabilities.BaseTypes) == LibraryCapabilities.BaseTypes)
                    ht |= LibraryHierarchyType.BasesAndInterfaces;

                if ((Capabilities & LibraryCapabilities.DerivedTypes) == LibraryCapabilities.DerivedTypes)
                    ht |= LibraryHierarchyType.DerivedTypes;

                if ((Capabilities & LibraryCapabilities.CallBrowser) == LibraryCapabilities.CallBrowser)
                    ht |= LibraryHierarchyType.Unknown;

                return ht;
            }
        }

        public virtual LibraryMemberInheritance? SupportedMemberInheritance
        {
            get
            {
                LibraryMemberInheritance inheritance = LibraryMemberInheritance.Immediate;
                if ((Capabilities & LibraryCapabilities.InheritedMembers) == LibraryCapabilities.InheritedMembers)
                    inheritance |= LibraryMemberInheritance.Inherited;

                return inheritance;
            }
        }

        public virtual LibrarySearchMatchType? SupportedSearchMatchType { get { return LibrarySearchMatchType.Substring; } }
        #endregion

        #region Methods
        /// <summary>
        /// None, NodeType and any unrecognized category return null, which counts as unsupported.
        /// </summary>
        public virtual int? GetSupportedCategoryFields(LibraryCategory category)
        {
            switch (category)
            {
                case LibraryCategory.None: return null;
                case LibraryCategory.MemberType: return (int?)SupportedMemberType;
                case LibraryCategory.MemberAccess: return (int?)SupportedMemberAccess;
                case LibraryCategory.ClassType: return (int?)SupportedClassType;
                case LibraryCategory.ClassAccess: return (int?)SupportedClassAccess;
                case LibraryCategory.ActiveProject: return (int?)SupportedActiveProject;
                case LibraryCategory.ListType: return (int?)SupportedListType;
                case LibraryCategory.Visibility: return (int?)SupportedVisibility;
                case LibraryCategory.Modifier: return (int?)SupportedModifierType;
                case LibraryCategory.NodeType: return null;
                case LibraryCategory.PhysicalContainerType: return (int?)SupportedPhysicalContainerType;
                case LibraryCategory.HierarchyType: return (int?)SupportedHierarchyType;
                case LibraryCategory.MemberInheritance: return (int?)SupportedMemberInheritance;
                case LibraryCategory.SearchMatchType: return (int?)SupportedSearchMatchType;
                default: return null;
            }
        }

        protected virtual LibraryRootNode CreateRootNode()
        {
            return new LibraryRootNode(Language);
        }

        protected virtual AntlrLibraryNode CreateFilterNode(AntlrLibraryNode node, LibraryListType filter, LibraryListFlags flags, VSOBSEARCHCRITERIA2? searchCriteria)
        {
            return node.CreateFilterNode(filter, flags, searchCriteria);
        }

        /// <summary>
        /// Returns null unless the list is Members, criteria are present, szName contains a dot and
        /// the nav info resolves to a node. A null result makes GetList2 fail. The node used comes
        /// from the nav info's last canonical node, not from szName.
        /// </summary>
        protected virtual AntlrLibraryNode CreateCallBrowserNode(LibraryListType listType, LibraryListFlags listFlags, VSOBSEARCHCRITERIA2? searchCriteria)
        {
            if (listType != LibraryListType.Members)
                return null;

            if (!searchCriteria.HasValue)
                return null;

            if (!searchCriteria.Value.szName.Contains('.'))
                return null;

            LibraryNavInfo lni = searchCriteria.Value.pIVsNavInfo as LibraryNavInfo;
            AntlrLibraryNode contextualItem = null;
            if (lni != null)
            {
                // Last() throws InvalidOperationException if CanonicalNodes is empty.
                IVsNavInfoNode canonicalNode = lni.CanonicalNodes.Last();
                contextualItem = GetNodeByName(canonicalNode.GetName());
            }
            if (contextualItem == null)
                return null;

            return new CallBrowserRootNode(Language, contextualItem);
        }

        /// <summary>
        /// There are two modes. The FindReferencesResults marker returns the stored results, but
        /// only for Members lists. Otherwise szName is resolved by GetNodeByName, and the node's
        /// ListType must equal the requested list type exactly.
        /// </summary>
        protected virtual AntlrLibraryNode CreateFindReferencesNode(LibraryListType listType, LibraryListFlags listFlags, VSOBSEARCHCRITERIA2? searchCriteria)
        {
            if (searchCriteria.HasValue)
            {
                if (searchCriteria.Value.dwCustom == FindReferencesResults)
                {
                    if (listType == LibraryListType.Members)
                        return new LibraryReferencesRootNode(Language, new EnumeratedReferencesNode(Language, _findReferenceResults));
                }
                else
                {
                    AntlrLibraryNode contextualItem = GetNodeByName(searchCriteria.Value.szName);
                    if (contextualItem != null && contextualItem.ListType == listType)
                        return new LibraryReferencesRootNode(Language, contextualItem);
                }
            }
            return null;
        }

        /// <summary>
        /// Call this method before the first call after a semanticResolver Include call
        /// </summary>
        public virtual void SetFindReferencesResults(IEnumerable<AntlrLibraryNode> value)
        {
            // The sequence is kept as given and read when a later Members request carries the
            // FindReferencesResults marker.
            _findReferenceResults = value;
        }

        /// <summary>
        /// Get the node in the tree by specifying the full dotted path. Returns null if not found
        /// </summary>
        public virtual AntlrLibraryNode GetNodeByName(string name)
        {
            string[] path = name.Split(new[] { SeparatorString }, StringSplitOptions.RemoveEmptyEntries);
            int? index = RootNode.LocateNavInfoNode(new SimpleNavInfoNode(string.Empty, LibraryListType.PhysicalContainers));
            if (index.HasValue)
            {
                AntlrLibraryNode cur = RootNode.GetChild(index.Value, true);
                for (int i = 0; i < path.Length; i++)
                {
                    index = cur.LocateNavInfoNode(new SimpleNavInfoNode(string.Join(SeparatorString, path.Take(i + 1).ToArray()), LibraryListType.None));
                    // Both a null index and -1 mean the segment was not found.
                    if (index == null || index.Value == -1)
                        return null;
                    cur = cur.GetChild(index.Value, true);
                    if (cur == null)
                        return null;

                }
                return cur;
            }
            return null;
        }

        /// <summary>
        /// Order matters: call-browser options are checked before the find-references marker, so a
        /// request carrying both goes to the call browser.
        /// </summary>
        protected virtual IVsSimpleObjectList2 GetList(LibraryListType listType, LibraryListFlags listFlags, VSOBSEARCHCRITERIA2? searchCriteria)
        {
            if ((listFlags & LibraryListFlags.UseSearchFilter) == 0)
                return _root;

            if (searchCriteria.HasValue && (searchCriteria.Value.grfOptions & CallBrowserSearchOptions) != 0)
                return CreateCallBrowserNode(listType, listFlags, searchCriteria);

            if (searchCriteria.HasValue)
            {
                if (searchCriteria.Value.dwCustom == FindReferencesResults) //: used to indicate find references
                    return CreateFindReferencesNode(listType, listFlags, searchCriteria);

                // Only an entire-word search that also has both the look-in-references and
                // case-sensitive options is treated as find references by name. An exact search
                // missing either option falls through to a filter node.
                if (searchCriteria.Value.eSrchType == ExactSearch
                    && (searchCriteria.Value.grfOptions & SupersetOfSearchOption) == SupersetOfSearchOption
                    && (searchCriteria.Value.grfOptions & (uint)_VSOBSEARCHOPTIONS.VSOBSO_CASESENSITIVE) == (uint)_VSOBSEARCHOPTIONS.VSOBSO_CASESENSITIVE)
                {
                    return CreateFindReferencesNode(listType, listFlags, searchCriteria);
                }
            }

            //: the rest of the possiblities
            return CreateFilterNode(_root, listType, listFlags, searchCriteria);
        }

        /// <summary>
        /// The returned node is discarded. Repeated calls add a hierarchy once, because
        /// GetProjectNode finds an existing node by reference equality on the hierarchy.
        /// </summary>
        public void AddProject(IVsHierarchy hierarchy)
        {
            this.GetProjectNode(hierarchy);
        }

        public LibraryProjectNode GetProjectNode(IVsHierarchy projectHierarchy)
        {
            LibraryProjectNode projnode = _root.Projects.FirstOrDefault(n => n.Project == projectHierarchy);
            if (projnode == null)
            {
                projnode = CreateProjectNode(projectHierarchy);
                _root.AddProject(projnode);
            }
            return projnode;
        }

        protected virtual LibraryProjectNode CreateProjectNode(IVsHierarchy projectHierarchy)
        {
            return new LibraryProjectNode(Language, projectHierarchy);
        }
        #endregion

        #region IVsSimpleLibrary2 Members

        int IVsSimpleLibrary2.CreateNavInfo(SYMBOL_DESCRIPTION_NODE[] rgSymbolNodes, uint ulcNodes, out IVsNavInfo ppNavInfo)
        {
            ppNavInfo = null;
            return VSConstants.E_NOTIMPL;
        }

        int IVsSimpleLibrary2.GetGuid(out Guid pguidLib)
        {
            pguidLib = _guid;
            return VSConstants.S_OK;
        }

        int IVsSimpleLibrary2.GetLibFlags2(out uint pgrfFlags)
        {
            // Capabilities and Flags are combined into one bit set, so their values must not
            // overlap. The library's own capabilities stay out of it.
            pgrfFlags = (uint)(Capabilities & LibraryCapabilities.VisualStudioFlags) | (uint)Flags;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Only the first search criterion is used. A null list from GetList becomes E_FAIL with a
        /// null output.
        /// </summary>
        int IVsSimpleLibrary2.GetList2(uint ListType, uint listFlags, VSOBSEARCHCRITERIA2[] pobSrch, out IVsSimpleObjectList2 ppIVsSimpleObjectList2)
        {
            LibraryListType listType = (LibraryListType)ListType;
            LibraryListFlags flags = (LibraryListFlags)listFlags;
            VSOBSEARCHCRITERIA2? criteria = null;

            if (pobSrch != null && pobSrch.Length > 0)
                criteria = pobSrch[0];

            ppIVsSimpleObjectList2 = GetList(listType, flags, criteria);
            if (ppIVsSimpleObjectList2 == null)
                return VSConstants.E_FAIL;

            return VSConstants.S_OK;
        }

        int IVsSimpleLibrary2.GetSeparatorStringWithOwnership(out string pbstrSeparator)
        {
            pbstrSeparator = this.SeparatorString;
            return String.IsNullOrEmpty(pbstrSeparator) ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        /// <summary>
        /// An unsupported category yields a field value of 0 together with E_FAIL.
        /// </summary>
        int IVsSimpleLibrary2.GetSupportedCategoryFields2(int Category, out uint pgrfCatField)
        {
            int? cf = GetSupportedCategoryFields((LibraryCategory)Category);

            pgrfCatField = (uint)(cf ?? 0);
            return cf == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        int IVsSimpleLibrary2.UpdateCounter(out uint pCurUpdate)
        {
            // The library's update count is taken from the root list.
            return (_root as IVsSimpleObjectList2).UpdateCounter(out pCurUpdate);
        }

        int IVsSimpleLibrary2.AddBrowseContainer(VSCOMPONENTSELECTORDATA[] pcdComponent, ref uint pgrfOptions, out string pbstrComponentAdded)
        {
            pbstrComponentAdded = null;
            return VSConstants.E_NOTIMPL;
        }

        int IVsSimpleLibrary2.GetBrowseContainersForHierarchy(IVsHierarchy pHierarchy, uint celt, VSBROWSECONTAINER[] rgBrowseContainers, uint[] pcActual)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Reports success without reading the stream; SaveState likewise reports success without
        /// writing it.
        /// </summary>
        int IVsSimpleLibrary2.LoadState(Microsoft.VisualStudio.OLE.Interop.IStream pIStream, LIB_PERSISTTYPE lptType)
        {
            return VSConstants.S_OK;
        }

        int IVsSimpleLibrary2.RemoveBrowseContainer(uint dwReserved, string pszLibName)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IVsSimpleLibrary2.SaveState(Microsoft.VisualStudio.OLE.Interop.IStream pIStream, LIB_PERSISTTYPE lptType)
        {
            return VSConstants.S_OK;
        }
        #endregion
    }
}

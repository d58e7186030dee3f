/*
 * Base for every node of the symbol library, with nothing visible unless a subclass overrides the
 * virtual members: Children, UpdateCount, ListType, Location and the category values. Each
 * explicit IVsSimpleObjectList2 method turns the shell's index into a child through GetChild and
 * the cached ChildList, then asks that child's virtual members. The shell walks deeper by
 * GetList2, which calls the child's CreateFilterNode. It finds nodes again by GetNavInfo,
 * GetNavInfoNode and LocateNavInfoNode, which all key on UniqueName and list type. Going to source
 * picks a span from Location and opens its file in the editor through the service's Site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// A node of the symbol library. Visual Studio sees each node as the list of its children: an
    /// index in the IVsSimpleObjectList2 calls is the index of a child, and the child answers for
    /// its own text, glyph, categories and navigation. The children are read once and read again
    /// whenever UpdateCount has changed.
    /// </summary>
    public abstract class AntlrLibraryNode : IVsSimpleObjectList2
    {
        #region Fields
        /// <summary>
        /// Snapshot of Children as an array, so the shell's indexes stay stable between calls; null
        /// means not read yet or dropped by GetChild(index, true).
        /// </summary>
        private AntlrLibraryNode[] _children;
        /// <summary>
        /// The UpdateCount that the snapshot was taken at; ChildList compares it with the current
        /// count to decide when to read Children again.
        /// </summary>
        private uint _childrenUpdateCount;
        #endregion

        #region Constructors
        /// <summary>
        /// Starts each node with an empty display text and an empty location, so GetText and
        /// GoToSource have values until a caller sets others; Glyph, Flags and Capabilities keep
        /// their type defaults.
        /// </summary>
        protected AntlrLibraryNode(AntlrLanguageService languageService)
        {
            Language = languageService;
            DisplayText = string.Empty;
            Location = CodeElementLocation.Empty;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The owning service: NavInfo reads the library's separator through it with no null check,
        /// while NavigateTo returns false when it or its Site is null.
        /// </summary>
        public AntlrLanguageService Language { get; private set; }

        /// <summary>
        /// Handed to the shell as a raw uint by GetCapabilities2.
        /// </summary>
        public LibraryListCapabilities Capabilities { get; set; }

        /// <summary>
        /// The _VSTREEFLAGS of the list.
        /// </summary>
        public uint Flags { get; set; }

        /// <summary>
        /// Sent as Image by the parent's GetDisplayData after a cast to ushort, so the index must
        /// fit in 16 bits.
        /// </summary>
        public IconImageIndex Glyph { get; set; }

        /// <summary>
        /// Sent as SelectedImage by the parent's GetDisplayData.
        /// </summary>
        public IconImageIndex ExpandedGlyph { get; set; }

        /// <summary>
        /// Text for every TreeTextOptions except the two prefix kinds, the leaf name in
        /// GetProperty, and by default FullName and so UniqueName.
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// Holds the definition and declaration spans that GoToSource picks from; a null value is
        /// treated as empty.
        /// </summary>
        public CodeElementLocation Location { get; set; }

        /// <summary>
        /// The name that finds the node in the tree, path parts joined by the library's separator.
        /// </summary>
        public string UniqueName
        {
            // Not virtual: to change how a node is found, override FullName.
            get { return FullName; }
        }
        #endregion

        #region Virtual Properties
        /// <summary>
        /// False by default, and GetBrowseObject then answers E_NOTIMPL; a subclass must also
        /// return a non-null PropertyBrowseObject for browsing to work.
        /// </summary>
        public virtual bool SupportsPropertyBrowsing
        {
            get { return false; }
        }

        public virtual object PropertyBrowseObject
        {
            get { return null; }
        }

        /// <summary>
        /// A leaf by default. This is read again whenever the snapshot is stale, so it may be
        /// enumerated many times; indexes the shell holds stay meaningful only while it gives the
        /// same order for the same UpdateCount.
        /// </summary>
        public virtual IEnumerable<AntlrLibraryNode> Children
        {
            get { return Enumerable.Empty<AntlrLibraryNode>(); }
        }

        /// <summary>
        /// All nodes below this one, each followed by its own descendants.
        /// </summary>
        public virtual IEnumerable<AntlrLibraryNode> Decendants
        {
            // Depth-first pre-order: children A (with child A1) and B yield A, A1, B. A null
            // Children counts as empty, and this reads Children directly, not the snapshot.
            get { return (Children ?? Enumerable.Empty<AntlrLibraryNode>()).SelectMany(child => Enumerable.Repeat(child, 1).Concat(child.Decendants)); }
        }

        /// <summary>
        /// A constant zero means the children are read once unless GetChild is asked to refresh; a
        /// node whose children change must return a new value, so that both ChildList and the
        /// shell's UpdateCounter see it.
        /// </summary>
        public virtual uint UpdateCount
        {
            get { return 0; }
        }

        /// <summary>
        /// The list this node belongs to in its parent. Null is read as None, which adds nothing to
        /// the parent's list types and is matched by LocateNavInfoNode only when the requested type
        /// is 0.
        /// </summary>
        public virtual LibraryListType? ListType
        {
            get { return null; }
        }

        /// <summary>
        /// Null lets GetExpandable3 decide from the child list types minus the excluded ones; a
        /// value here overrides that test.
        /// </summary>
        public virtual bool? Expandable
        {
            get { return null; }
        }

        /// <summary>
        /// Defaults to DisplayText, and is also the full name GetProperty reports.
        /// </summary>
        public virtual string FullName
        {
            get { return DisplayText; }
        }

        /// <summary>
        /// The physical-container root node, then one node for each dotted prefix of the unique
        /// name: "A.B" gives "A" and "A.B".
        /// </summary>
        public virtual IVsNavInfo NavInfo
        {
            get
            {
                string separator = Language.LibraryManager.Library.SeparatorString;
                // Empty segments are dropped, so a leading, trailing or doubled separator adds no
                // node, and an empty name yields only the root node.
                string[] parts = UniqueName.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
                List<IVsNavInfoNode> nodes = new List<IVsNavInfoNode>();
                nodes.Add(new SimpleNavInfoNode(string.Empty, LibraryListType.PhysicalContainers));
                for (int i = 0; i < parts.Length; i++)
                    nodes.Add(new SimpleNavInfoNode(string.Join(separator, parts.Take(i + 1).ToArray()), LibraryListType.None));

                // The list type is this node's ListType, or None when null; the same node list
                // goes into both node arguments.
                return new LibraryNavInfo(Language.LibraryManager.Library, ListType ?? LibraryListType.None, nodes, nodes);
            }
        }

        /// <summary>
        /// The relation lists from here to OverriddenBy are empty by default. Nothing in this class
        /// reads them; CallBrowserNode reads CallsFrom and CallsTo.
        /// </summary>
        public virtual IEnumerable<AntlrLibraryNode> BaseTypes
        {
            get { return Enumerable.Empty<AntlrLibraryNode>(); }
        }

        public virtual IEnumerable<AntlrLibraryNode> DerivedTypes
        {
            get { return Enumerable.Empty<AntlrLibraryNode>(); }
        }

        public virtual IEnumerable<AntlrLibraryNode> NestedTypes
        {
            get { return Enumerable.Empty<AntlrLibraryNode>(); }
        }

        public virtual IEnumerable<AntlrLibraryNode> Members
        {
            get { return Enumerable.Empty<AntlrLibraryNode>(); }
        }

        /// <summary>
        /// Also decides ClassAccess: a node with any ClassType is reported Public, and one without
        /// has no class access.
        /// </summary>
        public virtual LibraryClassType? ClassType
        {
            get { return null; }
        }

        /// <summary>
        /// Like the other nullable category values, null makes GetCategoryField2 answer E_FAIL with
        /// zero for that category.
        /// </summary>
        public virtual LibraryMemberType? MemberType
        {
            get { return null; }
        }

        public virtual LibraryMemberAccess? MemberAccess
        {
            get { return null; }
        }

        public virtual LibraryMemberInheritance? MemberInheritance
        {
            get { return null; }
        }

        public virtual IEnumerable<AntlrLibraryNode> References
        {
            get { return Enumerable.Empty<AntlrLibraryNode>(); }
        }

        public virtual IEnumerable<AntlrLibraryNode> CallsFrom
        {
            get { return Enumerable.Empty<AntlrLibraryNode>(); }
        }

        public virtual IEnumerable<AntlrLibraryNode> CallsTo
        {
            get { return Enumerable.Empty<AntlrLibraryNode>(); }
        }

        public virtual IEnumerable<AntlrLibraryNode> Overrides
        {
            get { return Enumerable.Empty<AntlrLibraryNode>(); }
        }

        public virtual IEnumerable<AntlrLibraryNode> OverriddenBy
        {
            get { return Enumerable.Empty<AntlrLibraryNode>(); }
        }

        /// <summary>
        /// Reported through GetProperty for the call-browser ids, and used by CallBrowserNode to
        /// decide whether its copy can expand.
        /// </summary>
        public virtual bool SupportsCallsFrom
        {
            get { return false; }
        }

        public virtual bool SupportsCallsTo
        {
            get { return false; }
        }

        public virtual bool SupportsCallOverriddenBy
        {
            get { return false; }
        }

        public virtual bool SupportsCallOverrides
        {
            get { return false; }
        }
        #endregion

        #region Methods
        private AntlrLibraryNode[] ChildList
        {
            get
            {
                uint updateCount = UpdateCount;
                // The count is read once before the test, so the stored count is the one the fresh
                // array was built against.
                if (_children == null || _childrenUpdateCount != updateCount)
                {
                    // A null Children becomes an empty array, so GetItemCount reports 0 rather
                    // than throwing.
                    _children = (Children ?? Enumerable.Empty<AntlrLibraryNode>()).ToArray();
                    _childrenUpdateCount = updateCount;
                }
                return _children;
            }
        }

        /// <summary>
        /// Uses the snapshot as it is, so it can return a child from before a change that did not
        /// move UpdateCount.
        /// </summary>
        public AntlrLibraryNode GetChild(int index)
        {
            return GetChild(index, false);
        }

        /// <summary>
        /// The child at index, with the children read again first when refresh is set; null for an
        /// index out of range.
        /// </summary>
        public AntlrLibraryNode GetChild(int index, bool refresh)
        {
            // Dropping the array makes ChildList read Children again even when UpdateCount has not
            // changed.
            if (refresh)
                _children = null;
            AntlrLibraryNode[] children = ChildList;
            // A shell index above int.MaxValue, such as 0xFFFFFFFF, becomes a negative int (-1)
            // after the cast and so also gives null.
            return index >= 0 && index < children.Length ? children[index] : null;
        }

        /// <summary>
        /// Called by the parent's GetList2 for the child the shell expands; the default wraps this
        /// node with the requested list type, flags and first search criterion, if any.
        /// </summary>
        public virtual AntlrLibraryNode CreateFilterNode(LibraryListType filter, LibraryListFlags flags, VSOBSEARCHCRITERIA2? searchCriteria)
        {
            return new AntlrFilterNode(this, filter, flags, searchCriteria);
        }

        /// <summary>
        /// Null means this node has no value for the category, which GetCategoryField2 reports as
        /// E_FAIL.
        /// </summary>
        public virtual int? GetCategoryField(LibraryCategory category)
        {
            switch (category)
            {
            case LibraryCategory.MemberType: return (int?)MemberType;
            case LibraryCategory.MemberAccess: return (int?)MemberAccess;
            case LibraryCategory.MemberInheritance: return (int?)MemberInheritance;
            case LibraryCategory.ClassType: return (int?)ClassType;
            case LibraryCategory.ClassAccess: return ClassType.HasValue ? (int?)LibraryClassAccess.Public : null;
            // Every node reports itself visible.
            case LibraryCategory.Visibility: return (int)LibraryVisibility.Visible;
            // Example: children with ListType Members, Members and PhysicalContainers give Members
            // | PhysicalContainers; children with null ListType add nothing, and no children give
            // None.
            case LibraryCategory.ListType:
                // The list types the children belong to, that is the lists this node expands into.
                return (int)ChildList.Aggregate(LibraryListType.None, (types, child) => types | (child.ListType ?? LibraryListType.None));
            default: return null;
            }
        }

        /// <summary>
        /// GetCategoryField2 asks this instead of GetCategoryField for ListType, and a null
        /// category value becomes 0 here, so that query never fails for a child that exists.
        /// </summary>
        public virtual LibraryListType GetChildListTypes()
        {
            return (LibraryListType)(GetCategoryField(LibraryCategory.ListType) ?? 0);
        }

        /// <summary>
        /// Null for an index out of range, which GetTextWithOwnership reports as E_FAIL.
        /// </summary>
        public virtual string GetChildText(int index, TreeTextOptions type)
        {
            AntlrLibraryNode child = GetChild(index);
            return child == null ? null : child.GetText(type);
        }

        /// <summary>
        /// The prefix kinds get an empty string, so nothing comes before the name; all other kinds
        /// give DisplayText.
        /// </summary>
        public virtual string GetText(TreeTextOptions type)
        {
            switch (type)
            {
            case TreeTextOptions.Prefix:
            case TreeTextOptions.Prefix2:
                return string.Empty;
            default:
                return DisplayText;
            }
        }

        /// <summary>
        /// Every tooltip kind shows the default text, and FillDescription2 uses the same text for
        /// the name section.
        /// </summary>
        public virtual string GetTooltip(TreeTooltipType type)
        {
            return GetText(TreeTextOptions.Default);
        }

        /// <summary>
        /// The index of the child that the navigation node names: a child of the node's list type
        /// (any, for None) whose unique name is the node's name, or the first of that list type for
        /// an empty name. Null when there is none.
        /// </summary>
        public virtual int? LocateNavInfoNode(IVsNavInfoNode node)
        {
            string name;
            uint type;
            // A node that cannot give its name or type matches nothing.
            if (ErrorHandler.Failed(node.get_Name(out name)) || ErrorHandler.Failed(node.get_Type(out type)))
                return null;
            AntlrLibraryNode[] children = ChildList;
            for (int i = 0; i < children.Length; i++)
            {
                LibraryListType childType = children[i].ListType ?? LibraryListType.None;
                // A nonzero type works as a mask: a child is skipped unless its list type shares a
                // bit with it.
                if (type != 0 && ((uint)childType & type) == 0)
                    continue;
                // Names compare ordinal and ignoring case, so "rule" finds "Rule"; an empty name
                // stops at the first child that passes the type test.
                if (string.IsNullOrEmpty(name) || string.Equals(children[i].UniqueName, name, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return null;
        }

        /// <summary>
        /// True when GoToSource gives a non-empty span for that kind; an override of GoToSource
        /// therefore changes both.
        /// </summary>
        public virtual bool CanGoToSource(VSOBJGOTOSRCTYPE type)
        {
            return !GoToSource(type).IsEmpty;
        }

        /// <summary>
        /// The place to go to for the kind of source asked for: the definition, the declaration, or
        /// either for any other kind.
        /// </summary>
        public virtual CodeSpan GoToSource(VSOBJGOTOSRCTYPE type)
        {
            // A null Location or null spans become empty ones, so the result can be tested with
            // IsEmpty and is never null.
            CodeElementLocation location = Location ?? CodeElementLocation.Empty;
            CodeSpan definition = location.DefinitionLocation ?? CodeSpan.Empty;
            CodeSpan declaration = location.DeclarationLocation ?? CodeSpan.Empty;
            switch (type)
            {
            case VSOBJGOTOSRCTYPE.GS_DEFINITION:
                return definition;
            case VSOBJGOTOSRCTYPE.GS_DECLARATION:
                return declaration;
            default:
                // Any other kind, such as GS_ANY, prefers the definition and falls back to the
                // declaration; both empty give an empty span.
                return definition.IsEmpty ? declaration : definition;
            }
        }

        /// <summary>
        /// Opens the file of the span in the editor and puts the caret at its seek position.
        /// </summary>
        protected virtual bool NavigateTo(CodeSpan span)
        {
            // Opening a document needs both a file name and a service site, so without either
            // there is nothing to do.
            if (span == null || span.IsEmpty || string.IsNullOrEmpty(span.FileName) || Language == null || Language.Site == null)
                return false;
            IVsUIHierarchy hierarchy;
            uint itemId;
            IVsWindowFrame frame;
            IVsTextView view;
            // Opens the file in the code logical view; only the text view output is used
            // afterwards.
            VsShellUtilities.OpenDocument(Language.Site, span.FileName, VSConstants.LOGVIEWID_Code, out hierarchy, out itemId, out frame, out view);
            // Without a text view the document is not shown as code, so there is nowhere to put
            // the caret.
            if (view == null)
                return false;
            TextSpan seek = span.Seek;
            // The caret goes to the start of Seek, not of the whole span, and EnsureSpanVisible
            // then scrolls Seek into view.
            view.SetCaretPos(seek.iStartLine, seek.iStartIndex);
            view.EnsureSpanVisible(seek);
            return true;
        }
        #endregion

        #region IVsSimpleObjectList2 Members
        /// <summary>
        /// Nodes cannot be deleted or renamed: pfOK 0 with S_OK answers the question instead of
        /// failing it.
        /// </summary>
        int IVsSimpleObjectList2.CanDelete(uint index, out int pfOK)
        {
            pfOK = 0;
            return VSConstants.S_OK;
        }

        int IVsSimpleObjectList2.CanGoToSource(uint index, VSOBJGOTOSRCTYPE SrcType, out int pfOK)
        {
            AntlrLibraryNode child = GetChild((int)index);
            pfOK = child != null && child.CanGoToSource(SrcType) ? 1 : 0;
            return VSConstants.S_OK;
        }

        int IVsSimpleObjectList2.CanRename(uint index, string pszNewName, out int pfOK)
        {
            pfOK = 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Source items, delete, drag and drop and rename are answered with E_NOTIMPL.
        /// </summary>
        int IVsSimpleObjectList2.CountSourceItems(uint index, out IVsHierarchy ppHier, out uint pItemid, out uint pcItems)
        {
            ppHier = null;
            pItemid = 0;
            pcItems = 0;
            return VSConstants.E_NOTIMPL;
        }

        int IVsSimpleObjectList2.DoDelete(uint index, uint grfFlags)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IVsSimpleObjectList2.DoDragDrop(uint index, IDataObject pDataObject, uint grfKeyState, ref uint pdwEffect)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IVsSimpleObjectList2.DoRename(uint index, string pszNewName, uint grfFlags)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Reports zero formats through pcActual[0] and writes nothing to rgcfFormats.
        /// </summary>
        int IVsSimpleObjectList2.EnumClipboardFormats(uint index, uint grfFlags, uint celt, VSOBJCLIPFORMAT[] rgcfFormats, uint[] pcActual)
        {
            if (pcActual != null && pcActual.Length > 0)
                pcActual[0] = 0;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Only the name section is filled, with the child's default tooltip; the options are not
        /// read.
        /// </summary>
        int IVsSimpleObjectList2.FillDescription2(uint index, uint grfOptions, IVsObjectBrowserDescription3 pobDesc)
        {
            AntlrLibraryNode child = GetChild((int)index);
            if (child == null || pobDesc == null)
                return VSConstants.E_FAIL;
            return pobDesc.AddDescriptionText3(child.GetTooltip(TreeTooltipType.Default), VSOBDESCRIPTIONSECTION.OBDS_NAME, null);
        }

        /// <summary>
        /// Both an unknown index and a child without a browse object give E_NOTIMPL.
        /// </summary>
        int IVsSimpleObjectList2.GetBrowseObject(uint index, out object ppdispBrowseObj)
        {
            AntlrLibraryNode child = GetChild((int)index);
            ppdispBrowseObj = child != null && child.SupportsPropertyBrowsing ? child.PropertyBrowseObject : null;
            return ppdispBrowseObj == null ? VSConstants.E_NOTIMPL : VSConstants.S_OK;
        }

        /// <summary>
        /// Capabilities and Flags describe this list itself, not a child, so no index is taken.
        /// </summary>
        int IVsSimpleObjectList2.GetCapabilities2(out uint pgrfCapabilities)
        {
            pgrfCapabilities = (uint)Capabilities;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// ListType goes through GetChildListTypes and always succeeds for an existing child, 0
        /// when it has no children; other categories fail with 0 when the child has no value, as
        /// MemberType does for a node whose MemberType is null.
        /// </summary>
        int IVsSimpleObjectList2.GetCategoryField2(uint index, int Category, out uint pfCatField)
        {
            AntlrLibraryNode child = GetChild((int)index);
            int? field = null;
            if (child != null)
                field = (LibraryCategory)Category == LibraryCategory.ListType ? (int)child.GetChildListTypes() : child.GetCategoryField((LibraryCategory)Category);
            pfCatField = (uint)(field ?? 0);
            return field.HasValue ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        int IVsSimpleObjectList2.GetClipboardFormat(uint index, uint grfFlags, FORMATETC[] pFormatetc, STGMEDIUM[] pMedium)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IVsSimpleObjectList2.GetContextMenu(uint index, out Guid pclsidActive, out int pnMenuId, out IOleCommandTarget ppCmdTrgtActive)
        {
            pclsidActive = Guid.Empty;
            pnMenuId = 0;
            ppCmdTrgtActive = null;
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Only the two images are set; the text comes through GetTextWithOwnership.
        /// </summary>
        int IVsSimpleObjectList2.GetDisplayData(uint index, VSTREEDISPLAYDATA[] pData)
        {
            AntlrLibraryNode child = GetChild((int)index);
            if (child == null || pData == null || pData.Length == 0)
                return VSConstants.E_FAIL;
            pData[0].Image = (ushort)child.Glyph;
            pData[0].SelectedImage = (ushort)child.ExpandedGlyph;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Example: a child whose children are Members and whose Expandable is null can expand
        /// unless Members is in ListTypeExcluded; a non-null Expandable wins over this test.
        /// </summary>
        int IVsSimpleObjectList2.GetExpandable3(uint index, uint ListTypeExcluded, out int pfExpandable)
        {
            AntlrLibraryNode child = GetChild((int)index);
            bool expandable = child != null && (child.Expandable ?? ((uint)child.GetChildListTypes() & ~ListTypeExcluded) != 0);
            pfExpandable = expandable ? 1 : 0;
            return VSConstants.S_OK;
        }

        int IVsSimpleObjectList2.GetExtendedClipboardVariant(uint index, uint grfFlags, VSOBJCLIPFORMAT[] pcfFormat, out object pvarFormat)
        {
            pvarFormat = null;
            return VSConstants.E_NOTIMPL;
        }

        int IVsSimpleObjectList2.GetFlags(out uint pFlags)
        {
            pFlags = Flags;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Reading the count can refresh the snapshot, so later indexes refer to the children
        /// counted here while UpdateCount holds.
        /// </summary>
        int IVsSimpleObjectList2.GetItemCount(out uint pCount)
        {
            pCount = (uint)ChildList.Length;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Only the first search criterion is passed on, and none gives null; the child's
        /// CreateFilterNode builds the list the shell shows when it expands that child.
        /// </summary>
        int IVsSimpleObjectList2.GetList2(uint index, uint ListType, uint flags, VSOBSEARCHCRITERIA2[] pobSrch, out IVsSimpleObjectList2 ppIVsSimpleObjectList2)
        {
            AntlrLibraryNode child = GetChild((int)index);
            VSOBSEARCHCRITERIA2? criteria = null;
            if (pobSrch != null && pobSrch.Length > 0)
                criteria = pobSrch[0];
            ppIVsSimpleObjectList2 = child == null ? null : child.CreateFilterNode((LibraryListType)ListType, (LibraryListFlags)flags, criteria);
            return ppIVsSimpleObjectList2 == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        int IVsSimpleObjectList2.GetMultipleSourceItems(uint index, uint grfGSI, uint cItems, VSITEMSELECTION[] rgItemSel)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IVsSimpleObjectList2.GetNavInfo(uint index, out IVsNavInfo ppNavInfo)
        {
            AntlrLibraryNode child = GetChild((int)index);
            ppNavInfo = child == null ? null : child.NavInfo;
            return ppNavInfo == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        /// <summary>
        /// Names the child by UniqueName and list type, the same pair LocateNavInfoNode matches on,
        /// so the parent finds a node handed out here again.
        /// </summary>
        int IVsSimpleObjectList2.GetNavInfoNode(uint index, out IVsNavInfoNode ppNavInfoNode)
        {
            AntlrLibraryNode child = GetChild((int)index);
            ppNavInfoNode = child == null ? null : new SimpleNavInfoNode(child.UniqueName, child.ListType ?? LibraryListType.None);
            return ppNavInfoNode == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        /// <summary>
        /// Answers only the full name, the leaf name and the two call-browser flags; other ids get
        /// a null value and E_NOTIMPL.
        /// </summary>
        int IVsSimpleObjectList2.GetProperty(uint index, int propid, out object pvar)
        {
            AntlrLibraryNode child = GetChild((int)index);
            pvar = null;
            if (child == null)
                return VSConstants.E_FAIL;
            switch ((_VSOBJLISTELEMPROPID)propid)
            {
            case _VSOBJLISTELEMPROPID.VSOBJLISTELEMPROPID_FULLNAME:
                pvar = child.FullName;
                return VSConstants.S_OK;
            case _VSOBJLISTELEMPROPID.VSOBJLISTELEMPROPID_LEAFNAME:
                pvar = child.DisplayText;
                return VSConstants.S_OK;
            case _VSOBJLISTELEMPROPID.VSOBJLISTELEMPROPID_SUPPORTSCALLSTO:
                pvar = child.SupportsCallsTo;
                return VSConstants.S_OK;
            case _VSOBJLISTELEMPROPID.VSOBJLISTELEMPROPID_SUPPORTSCALLSFROM:
                pvar = child.SupportsCallsFrom;
                return VSConstants.S_OK;
            default:
                return VSConstants.E_NOTIMPL;
            }
        }

        int IVsSimpleObjectList2.GetSourceContextWithOwnership(uint index, out string pbstrFilename, out uint pulLineNum)
        {
            AntlrLibraryNode child = GetChild((int)index);
            // Type and member nodes give their place only as the definition.
            CodeSpan span = child == null ? CodeSpan.Empty : child.GoToSource(VSOBJGOTOSRCTYPE.GS_DEFINITION);
            if (span.IsEmpty && child != null)
                span = child.GoToSource(VSOBJGOTOSRCTYPE.GS_ANY);
            pbstrFilename = span.IsEmpty ? null : span.FileName;
            pulLineNum = span.IsEmpty ? 0 : (uint)span.Seek.iStartLine;
            return pbstrFilename == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        /// <summary>
        /// The shell's option is cast straight to TreeTextOptions, so the two enums must share
        /// values; the same holds for the tooltip type below.
        /// </summary>
        int IVsSimpleObjectList2.GetTextWithOwnership(uint index, VSTREETEXTOPTIONS tto, out string pbstrText)
        {
            pbstrText = GetChildText((int)index, (TreeTextOptions)tto);
            return pbstrText == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        int IVsSimpleObjectList2.GetTipTextWithOwnership(uint index, VSTREETOOLTIPTYPE eTipType, out string pbstrText)
        {
            AntlrLibraryNode child = GetChild((int)index);
            pbstrText = child == null ? null : child.GetTooltip((TreeTooltipType)eTipType);
            return pbstrText == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        int IVsSimpleObjectList2.GetUserContext(uint index, out object ppunkUserCtx)
        {
            ppunkUserCtx = null;
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// The span is worked out once by CanGoToSource and again for NavigateTo; a failed open
        /// also gives E_FAIL.
        /// </summary>
        int IVsSimpleObjectList2.GoToSource(uint index, VSOBJGOTOSRCTYPE SrcType)
        {
            AntlrLibraryNode child = GetChild((int)index);
            if (child == null || !child.CanGoToSource(SrcType))
                return VSConstants.E_FAIL;
            return NavigateTo(child.GoToSource(SrcType)) ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        int IVsSimpleObjectList2.LocateNavInfoNode(IVsNavInfoNode pNavInfoNode, out uint pulIndex)
        {
            int? index = LocateNavInfoNode(pNavInfoNode);
            // No match becomes VSITEMID_NIL with E_FAIL.
            pulIndex = index.HasValue && index.Value >= 0 ? (uint)index.Value : VSConstants.VSITEMID_NIL;
            return pulIndex == VSConstants.VSITEMID_NIL ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        /// <summary>
        /// Closing needs no action here and always succeeds.
        /// </summary>
        int IVsSimpleObjectList2.OnClose(VSTREECLOSEACTIONS[] ptca)
        {
            return VSConstants.S_OK;
        }

        int IVsSimpleObjectList2.QueryDragDrop(uint index, IDataObject pDataObject, uint grfKeyState, ref uint pdwEffect)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IVsSimpleObjectList2.ShowHelp(uint index)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Reports the same UpdateCount that ChildList checks, so the shell and the snapshot see a
        /// change together.
        /// </summary>
        int IVsSimpleObjectList2.UpdateCounter(out uint pCurUpdate)
        {
            pCurUpdate = UpdateCount;
            return VSConstants.S_OK;
        }
        #endregion
    }
}

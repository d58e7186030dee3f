/*
 * Declares a COM interface that managed code can use to call, or implement, an object-browser list
 * through the IUnknown-based vtable that the GUID identifies. The methods are listed in the exact
 * slot order of the native interface, so a call lands on the matching native entry only by its
 * position. Some string outputs are typed as raw IntPtr, so the caller reads and frees that memory
 * itself rather than the interop layer doing it. Array parameters use SizeParamIndex, which ties
 * each buffer's length to a sibling count argument.
 */
using System;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using OLE = Microsoft.VisualStudio.OLE.Interop;
using System.Runtime.InteropServices;

namespace Pimp.VisualStudio.Utility.Extensions
{
	/// <summary>
	/// ComImport with InterfaceIsIUnknown means slot numbering starts right after QueryInterface,
	/// AddRef and Release, with no IDispatch slots in between.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("E37F46C4-C627-4D88-A091-2992EE33B51D")]
	public interface IVsObjectList2_Corrected
	{
		// We must declare all the base class members even though we will never use them,
		// because otherwise the offsets in the vtable won't match
		int GetFlags(out _VSTREEFLAGS pFlags);

		int GetItemCount(out uint pCount);

		int GetExpandedList(
			uint Index,
			out int pfCanRecurse,
			out IVsLiteTreeList pptlNode);

		int LocateExpandedList(IVsLiteTreeList ExpandedList, out uint iIndex);

		int OnClose(out VSTREECLOSEACTIONS ptca);

		/// <summary>
		/// The text comes back as an unconverted native pointer, so the caller has to turn it into
		/// a string and release it with Marshal helpers.
		/// </summary>
		int GetText(
			uint Index,
			VSTREETEXTOPTIONS tto,
			out IntPtr ppszText);

		/// <summary>
		/// Like GetText, the tooltip string is passed through as a raw pointer that the caller has
		/// to read and free.
		/// </summary>
		int GetTipText(
			uint Index,
			VSTREETOOLTIPTYPE eTipType,
			out IntPtr ppszText);

		int GetExpandable(uint Index, out int pfExpandable);

		int GetDisplayData(uint Index, out VSTREEDISPLAYDATA pData);

		int UpdateCounter(out uint pCurUpdate, out _VSTREEITEMCHANGESMASK pgrfChanges);

		/// <summary>
		/// SizeParamIndex = 0 points at pcChanges, so the marshalled length of prgListChanges is
		/// whatever count that ref argument holds.
		/// </summary>
		int GetListChanges(
			ref uint pcChanges,
			[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] VSTREELISTITEMCHANGE[] prgListChanges);

		int ToggleState(uint Index, out _VSTREESTATECHANGEREFRESH ptscr);

		int GetCapabilities2(out _LIB_LISTCAPABILITIES2 pgrfCapabilities);

		int GetList2(
			uint Index,
			_LIB_LISTTYPE2 ListType,
			_LIB_LISTFLAGS Flags,
			ref VSOBSEARCHCRITERIA2 pobSrch,
			out IVsObjectList2 ppIVsObjectList2);

		int GetCategoryField2(uint Index, _LIB_CATEGORY2 Category, out int pfCatField);

		int GetExpandable3(uint Index, _LIB_LISTTYPE2 ListTypeExcluded, out int pfExpandable);

		int GetNavigationInfo2(uint Index, ref VSOBNAVIGATIONINFO3 pobNav);

		int LocateNavigationInfo2(
			ref VSOBNAVIGATIONINFO3 pobNav,
			ref VSOBNAVNAMEINFONODE2 pobName,
			int fDontUpdate,
			out int pfMatchedName,
			out uint pIndex);

		int GetBrowseObject(
			uint Index,
			[MarshalAs(UnmanagedType.IDispatch)] out object ppdispBrowseObj);

		int GetUserContext(
			uint Index,
			[MarshalAs(UnmanagedType.IUnknown)] out object ppunkUserCtx);

		int ShowHelp(uint Index);

		/// <summary>
		/// The file name arrives as a raw pointer for the same reason as GetText, while the line
		/// number is marshalled normally.
		/// </summary>
		int GetSourceContext(uint Index, out IntPtr pszFileName, out uint pulLineNum);

		int CountSourceItems(uint Index, out IVsHierarchy ppHier, out uint pitemid, out uint pcItems);

		/// <summary>
		/// SizeParamIndex = 2 counts from zero (Index, grfGSI, cItems), so cItems sets how many
		/// elements rgItemSel carries back.
		/// </summary>
		int GetMultipleSourceItems(
			uint Index,
			__VSGSIFLAGS grfGSI,
			uint cItems,
			[Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]
			VSITEMSELECTION[] rgItemSel);

		int CanGoToSource(uint Index, VSOBJGOTOSRCTYPE SrcType, out int pfOK);

		int GoToSource(uint Index, VSOBJGOTOSRCTYPE SrcType);

		int GetContextMenu(
			uint Index,
			out Guid pclsidActive,
			out int pnMenuId,
			out OLE.IOleCommandTarget ppCmdTrgtActive);

		int QueryDragDrop(
			uint Index,
			OLE.IDataObject pDataObject,
			int grfKeyState,
			ref int pdwEffect);

		int DoDragDrop(uint Index, OLE.IDataObject pDataObject, int grfKeyState, ref int pdwEffect);

		/// <summary>
		/// LPWStr marshals the name as a null-terminated UTF-16 string for the duration of the
		/// call.
		/// </summary>
		int CanRename(uint Index, [MarshalAs(UnmanagedType.LPWStr)] string pszNewName, out int pfOK);

		int DoRename(
			uint Index,
			[MarshalAs(UnmanagedType.LPWStr)] string pszNewName,
			_VSOBJOPFLAGS grfFlags);

		int CanDelete(uint Index, out int pfOK);

		int DoDelete(uint Index, _VSOBJOPFLAGS grfFlags);

		int FillDescription(uint Index, _VSOBJDESCOPTIONS grfOptions, IVsObjectBrowserDescription2 pobDesc);

		int FillDescription2(uint Index, _VSOBJDESCOPTIONS grfOptions, IVsObjectBrowserDescription3 pobDesc);

		/// <summary>
		/// The caller supplies rgcfFormats sized by celt, and [In, Out] copies the filled elements
		/// back; pcActual says how many are valid.
		/// </summary>
		int EnumClipboardFormats(
			uint Index,
			_VSOBJCFFLAGS grfFlags,
			uint celt,
			[In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)]
			VSOBJCLIPFORMAT[] rgcfFormats,
			out uint pcActual);

		int GetClipboardFormat(
			uint Index,
			_VSOBJCFFLAGS grfFlags,
			[In, MarshalAs(UnmanagedType.LPArray)] FORMATETC[] pFormatetc,
			[In, MarshalAs(UnmanagedType.LPArray)] STGMEDIUM[] pMedium);

		int GetExtendedClipboardVariant(
			uint Index,
			_VSOBJCFFLAGS grfFlags,
			[In] ref VSOBJCLIPFORMAT pcfFormat,
			[MarshalAs(UnmanagedType.Struct)] out object pvarFormat);

		int GetProperty(
			uint Index,
			_VSOBJLISTELEMPROPID propid,
			[MarshalAs(UnmanagedType.Struct)] out object pvar);

		int GetNavInfo(uint Index, out IVsNavInfo ppNavInfo);

		int GetNavInfoNode(uint Index, out IVsNavInfoNode ppNavInfoNode);

		/// <summary>
		/// This is the final vtable slot, so adding a member here leaves every earlier offset
		/// unchanged.
		/// </summary>
		int LocateNavInfoNode(IVsNavInfoNode pNavInfoNode, out uint pulIndex);
	}

}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CallHierarchy.Package.Definitions;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Pimp.VisualStudio.Utility
{
	/// <summary>
	///   GetGlobalService() shorthands for all available Visual Studio services (sorted alphabetically).
	/// </summary>
	public static class VSServices
	{
		#region Constants and Fields

		/// <summary>
		///   Cache of services.
		/// </summary>
		private static readonly Dictionary<Type, WeakReference> _globalServiceCache = new Dictionary<Type, WeakReference>();

		#endregion

		#region Properties

		/// <summary>ActivityLog</summary>
		public static IVsActivityLog ActivityLog
		{
			get { return GetGlobalService<SVsActivityLog, IVsActivityLog>(); }
		}

		/// <summary>AddProjectItemDialog</summary>
		public static IVsAddProjectItemDlg AddProjectItemDialog
		{
			get { return GetGlobalService<SVsAddProjectItemDlg, IVsAddProjectItemDlg>(); }
		}

		/// <summary>AddWebReferenceDialog</summary>
		public static IVsAddWebReferenceDlg AddWebReferenceDialog
		{
			get { return GetGlobalService<SVsAddWebReferenceDlg, IVsAddWebReferenceDlg>(); }
		}

		/// <summary>AppCommandLine</summary>
		public static IVsAppCommandLine AppCommandLine
		{
			get { return GetGlobalService<SVsAppCommandLine, IVsAppCommandLine>(); }
		}

		/// <summary>AssemblyNameUnification</summary>
		public static IVsAssemblyNameUnification AssemblyNameUnification
		{
			get { return GetGlobalService<SVsAssemblyNameUnification, IVsAssemblyNameUnification>(); }
		}

		/// <summary>CallBrowser</summary>
		public static IVsCallBrowser CallBrowser
		{
			get { return GetGlobalService<SVsCallBrowser, IVsCallBrowser>(); }
		}

		/// <summary>CallHierarchy</summary>
		public static ICallHierarchy CallHierarchy
		{
			get { return GetGlobalService<SCallHierarchy, ICallHierarchy>(); }
		}

		/// <summary>ClassView</summary>
		public static IVsNavigationTool ClassView
		{
			get { return GetGlobalService<SVsClassView, IVsNavigationTool>(); }
		}

		/// <summary>CodeDefView</summary>
		public static IVsCodeDefView CodeDefView
		{
			get { return GetGlobalService<SVsCodeDefView, IVsCodeDefView>(); }
		}

		/// <summary>CodeShareHandler</summary>
		public static IVsCodeShareHandler CodeShareHandler
		{
			get { return GetGlobalService<SVsCodeShareHandler, IVsCodeShareHandler>(); }
		}

		/// <summary>CommandNameMapping</summary>
		public static IVsCmdNameMapping CommandNameMapping
		{
			get { return GetGlobalService<SVsCmdNameMapping, IVsCmdNameMapping>(); }
		}

		/// <summary>CommandWindow</summary>
		public static IVsCommandWindow CommandWindow
		{
			get { return GetGlobalService<SVsCommandWindow, IVsCommandWindow>(); }
		}

		/// <summary>CommandWindowsCollection</summary>
		public static IVsCommandWindowsCollection CommandWindowsCollection
		{
			get { return GetGlobalService<SVsCommandWindowsCollection, IVsCommandWindowsCollection>(); }
		}

		/// <summary>ComponentModel</summary>
		public static IComponentModel ComponentModel
		{
			get { return GetGlobalService<SComponentModel, IComponentModel>(); }
		}

		/// <summary>ComponentSelectorDialog</summary>
		public static IVsComponentSelectorDlg ComponentSelectorDialog
		{
			get { return GetGlobalService<SVsComponentSelectorDlg, IVsComponentSelectorDlg>(); }
		}

		/// <summary>ComponentSelectorDialog2</summary>
		public static IVsComponentSelectorDlg2 ComponentSelectorDialog2
		{
			get { return GetGlobalService<SVsComponentSelectorDlg2, IVsComponentSelectorDlg2>(); }
		}

		/// <summary>ConfigurationManagerDialog</summary>
		public static IVsConfigurationManagerDlg ConfigurationManagerDialog
		{
			get { return GetGlobalService<SVsConfigurationManagerDlg, IVsConfigurationManagerDlg>(); }
		}

		/// <summary>CreateAggregateProject</summary>
		public static IVsCreateAggregateProject CreateAggregateProject
		{
			get { return GetGlobalService<SVsCreateAggregateProject, IVsCreateAggregateProject>(); }
		}

		/// <summary>DebuggableProtocol</summary>
		public static IVsDebuggableProtocol DebuggableProtocol
		{
			get { return GetGlobalService<SVsDebuggableProtocol, IVsDebuggableProtocol>(); }
		}

		/// <summary>DebugLaunch</summary>
		public static IVsDebugLaunch DebugLaunch
		{
			get { return GetGlobalService<SVsDebugLaunch, IVsDebugLaunch>(); }
		}

		/// <summary>DetermineWizardTrust</summary>
		public static IVsDetermineWizardTrust DetermineWizardTrust
		{
			get { return GetGlobalService<SVsDetermineWizardTrust, IVsDetermineWizardTrust>(); }
		}

		/// <summary>DiscoveryService</summary>
		public static IVsDiscoveryService DiscoveryService
		{
			get { return GetGlobalService<SVsDiscoveryService, IVsDiscoveryService>(); }
		}

		/// <summary>DTE</summary>
		public static DTE DTE
		{
			get { return GetGlobalService<_DTE, DTE>(); }
		}

		/// <summary>DTE2</summary>
		public static DTE2 DTE2
		{
			// Shares the DTE service class with the property above, so both properties read and
			// write the same cache entry and only differ in the interface cast.
			get { return GetGlobalService<_DTE, DTE2>(); }
		}

		/// <summary>EnumHierarchyItemsFactory</summary>
		public static IVsEnumHierarchyItemsFactory EnumHierarchyItemsFactory
		{
			get { return GetGlobalService<SVsEnumHierarchyItemsFactory, IVsEnumHierarchyItemsFactory>(); }
		}

		/// <summary>ErrorList</summary>
		public static IVsErrorList ErrorList
		{
			get { return GetGlobalService<SVsErrorList, IVsErrorList>(); }
		}

		/// <summary>ExpansionManager</summary>
		public static IVsExpansionManager ExpansionManager
		{
			get
			{
				IVsExpansionManager expansionManager;
				// The expansion manager is not a global service of its own; it is obtained from
				// the text manager, which must support the second text manager interface.
				var vsTextManager2 = TextManager as IVsTextManager2;
				// Returns null both when the text manager lacks that interface and when the call
				// returns a failing result code, so callers need only one null check.
				return vsTextManager2 != null && ErrorHandler.Succeeded(vsTextManager2.GetExpansionManager(out expansionManager))
					       ? expansionManager : null;
			}
		}

		/// <summary>ExternalFilesManager</summary>
		public static IVsExternalFilesManager ExternalFilesManager
		{
			get { return GetGlobalService<SVsExternalFilesManager, IVsExternalFilesManager>(); }
		}

		/// <summary>FileChange</summary>
		public static IVsFileChangeEx FileChange
		{
			get { return GetGlobalService<SVsFileChangeEx, IVsFileChangeEx>(); }
		}

		/// <summary>FilterAddProjectItemDialog</summary>
		public static IVsFilterAddProjectItemDlg FilterAddProjectItemDialog
		{
			get { return GetGlobalService<SVsFilterAddProjectItemDlg, IVsFilterAddProjectItemDlg>(); }
		}

		/// <summary>FilterKeys</summary>
		public static IVsFilterKeys FilterKeys
		{
			get { return GetGlobalService<SVsFilterKeys, IVsFilterKeys>(); }
		}

		/// <summary>FindSymbol</summary>
		public static IVsFindSymbol FindSymbol
		{
			// Uses the object search service class, so this shares a cache entry with the object
			// search property.
			get { return GetGlobalService<SVsObjectSearch, IVsFindSymbol>(); }
		}

		/// <summary>FontAndColorCacheManager</summary>
		public static IVsFontAndColorCacheManager FontAndColorCacheManager
		{
			get { return GetGlobalService<SVsFontAndColorCacheManager, IVsFontAndColorCacheManager>(); }
		}

		/// <summary>FontAndColorStorage</summary>
		public static IVsFontAndColorStorage FontAndColorStorage
		{
			get { return GetGlobalService<SVsFontAndColorStorage, IVsFontAndColorStorage>(); }
		}

		/// <summary>FontAndColorUtilities</summary>
		public static IVsFontAndColorUtilities FontAndColorUtilities
		{
			// The font and color storage object is expected to also implement the utilities
			// interface; this hard cast throws if it does not, unlike the soft cast used for the
			// object search pane.
			get { return (IVsFontAndColorUtilities) FontAndColorStorage; }
		}

		/// <summary>GlyphService</summary>
		public static IGlyphService GlyphService
		{
			// Goes through the component model rather than the global service table, so this
			// throws a null reference exception if the component model service is unavailable.
			get { return ComponentModel.GetService<IGlyphService>(); }
		}

		/// <summary>HelpSystem</summary>
		public static IVsHelpSystem HelpSystem
		{
			get { return GetGlobalService<SVsHelpService, IVsHelpSystem>(); }
		}

		/// <summary>HtmlConverter</summary>
		public static IVsHTMLConverter HtmlConverter
		{
			get { return GetGlobalService<SVsHTMLConverter, IVsHTMLConverter>(); }
		}

		/// <summary>Ime</summary>
		public static IVsIME Ime
		{
			get { return GetGlobalService<SVsIME, IVsIME>(); }
		}

		/// <summary>IntelliMouseHandler</summary>
		public static IVsIntelliMouseHandler IntelliMouseHandler
		{
			get { return GetGlobalService<SVsIntelliMouseHandler, IVsIntelliMouseHandler>(); }
		}

		/// <summary>IntellisenseEngine</summary>
		public static IVsIntellisenseEngine IntellisenseEngine
		{
			get { return GetGlobalService<SVsIntellisenseEngine, IVsIntellisenseEngine>(); }
		}

		/// <summary>IntellisenseProjectHost</summary>
		public static IVsIntellisenseProjectHost IntellisenseProjectHost
		{
			get { return GetGlobalService<SVsIntellisenseProjectHost, IVsIntellisenseProjectHost>(); }
		}

		/// <summary>IntellisenseProjectManager</summary>
		public static IVsIntellisenseProjectManager IntellisenseProjectManager
		{
			get { return GetGlobalService<SVsIntellisenseProjectManager, IVsIntellisenseProjectManager>(); }
		}

		/// <summary>InvisibleEditorManager</summary>
		public static IVsInvisibleEditorManager InvisibleEditorManager
		{
			get { return GetGlobalService<SVsInvisibleEditorManager, IVsInvisibleEditorManager>(); }
		}

		/// <summary>LaunchPad</summary>
		public static IVsLaunchPad LaunchPad
		{
			get { return GetGlobalService<SVsLaunchPad, IVsLaunchPad>(); }
		}

		/// <summary>LaunchPadFactory</summary>
		public static IVsLaunchPadFactory LaunchPadFactory
		{
			get { return GetGlobalService<SVsLaunchPadFactory, IVsLaunchPadFactory>(); }
		}

		/// <summary>MDTypeResolutionService</summary>
		public static IVSMDTypeResolutionService MDTypeResolutionService
		{
			get { return GetGlobalService<SVSMDTypeResolutionService, IVSMDTypeResolutionService>(); }
		}

		/// <summary>MenuEditor</summary>
		public static IVsMenuEditor MenuEditor
		{
			get { return GetGlobalService<SVsMenuEditor, IVsMenuEditor>(); }
		}

		/// <summary>MonitorUserContext</summary>
		public static IVsMonitorUserContext MonitorUserContext
		{
			get { return GetGlobalService<SVsMonitorUserContext, IVsMonitorUserContext>(); }
		}

		/// <summary>MonitorSelection</summary>
		public static IVsMonitorSelection MonitorSelection
		{
			get { return GetGlobalService<IVsMonitorSelection, IVsMonitorSelection>(); }
		}

		/// <summary>ObjectBrowser</summary>
		public static IVsNavigationTool ObjectBrowser
		{
			get { return GetGlobalService<SVsObjBrowser, IVsNavigationTool>(); }
		}

		/// <summary>OleComponentManager</summary>
		public static IOleComponentManager OleComponentManager
		{
			get { return GetGlobalService<SOleComponentManager, IOleComponentManager>(); }
		}

		/// <summary>ObjectManager</summary>
		public static IVsObjectManager ObjectManager
		{
			get { return GetGlobalService<SVsObjectManager, IVsObjectManager>(); }
		}

		/// <summary>ObjectSearch</summary>
		public static IVsObjectSearch ObjectSearch
		{
			get { return GetGlobalService<SVsObjectSearch, IVsObjectSearch>(); }
		}

		/// <summary>ObjectSearchPane</summary>
		public static IVsObjectSearchPane ObjectSearchPane
		{
			// Relies on the object search service also implementing the pane interface; a soft
			// cast, so null when it does not.
			get { return ObjectSearch as IVsObjectSearchPane; }
		}

		/// <summary>OleServiceProvider</summary>
		public static IServiceProvider OleServiceProvider
		{
			get { return GetGlobalService<IServiceProvider, IServiceProvider>(); }
		}

		/// <summary>OpenProjectOrSolutionDialog</summary>
		public static IVsOpenProjectOrSolutionDlg OpenProjectOrSolutionDialog
		{
			get { return GetGlobalService<SVsOpenProjectOrSolutionDlg, IVsOpenProjectOrSolutionDlg>(); }
		}

		/// <summary>OutputWindow</summary>
		public static IVsOutputWindow OutputWindow
		{
			get { return GetGlobalService<SVsOutputWindow, IVsOutputWindow>(); }
		}

		/// <summary>ParseCommandLine</summary>
		public static IVsParseCommandLine ParseCommandLine
		{
			get { return GetGlobalService<SVsParseCommandLine, IVsParseCommandLine>(); }
		}

		/// <summary>PathVariableResolver</summary>
		public static IVsPathVariableResolver PathVariableResolver
		{
			get { return GetGlobalService<SVsPathVariableResolver, IVsPathVariableResolver>(); }
		}

		/// <summary>PreviewChangesService</summary>
		public static IVsPreviewChangesService PreviewChangesService
		{
			get { return GetGlobalService<SVsPreviewChangesService, IVsPreviewChangesService>(); }
		}

		/// <summary>ProfileDataManager</summary>
		public static IVsProfileDataManager ProfileDataManager
		{
			get { return GetGlobalService<SVsProfileDataManager, IVsProfileDataManager>(); }
		}

		/// <summary>ProfilesManagerUI</summary>
		public static IVsProfilesManagerUI ProfilesManagerUI
		{
			get { return GetGlobalService<SVsProfilesManagerUI, IVsProfilesManagerUI>(); }
		}

		/// <summary>PropertyPageFrame</summary>
		public static IVsPropertyPageFrame PropertyPageFrame
		{
			get { return GetGlobalService<SVsPropertyPageFrame, IVsPropertyPageFrame>(); }
		}

		/// <summary>QueryEditQuerySave</summary>
		public static IVsQueryEditQuerySave2 QueryEditQuerySave
		{
			get { return GetGlobalService<SVsQueryEditQuerySave, IVsQueryEditQuerySave2>(); }
		}

		/// <summary>RegisterProjectDebugTargetProvider</summary>
		public static IVsRegisterProjectDebugTargetProvider RegisterProjectDebugTargetProvider
		{
			get { return GetGlobalService<SVsRegisterDebugTargetProvider, IVsRegisterProjectDebugTargetProvider>(); }
		}

		/// <summary>RegisterEditors</summary>
		public static IVsRegisterEditors RegisterEditors
		{
			get { return GetGlobalService<SVsRegisterEditors, IVsRegisterEditors>(); }
		}

		/// <summary>RegisterNewDialogFilters</summary>
		public static IVsRegisterNewDialogFilters RegisterNewDialogFilters
		{
			get { return GetGlobalService<SVsRegisterNewDialogFilters, IVsRegisterNewDialogFilters>(); }
		}

		/// <summary>RegisterPriorityCommandTarget</summary>
		public static IVsRegisterPriorityCommandTarget RegisterPriorityCommandTarget
		{
			get { return GetGlobalService<SVsRegisterPriorityCommandTarget, IVsRegisterPriorityCommandTarget>(); }
		}

		/// <summary>RegisterProjectTypes</summary>
		public static IVsRegisterProjectTypes RegisterProjectTypes
		{
			get { return GetGlobalService<SVsRegisterProjectTypes, IVsRegisterProjectTypes>(); }
		}

		/// <summary>ResourceManager</summary>
		public static IVsResourceManager ResourceManager
		{
			get { return GetGlobalService<SVsResourceManager, IVsResourceManager>(); }
		}

		/// <summary>ResourceView</summary>
		public static IVsResourceView ResourceView
		{
			get { return GetGlobalService<SVsResourceView, IVsResourceView>(); }
		}

		/// <summary>RunningDocumentTable</summary>
		public static IVsRunningDocumentTable RunningDocumentTable
		{
			get { return GetGlobalService<SVsRunningDocumentTable, IVsRunningDocumentTable>(); }
		}

		/// <summary>SourceControlManager</summary>
		public static IVsSccManager2 SourceControlManager
		{
			get { return GetGlobalService<SVsSccManager, IVsSccManager2>(); }
		}

		/// <summary>SourceControlToolsOptions</summary>
		public static IVsSccToolsOptions SourceControlToolsOptions
		{
			get { return GetGlobalService<SVsSccToolsOptions, IVsSccToolsOptions>(); }
		}

		/// <summary>SettingsReader</summary>
		public static IVsSettingsReader SettingsReader
		{
			get { return GetGlobalService<SVsSettingsReader, IVsSettingsReader>(); }
		}

		/// <summary>Shell</summary>
		public static IVsShell Shell
		{
			get { return GetGlobalService<SVsShell, IVsShell>(); }
		}

		/// <summary>ShellDebugger</summary>
		public static IVsDebugger2 ShellDebugger
		{
			get { return GetGlobalService<SVsShellDebugger, IVsDebugger2>(); }
		}

		/// <summary>ShellMonitorSelection</summary>
		public static IVsMonitorSelection ShellMonitorSelection
		{
			get { return GetGlobalService<SVsShellMonitorSelection, IVsMonitorSelection>(); }
		}

		/// <summary>SmartOpenScope</summary>
		public static IVsSmartOpenScope SmartOpenScope
		{
			get { return GetGlobalService<SVsSmartOpenScope, IVsSmartOpenScope>(); }
		}

		/// <summary>
		/// Set lazily by the running environment fallback; null until that fallback first succeeds.
		/// </summary>
		private static System.IServiceProvider GlobalProvider { get; set; }

		/// <summary>Solution</summary>
		public static IVsSolution Solution
		{
			get { return GetGlobalService<SVsSolution, IVsSolution>(); }
		}

		/// <summary>SolutionBuildManager</summary>
		public static IVsSolutionBuildManager SolutionBuildManager
		{
			get { return GetGlobalService<SVsSolutionBuildManager, IVsSolutionBuildManager>(); }
		}

		/// <summary>SolutionObject</summary>
		[Obsolete("Use VSServices.Solution instead.")]
		public static IVsSolution SolutionObject
		{
			get { return GetGlobalService<SVsSolutionObject, IVsSolution>(); }
		}

		/// <summary>SolutionPersistence</summary>
		public static IVsSolutionPersistence SolutionPersistence
		{
			get { return GetGlobalService<SVsSolutionPersistence, IVsSolutionPersistence>(); }
		}

		/// <summary>SqlClrReferences</summary>
		public static IVsSQLCLRReferences SqlClrReferences
		{
			get { return GetGlobalService<SVsSQLCLRReferences, IVsSQLCLRReferences>(); }
		}

		/// <summary>StartPageDownload</summary>
		public static IVsStartPageDownload StartPageDownload
		{
			get { return GetGlobalService<SVsStartPageDownload, IVsStartPageDownload>(); }
		}

		/// <summary>StatusBar</summary>
		public static IVsStatusbar StatusBar
		{
			get { return GetGlobalService<SVsStatusbar, IVsStatusbar>(); }
		}

		/// <summary>StrongNameKeys</summary>
		public static IVsStrongNameKeys StrongNameKeys
		{
			get { return GetGlobalService<SVsStrongNameKeys, IVsStrongNameKeys>(); }
		}

		/// <summary>StructuredFileIO</summary>
		public static IVsStructuredFileIO StructuredFileIO
		{
			get { return GetGlobalService<SVsStructuredFileIO, IVsStructuredFileIO>(); }
		}

		/// <summary>SymbolicNavigationManager</summary>
		public static IVsSymbolicNavigationManager SymbolicNavigationManager
		{
			get { return GetGlobalService<SVsSymbolicNavigationManager, IVsSymbolicNavigationManager>(); }
		}

		/// <summary>TargetFrameworkAssemblies</summary>
		public static IVsTargetFrameworkAssemblies TargetFrameworkAssemblies
		{
			get { return GetGlobalService<SVsTargetFrameworkAssemblies, IVsTargetFrameworkAssemblies>(); }
		}

		/// <summary>TaskList</summary>
		public static IVsTaskList TaskList
		{
			get { return GetGlobalService<SVsTaskList, IVsTaskList>(); }
		}

		/// <summary>TextOut</summary>
		public static IVsTextOut TextOut
		{
			get { return GetGlobalService<SVsTextOut, IVsTextOut>(); }
		}

		/// <summary>TextManager</summary>
		public static IVsTextManager TextManager
		{
			// Looked up by the text manager class type rather than a service marker type; the key
			// for caching and lookup is whatever type is passed here.
			get { return GetGlobalService<VsTextManagerClass, IVsTextManager>(); }
		}

		/// <summary>ThreadedWaitDialog</summary>
		public static IVsThreadedWaitDialog ThreadedWaitDialog
		{
			get { return GetGlobalService<SVsThreadedWaitDialog, IVsThreadedWaitDialog>(); }
		}

		/// <summary>ThreadPool</summary>
		public static IVsThreadPool ThreadPool
		{
			get { return GetGlobalService<SVsThreadPool, IVsThreadPool>(); }
		}

		/// <summary>Toolbox</summary>
		public static IVsToolbox Toolbox
		{
			get { return GetGlobalService<SVsToolbox, IVsToolbox>(); }
		}

		/// <summary>ToolboxActiveXDataProvider</summary>
		public static IVsToolboxDataProvider ToolboxActiveXDataProvider
		{
			get { return GetGlobalService<SVsToolboxActiveXDataProvider, IVsToolboxDataProvider>(); }
		}

		/// <summary>ToolboxDataProviderRegistry</summary>
		public static IVsToolboxDataProviderRegistry ToolboxDataProviderRegistry
		{
			get { return GetGlobalService<SVsToolboxDataProviderRegistry, IVsToolboxDataProviderRegistry>(); }
		}

		/// <summary>ToolsOptions</summary>
		public static IVsToolsOptions ToolsOptions
		{
			get { return GetGlobalService<SVsToolsOptions, IVsToolsOptions>(); }
		}

		/// <summary>TrackProjectDocuments2</summary>
		public static IVsTrackProjectDocuments2 TrackProjectDocuments2
		{
			// Both track project documents properties use the same service class and thus one
			// cache entry; each call checks the cached object against its own interface.
			get { return GetGlobalService<SVsTrackProjectDocuments, IVsTrackProjectDocuments2>(); }
		}

		/// <summary>TrackProjectDocuments3</summary>
		public static IVsTrackProjectDocuments3 TrackProjectDocuments3
		{
			get { return GetGlobalService<SVsTrackProjectDocuments, IVsTrackProjectDocuments3>(); }
		}

		/// <summary>TrackSelection</summary>
		public static IVsTrackSelectionEx TrackSelection
		{
			get { return GetGlobalService<SVsTrackSelectionEx, IVsTrackSelectionEx>(); }
		}

		/// <summary>UIHierarchyWindowClipboardHelper</summary>
		public static IVsUIHierWinClipboardHelper UIHierarchyWindowClipboardHelper
		{
			get { return GetGlobalService<SVsUIHierWinClipboardHelper, IVsUIHierWinClipboardHelper>(); }
		}

		/// <summary>UIShell</summary>
		public static IVsUIShell UIShell
		{
			get { return GetGlobalService<SVsUIShell, IVsUIShell>(); }
		}

		/// <summary>UIShellDocumentWindowManager</summary>
		public static IVsUIShellDocumentWindowMgr UIShellDocumentWindowManager
		{
			get { return GetGlobalService<SVsUIShellDocumentWindowMgr, IVsUIShellDocumentWindowMgr>(); }
		}

		/// <summary>UIShellOpenDocument</summary>
		public static IVsUIShellOpenDocument UIShellOpenDocument
		{
			get { return GetGlobalService<SVsUIShellOpenDocument, IVsUIShellOpenDocument>(); }
		}

		/// <summary>UpgradeLogger</summary>
		public static IVsUpgradeLogger UpgradeLogger
		{
			get { return GetGlobalService<SVsUpgradeLogger, IVsUpgradeLogger>(); }
		}

		/// <summary>WebBrowsingService</summary>
		public static IVsWebBrowsingService WebBrowsingService
		{
			get { return GetGlobalService<SVsWebBrowsingService, IVsWebBrowsingService>(); }
		}

		/// <summary>WebFavorites</summary>
		public static IVsWebFavorites WebFavorites
		{
			get { return GetGlobalService<SVsWebFavorites, IVsWebFavorites>(); }
		}

		/// <summary>WebPreview</summary>
		public static IVsWebPreview WebPreview
		{
			get { return GetGlobalService<SVsWebPreview, IVsWebPreview>(); }
		}

		/// <summary>WebProxy</summary>
		public static IVsWebProxy WebProxy
		{
			get { return GetGlobalService<SVsWebProxy, IVsWebProxy>(); }
		}

		/// <summary>WebUrlMru</summary>
		public static IVsWebURLMRU WebUrlMru
		{
			get { return GetGlobalService<SVsWebURLMRU, IVsWebURLMRU>(); }
		}

		#endregion

		#region Methods

		/// <summary>Retrieves the service object for the specified service type <typeparamref name="TServiceInterface" /> from the global, cross-context, published service provider. These services are listed in the VSShell.idl. Note that third parties may also publish other services in the global service table. Use this service when you aren't in a specific object context.</summary>
		/// <returns>The service object for the specified service type.</returns>
		public static TServiceInterface GetGlobalService<TServiceClass, TServiceInterface>() where TServiceInterface : class
		{
			object serviceObject;
			// The dictionary is not thread-safe, so every read and write of it happens under this
			// lock.
			lock (_globalServiceCache)
			{
				WeakReference serviceRef;
				// Entries are weak references, so a service the environment has released is not
				// kept alive here; a collected target reads as null and is treated like a cache
				// miss.
				if (_globalServiceCache.TryGetValue(typeof (TServiceClass), out serviceRef))
				{
					// The cache is keyed only by the service class, so two properties that share a
					// class but ask for different interfaces share one entry; the cast to the
					// requested interface is what keeps a hit from returning the wrong type, and a
					// failed cast falls through to a fresh lookup that then overwrites the entry.
					serviceObject = serviceRef.Target as TServiceInterface;
					if (serviceObject != null)
						return serviceObject as TServiceInterface;
				}
			}
			// The lookup runs outside the lock, so two threads can both miss and both look up the
			// same service; the later write simply replaces the earlier cache entry, which is
			// harmless because both resolve the same global service.
			serviceObject = LookupGlobalService<TServiceClass, TServiceInterface>();
			// Null results are never cached, so a service that is not yet available is looked up
			// again on every call instead of being remembered as absent.
			if (serviceObject != null)
				lock (_globalServiceCache)
					_globalServiceCache[typeof (TServiceClass)] = new WeakReference(serviceObject);
			return serviceObject as TServiceInterface;
		}

		/// <summary>
		/// Performs the uncached lookup; callers handle caching, and a null return means the
		/// service could not be found by any route.
		/// </summary>
		private static TServiceInterface LookupGlobalService<TServiceClass, TServiceInterface>()
			where TServiceInterface : class
		{
			try
			{
				// Once a fallback provider has been created from the running environment, every
				// later lookup goes through it and the package-level lookup is no longer tried.
				if (GlobalProvider != null)
					return GlobalProvider.GetService(typeof (TServiceClass)) as TServiceInterface;
				TServiceInterface serviceObject = Package.GetGlobalService(typeof (TServiceClass)) as TServiceInterface;
				if (serviceObject == null)
				{
					// Fallback for when the package-level lookup returns nothing, such as when no
					// package has been sited yet: the running environment object is fetched from
					// the running object table under this program identifier.
					IServiceProvider oleServiceProvider = Marshal.GetActiveObject("VisualStudio.DTE") as IServiceProvider;
					// A request for the DTE interface itself is answered with the environment
					// object directly rather than through a service lookup; the cast here runs
					// before the null check below, so a null environment object yields null for
					// this request.
					if (typeof (TServiceInterface) == typeof (DTE))
						return (TServiceInterface) oleServiceProvider;
					if (oleServiceProvider != null)
					{
						// The wrapped provider is stored so later lookups reuse it, only when the host
						// has no package-level provider of its own; this assignment is not guarded by
						// the cache lock.
						ServiceProvider fallbackProvider = new ServiceProvider(oleServiceProvider);
						if (Package.GetGlobalService(typeof (IServiceProvider)) == null)
							GlobalProvider = fallbackProvider;
						serviceObject = fallbackProvider.GetService(typeof (TServiceClass)) as TServiceInterface;
					}
				}
				return serviceObject;
			}
			catch (COMException)
			{
				return null;
			}
		}

		/// <summary>Retrieves the service object for the specified service type <typeparamref name="TService" /> from the global, cross-context, published service provider. These services are listed in the VSShell.idl. Note that third parties may also publish other services in the global service table. Use this service when you aren't in a specific object context.</summary>
		/// <returns>The service object for the specified service type.</returns>
		public static TService GetGlobalService<TService>() where TService : class
		{
			// For services whose class type and interface type are the same, so one type serves as
			// both the lookup key and the cast target.
			return GetGlobalService<TService, TService>();
		}

		/// <summary>Retrieves the service object for the specified service type from the local service provider implementation specified by serviceProvider. The local service provider is supplied through an implementation of the IOleServiceProvider interface that is published by creation of the respective managed package, or the local implementation that is defined by the component, or an indirectly-related service from the global service provider.The object returned is specified in the type parameter and is identified with a GUID. These GUIDs are listed in the VSShell.idl.In other projects, GUIDs used for Visual Studio services are located in files named GuidList.cs or Guids.cs in each project. </summary>
		/// <typeparamref name="TServiceClass" />
		/// <param name="serviceProvider">Represents the service provider for the entire application.</param>
		/// <returns>The service implementation class object for the specified service type.</returns>
		public static TServiceInterface GetService<TServiceClass, TServiceInterface>(System.IServiceProvider serviceProvider)
			where TServiceInterface : class
		{
			try
			{
				// Not cached, unlike the global lookups; a COM failure yields null, but a null
				// provider still throws a null reference exception.
				return serviceProvider.GetService(typeof (TServiceClass)) as TServiceInterface;
			}
			catch (COMException)
			{
				return null;
			}
		}

		/// <summary>Retrieves the service object for the specified service type from the local service provider implementation specified by serviceProvider. The local service provider is supplied through an implementation of the IOleServiceProvider interface that is published by creation of the respective managed package, or the local implementation that is defined by the component, or an indirectly-related service from the global service provider. The object returned is specified in the type parameter and is identified with a GUID. These GUIDs are listed in the VSShell.idl. In other projects, GUIDs used for Visual Studio services are located in files named GuidList.cs or Guids.cs in each project.</summary>
		/// <param name="serviceProvider">Represents the service provider for the entire application.</param>
		/// <returns>The service object for the specified service type.</returns>
		public static TService GetService<TService>(System.IServiceProvider serviceProvider) where TService : class
		{
			return GetService<TService, TService>(serviceProvider);
		}

		/// <summary>Gets the service implementation class object for the specified service type. Retrieves the service object for the specified service type <typeparamref name="TServiceInterface" /> from the local service provider implementation specified by serviceProvider. The local service provider is supplied through an implementation of the IOleServiceProvider interface that is published by creation of the respective managed package, or the local implementation that is defined by the component, or an indirectly-related service from the global service provider. The object returned is specified in the type parameter and is identified with a GUID, which are are listed in the VSShell.idl file. GUIDs used for Visual Studio services are located in files named GuidList.cs or Guids.cs in each project.</summary>
		/// <typeparam name="TServiceClass">The type Guid.</typeparam>
		/// <param name="serviceProvider">Represents the service provider for the entire application.</param>
		/// <returns>The service implementation object for the specified service type.</returns>
		public static TServiceInterface GetService<TServiceClass, TServiceInterface>(IServiceProvider serviceProvider)
			where TServiceInterface : class
		{
			// Wraps the OLE provider in a managed service provider so the managed overload above
			// can do the lookup and its COM error handling.
			return GetService<TServiceClass, TServiceInterface>(new ServiceProvider(serviceProvider));
		}

		/// <summary>Retrieves the service object for the specified service type from the local service provider implementation specified by serviceProvider. The local service provider is supplied through an implementation of the IOleServiceProvider interface that is published by creation of the respective managed package, or the local implementation that is defined by the component, or an indirectly-related service from the global service provider. The object returned is specified in the type parameter and is identified with a GUID. These GUIDs are listed in the VSShell.idl file. GUIDs used for Visual Studio services are located in files named GuidList.cs or Guids.cs in each project.</summary>
		/// <typeparam name="TService">The service type <see cref="Type" /> of the object to retrieve.</typeparam>
		/// <param name="serviceProvider">Represents the service provider for the entire application.</param>
		/// <returns>The service object for the specified service type.</returns>
		public static TService GetService<TService>(IServiceProvider serviceProvider) where TService : class
		{
			// Same type as key and cast target, as in the global shorthand.
			return GetService<TService, TService>(serviceProvider);
		}

		#endregion
	}
}

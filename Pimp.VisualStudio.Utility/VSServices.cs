/*
 * Exposes Visual Studio shell services as static properties, most of which resolve through one
 * generic lookup that uses a cache. Each property pairs a key type, which is the type asked of the
 * provider, with the interface the caller receives. GetGlobalService first checks a weak-reference
 * cache keyed by that key type. On a miss it calls LookupGlobalService, which tries a stored
 * fallback provider, then the package-level global provider, then the running DTE object
 * registered with COM. Only non-null results are cached, and the cache holds them weakly. The
 * GetService overloads query a provider passed in by the caller and bypass the cache.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Pimp.VisualStudio.Utility
{
    /// <summary>
    /// Holds no instance state. The only shared mutable state is the static cache and the
    /// GlobalProvider property, so every property getter ends up going through the same cache and
    /// lookup chain.
    /// </summary>
    public static class VSServices
    {
        /// <summary>
        /// Maps each key type to the last non-null object resolved for it. Access is serialized by
        /// locking the dictionary itself. Entries are only added or overwritten, never removed, so
        /// a collected target leaves a dead WeakReference until the next successful lookup for that
        /// key replaces it.
        /// </summary>
        private static readonly Dictionary<Type, WeakReference> _globalServiceCache = new Dictionary<Type, WeakReference>();

        public static IVsActivityLog ActivityLog
        {
            get { return GetGlobalService<SVsActivityLog, IVsActivityLog>(); }
        }

        public static IVsAddProjectItemDlg AddProjectItemDialog
        {
            get { return GetGlobalService<SVsAddProjectItemDlg, IVsAddProjectItemDlg>(); }
        }

        public static IVsAddWebReferenceDlg AddWebReferenceDialog
        {
            get { return GetGlobalService<SVsAddWebReferenceDlg, IVsAddWebReferenceDlg>(); }
        }

        public static IVsAppCommandLine AppCommandLine
        {
            get { return GetGlobalService<SVsAppCommandLine, IVsAppCommandLine>(); }
        }

        public static IVsAssemblyNameUnification AssemblyNameUnification
        {
            get { return GetGlobalService<SVsAssemblyNameUnification, IVsAssemblyNameUnification>(); }
        }

        public static IVsCallBrowser CallBrowser
        {
            get { return GetGlobalService<SVsCallBrowser, IVsCallBrowser>(); }
        }

        public static IVsNavigationTool ClassView
        {
            get { return GetGlobalService<SVsClassView, IVsNavigationTool>(); }
        }

        public static IVsCodeDefView CodeDefView
        {
            get { return GetGlobalService<SVsCodeDefView, IVsCodeDefView>(); }
        }

        public static IVsCodeShareHandler CodeShareHandler
        {
            get { return GetGlobalService<SVsCodeShareHandler, IVsCodeShareHandler>(); }
        }

        public static IVsCmdNameMapping CommandNameMapping
        {
            get { return GetGlobalService<SVsCmdNameMapping, IVsCmdNameMapping>(); }
        }

        public static IVsCommandWindow CommandWindow
        {
            get { return GetGlobalService<SVsCommandWindow, IVsCommandWindow>(); }
        }

        public static IVsCommandWindowsCollection CommandWindowsCollection
        {
            get { return GetGlobalService<SVsCommandWindowsCollection, IVsCommandWindowsCollection>(); }
        }

        public static IVsComponentSelectorDlg ComponentSelectorDialog
        {
            get { return GetGlobalService<SVsComponentSelectorDlg, IVsComponentSelectorDlg>(); }
        }

        public static IVsComponentSelectorDlg2 ComponentSelectorDialog2
        {
            get { return GetGlobalService<SVsComponentSelectorDlg2, IVsComponentSelectorDlg2>(); }
        }

        public static IVsConfigurationManagerDlg ConfigurationManagerDialog
        {
            get { return GetGlobalService<SVsConfigurationManagerDlg, IVsConfigurationManagerDlg>(); }
        }

        public static IVsCreateAggregateProject CreateAggregateProject
        {
            get { return GetGlobalService<SVsCreateAggregateProject, IVsCreateAggregateProject>(); }
        }

        public static IVsDebuggableProtocol DebuggableProtocol
        {
            get { return GetGlobalService<SVsDebuggableProtocol, IVsDebuggableProtocol>(); }
        }

        public static IVsDebugLaunch DebugLaunch
        {
            get { return GetGlobalService<SVsDebugLaunch, IVsDebugLaunch>(); }
        }

        public static IVsDetermineWizardTrust DetermineWizardTrust
        {
            get { return GetGlobalService<SVsDetermineWizardTrust, IVsDetermineWizardTrust>(); }
        }

        public static IVsDiscoveryService DiscoveryService
        {
            get { return GetGlobalService<SVsDiscoveryService, IVsDiscoveryService>(); }
        }

        /// <summary>
        /// DTE and DTE2 share the cache key EnvDTE._DTE. A cached DTE object is returned for DTE2
        /// only if it also casts to DTE2; otherwise a fresh lookup runs and overwrites the shared
        /// entry.
        /// </summary>
        public static EnvDTE.DTE DTE
        {
            get { return GetGlobalService<EnvDTE._DTE, EnvDTE.DTE>(); }
        }

        /// <summary>
        /// Unlike DTE, this interface is not special-cased in LookupGlobalService. When the package
        /// provider fails, it is requested from the DTE-backed fallback provider by the _DTE key.
        /// </summary>
        public static EnvDTE80.DTE2 DTE2
        {
            get { return GetGlobalService<EnvDTE._DTE, EnvDTE80.DTE2>(); }
        }

        public static IVsEnumHierarchyItemsFactory EnumHierarchyItemsFactory
        {
            get { return GetGlobalService<SVsEnumHierarchyItemsFactory, IVsEnumHierarchyItemsFactory>(); }
        }

        public static IVsErrorList ErrorList
        {
            get { return GetGlobalService<SVsErrorList, IVsErrorList>(); }
        }

        public static IVsExpansionManager ExpansionManager
        {
            get
            {
                IVsExpansionManager mgr;
                // The result is not cached here. Only TextManager is cached, and
                // GetExpansionManager is called again on every access. Null comes back when the
                // text manager is missing, does not implement IVsTextManager2, or returns a
                // failing HRESULT (a negative value, as ErrorHandler.Succeeded tests).
                if (TextManager is IVsTextManager2 textManager2 && ErrorHandler.Succeeded(textManager2.GetExpansionManager(out mgr)))
                {
                    return mgr;
                }
                return null;
            }
        }

        public static IVsExternalFilesManager ExternalFilesManager
        {
            get { return GetGlobalService<SVsExternalFilesManager, IVsExternalFilesManager>(); }
        }

        public static IVsFileChangeEx FileChange
        {
            get { return GetGlobalService<SVsFileChangeEx, IVsFileChangeEx>(); }
        }

        public static IVsFilterAddProjectItemDlg FilterAddProjectItemDialog
        {
            get { return GetGlobalService<SVsFilterAddProjectItemDlg, IVsFilterAddProjectItemDlg>(); }
        }

        public static IVsFilterKeys FilterKeys
        {
            get { return GetGlobalService<SVsFilterKeys, IVsFilterKeys>(); }
        }

        /// <summary>
        /// Shares the SVsObjectSearch key with ObjectSearch. If FindSymbol is cached and the same
        /// object also implements IVsObjectSearch, ObjectSearch gets a cache hit. Otherwise
        /// ObjectSearch looks the service up again and replaces the entry.
        /// </summary>
        public static IVsFindSymbol FindSymbol
        {
            get { return GetGlobalService<SVsObjectSearch, IVsFindSymbol>(); }
        }

        public static IVsFontAndColorCacheManager FontAndColorCacheManager
        {
            get { return GetGlobalService<SVsFontAndColorCacheManager, IVsFontAndColorCacheManager>(); }
        }

        public static IVsFontAndColorStorage FontAndColorStorage
        {
            get { return GetGlobalService<SVsFontAndColorStorage, IVsFontAndColorStorage>(); }
        }

        public static IVsFontAndColorUtilities FontAndColorUtilities
        {
            // This is a hard cast on the storage service. A null storage yields null, but a
            // non-null object without IVsFontAndColorUtilities throws InvalidCastException instead
            // of returning null.
            get { return (IVsFontAndColorUtilities) FontAndColorStorage; }
        }

        public static IVsHelpSystem HelpSystem
        {
            get { return GetGlobalService<SVsHelpService, IVsHelpSystem>(); }
        }

        public static IVsHTMLConverter HtmlConverter
        {
            get { return GetGlobalService<SVsHTMLConverter, IVsHTMLConverter>(); }
        }

        public static IVsIME Ime
        {
            get { return GetGlobalService<SVsIME, IVsIME>(); }
        }

        public static IVsIntelliMouseHandler IntelliMouseHandler
        {
            get { return GetGlobalService<SVsIntelliMouseHandler, IVsIntelliMouseHandler>(); }
        }

        public static IVsIntellisenseEngine IntellisenseEngine
        {
            get { return GetGlobalService<SVsIntellisenseEngine, IVsIntellisenseEngine>(); }
        }

        public static IVsIntellisenseProjectHost IntellisenseProjectHost
        {
            get { return GetGlobalService<SVsIntellisenseProjectHost, IVsIntellisenseProjectHost>(); }
        }

        public static IVsIntellisenseProjectManager IntellisenseProjectManager
        {
            get { return GetGlobalService<SVsIntellisenseProjectManager, IVsIntellisenseProjectManager>(); }
        }

        public static IVsInvisibleEditorManager InvisibleEditorManager
        {
            get { return GetGlobalService<SVsInvisibleEditorManager, IVsInvisibleEditorManager>(); }
        }

        public static IVsLaunchPad LaunchPad
        {
            get { return GetGlobalService<SVsLaunchPad, IVsLaunchPad>(); }
        }

        public static IVsLaunchPadFactory LaunchPadFactory
        {
            get { return GetGlobalService<SVsLaunchPadFactory, IVsLaunchPadFactory>(); }
        }

        public static IVSMDTypeResolutionService MDTypeResolutionService
        {
            get { return GetGlobalService<SVSMDTypeResolutionService, IVSMDTypeResolutionService>(); }
        }

        public static IVsMenuEditor MenuEditor
        {
            get { return GetGlobalService<SVsMenuEditor, IVsMenuEditor>(); }
        }

        public static IVsMonitorUserContext MonitorUserContext
        {
            get { return GetGlobalService<SVsMonitorUserContext, IVsMonitorUserContext>(); }
        }

        public static IVsMonitorSelection MonitorSelection
        {
            // The interface type itself is the key, so this shares a cache entry with
            // GetGlobalService<IVsMonitorSelection>(). ShellMonitorSelection uses a different key
            // and is cached separately, even though it returns the same interface.
            get { return GetGlobalService<IVsMonitorSelection, IVsMonitorSelection>(); }
        }

        public static IVsNavigationTool ObjectBrowser
        {
            get { return GetGlobalService<SVsObjBrowser, IVsNavigationTool>(); }
        }

        public static IOleComponentManager OleComponentManager
        {
            get { return GetGlobalService<SOleComponentManager, IOleComponentManager>(); }
        }

        public static IVsObjectManager ObjectManager
        {
            get { return GetGlobalService<SVsObjectManager, IVsObjectManager>(); }
        }

        public static IVsObjectSearch ObjectSearch
        {
            get { return GetGlobalService<SVsObjectSearch, IVsObjectSearch>(); }
        }

        public static IVsObjectSearchPane ObjectSearchPane
        {
            // Uses 'as' on the ObjectSearch result, so this is null when the search service is
            // missing or does not implement the pane interface.
            get { return ObjectSearch as IVsObjectSearchPane; }
        }

        public static Microsoft.VisualStudio.OLE.Interop.IServiceProvider OleServiceProvider
        {
            // The key and the interface are the same OLE type. LookupGlobalService also probes
            // this key through Package.GetGlobalService when it decides whether to keep the
            // fallback provider.
            get { return GetGlobalService<Microsoft.VisualStudio.OLE.Interop.IServiceProvider, Microsoft.VisualStudio.OLE.Interop.IServiceProvider>(); }
        }

        public static IVsOpenProjectOrSolutionDlg OpenProjectOrSolutionDialog
        {
            get { return GetGlobalService<SVsOpenProjectOrSolutionDlg, IVsOpenProjectOrSolutionDlg>(); }
        }

        public static IVsOutputWindow OutputWindow
        {
            get { return GetGlobalService<SVsOutputWindow, IVsOutputWindow>(); }
        }

        public static IVsParseCommandLine ParseCommandLine
        {
            get { return GetGlobalService<SVsParseCommandLine, IVsParseCommandLine>(); }
        }

        public static IVsPathVariableResolver PathVariableResolver
        {
            get { return GetGlobalService<SVsPathVariableResolver, IVsPathVariableResolver>(); }
        }

        public static IVsPreviewChangesService PreviewChangesService
        {
            get { return GetGlobalService<SVsPreviewChangesService, IVsPreviewChangesService>(); }
        }

        public static IVsProfileDataManager ProfileDataManager
        {
            get { return GetGlobalService<SVsProfileDataManager, IVsProfileDataManager>(); }
        }

        public static IVsProfilesManagerUI ProfilesManagerUI
        {
            get { return GetGlobalService<SVsProfilesManagerUI, IVsProfilesManagerUI>(); }
        }

        public static IVsPropertyPageFrame PropertyPageFrame
        {
            get { return GetGlobalService<SVsPropertyPageFrame, IVsPropertyPageFrame>(); }
        }

        public static IVsQueryEditQuerySave2 QueryEditQuerySave
        {
            get { return GetGlobalService<SVsQueryEditQuerySave, IVsQueryEditQuerySave2>(); }
        }

        public static IVsRegisterProjectDebugTargetProvider RegisterProjectDebugTargetProvider
        {
            get { return GetGlobalService<SVsRegisterDebugTargetProvider, IVsRegisterProjectDebugTargetProvider>(); }
        }

        public static IVsRegisterEditors RegisterEditors
        {
            get { return GetGlobalService<SVsRegisterEditors, IVsRegisterEditors>(); }
        }

        public static IVsRegisterNewDialogFilters RegisterNewDialogFilters
        {
            get { return GetGlobalService<SVsRegisterNewDialogFilters, IVsRegisterNewDialogFilters>(); }
        }

        public static IVsRegisterPriorityCommandTarget RegisterPriorityCommandTarget
        {
            get { return GetGlobalService<SVsRegisterPriorityCommandTarget, IVsRegisterPriorityCommandTarget>(); }
        }

        public static IVsRegisterProjectTypes RegisterProjectTypes
        {
            get { return GetGlobalService<SVsRegisterProjectTypes, IVsRegisterProjectTypes>(); }
        }

        public static IVsResourceManager ResourceManager
        {
            get { return GetGlobalService<SVsResourceManager, IVsResourceManager>(); }
        }

        public static IVsResourceView ResourceView
        {
            get { return GetGlobalService<SVsResourceView, IVsResourceView>(); }
        }

        public static IVsRunningDocumentTable RunningDocumentTable
        {
            get { return GetGlobalService<SVsRunningDocumentTable, IVsRunningDocumentTable>(); }
        }

        public static IVsSccManager2 SourceControlManager
        {
            get { return GetGlobalService<SVsSccManager, IVsSccManager2>(); }
        }

        public static IVsSccToolsOptions SourceControlToolsOptions
        {
            get { return GetGlobalService<SVsSccToolsOptions, IVsSccToolsOptions>(); }
        }

        public static IVsSettingsReader SettingsReader
        {
            get { return GetGlobalService<SVsSettingsReader, IVsSettingsReader>(); }
        }

        public static IVsShell Shell
        {
            get { return GetGlobalService<SVsShell, IVsShell>(); }
        }

        public static IVsDebugger2 ShellDebugger
        {
            get { return GetGlobalService<SVsShellDebugger, IVsDebugger2>(); }
        }

        public static IVsMonitorSelection ShellMonitorSelection
        {
            get { return GetGlobalService<SVsShellMonitorSelection, IVsMonitorSelection>(); }
        }

        public static IVsSmartOpenScope SmartOpenScope
        {
            get { return GetGlobalService<SVsSmartOpenScope, IVsSmartOpenScope>(); }
        }

        public static IVsSolution Solution
        {
            get { return GetGlobalService<SVsSolution, IVsSolution>(); }
        }

        public static IVsSolutionBuildManager SolutionBuildManager
        {
            get { return GetGlobalService<SVsSolutionBuildManager, IVsSolutionBuildManager>(); }
        }

        [Obsolete("Use VSServices.Solution instead.")]
        public static IVsSolution SolutionObject
        {
            // Cached under its own key, SVsObjectSolution, apart from the Solution property's
            // SVsSolution entry, so the two properties may hold different objects.
            get { return GetGlobalService<SVsSolutionObject, IVsSolution>(); }
        }

        public static IVsSolutionPersistence SolutionPersistence
        {
            get { return GetGlobalService<SVsSolutionPersistence, IVsSolutionPersistence>(); }
        }

        public static IVsSQLCLRReferences SqlClrReferences
        {
            get { return GetGlobalService<SVsSQLCLRReferences, IVsSQLCLRReferences>(); }
        }

        public static IVsStartPageDownload StartPageDownload
        {
            get { return GetGlobalService<SVsStartPageDownload, IVsStartPageDownload>(); }
        }

        public static IVsStatusbar StatusBar
        {
            get { return GetGlobalService<SVsStatusbar, IVsStatusbar>(); }
        }

        public static IVsStrongNameKeys StrongNameKeys
        {
            get { return GetGlobalService<SVsStrongNameKeys, IVsStrongNameKeys>(); }
        }

        public static IVsStructuredFileIO StructuredFileIO
        {
            get { return GetGlobalService<SVsStructuredFileIO, IVsStructuredFileIO>(); }
        }

        public static IVsTaskList TaskList
        {
            get { return GetGlobalService<SVsTaskList, IVsTaskList>(); }
        }

        public static IVsTextOut TextOut
        {
            get { return GetGlobalService<SVsTextOut, IVsTextOut>(); }
        }

        public static IVsTextManager TextManager
        {
            // Keyed by VsTextManagerClass rather than an S-prefixed service type. ExpansionManager
            // depends on this property resolving first.
            get { return GetGlobalService<VsTextManagerClass, IVsTextManager>(); }
        }

        public static IVsThreadedWaitDialog ThreadedWaitDialog
        {
            get { return GetGlobalService<SVsThreadedWaitDialog, IVsThreadedWaitDialog>(); }
        }

        public static IVsThreadPool ThreadPool
        {
            get { return GetGlobalService<SVsThreadPool, IVsThreadPool>(); }
        }

        public static IVsToolbox Toolbox
        {
            get { return GetGlobalService<SVsToolbox, IVsToolbox>(); }
        }

        public static IVsToolboxDataProvider ToolboxActiveXDataProvider
        {
            get { return GetGlobalService<SVsToolboxActiveXDataProvider, IVsToolboxDataProvider>(); }
        }

        public static IVsToolboxDataProviderRegistry ToolboxDataProviderRegistry
        {
            get { return GetGlobalService<SVsToolboxDataProviderRegistry, IVsToolboxDataProviderRegistry>(); }
        }

        public static IVsToolsOptions ToolsOptions
        {
            get { return GetGlobalService<SVsToolsOptions, IVsToolsOptions>(); }
        }

        public static IVsTrackProjectDocuments2 TrackProjectDocuments2
        {
            // TrackProjectDocuments2 and TrackProjectDocuments3 share the SVsTrackProjectDocuments
            // key. A cached object serves both only if it implements both interfaces; otherwise
            // each property's lookup overwrites the other's entry.
            get { return GetGlobalService<SVsTrackProjectDocuments, IVsTrackProjectDocuments2>(); }
        }

        public static IVsTrackProjectDocuments3 TrackProjectDocuments3
        {
            get { return GetGlobalService<SVsTrackProjectDocuments, IVsTrackProjectDocuments3>(); }
        }

        public static IVsTrackSelectionEx TrackSelection
        {
            get { return GetGlobalService<SVsTrackSelectionEx, IVsTrackSelectionEx>(); }
        }

        public static IVsUIHierWinClipboardHelper UIHierarchyWindowClipboardHelper
        {
            get { return GetGlobalService<SVsUIHierWinClipboardHelper, IVsUIHierWinClipboardHelper>(); }
        }

        public static IVsUIShell UIShell
        {
            get { return GetGlobalService<SVsUIShell, IVsUIShell>(); }
        }

        public static IVsUIShellDocumentWindowMgr UIShellDocumentWindowManager
        {
            get { return GetGlobalService<SVsUIShellDocumentWindowMgr, IVsUIShellDocumentWindowMgr>(); }
        }

        public static IVsUIShellOpenDocument UIShellOpenDocument
        {
            get { return GetGlobalService<SVsUIShellOpenDocument, IVsUIShellOpenDocument>(); }
        }

        public static IVsUpgradeLogger UpgradeLogger
        {
            get { return GetGlobalService<SVsUpgradeLogger, IVsUpgradeLogger>(); }
        }

        public static IVsWebBrowsingService WebBrowsingService
        {
            get { return GetGlobalService<SVsWebBrowsingService, IVsWebBrowsingService>(); }
        }

        public static IVsWebFavorites WebFavorites
        {
            get { return GetGlobalService<SVsWebFavorites, IVsWebFavorites>(); }
        }

        public static IVsWebPreview WebPreview
        {
            get { return GetGlobalService<SVsWebPreview, IVsWebPreview>(); }
        }

        public static IVsWebURLMRU WebUrlMru
        {
            get { return GetGlobalService<SVsWebURLMRU, IVsWebURLMRU>(); }
        }

        /// <summary>
        /// Null until LookupGlobalService reaches the DTE fallback while the package layer offers
        /// no OLE service provider. Once set, it replaces the package lookup for all later misses,
        /// and its answer is returned even when null.
        /// </summary>
        private static System.IServiceProvider GlobalProvider { get; set; }

        /// <summary>
        /// Returns a cached instance when the weak target is still alive and casts to the requested
        /// interface. Otherwise it resolves the service again. The lock is held only for the cache
        /// read and the cache write, not during the lookup, so a slow COM query does not block
        /// other callers.
        /// </summary>
        public static TServiceInterface GetGlobalService<TServiceClass, TServiceInterface>()
            where TServiceInterface : class
        {
            TServiceInterface retVal;
            lock (_globalServiceCache)
            {
                if (_globalServiceCache.TryGetValue(typeof(TServiceClass), out WeakReference weak))
                {
                    // Target is null once the object has been collected. The 'as' also yields null
                    // when another property stored a different interface under the same key. Both
                    // cases fall through to a fresh lookup.
                    retVal = weak.Target as TServiceInterface;
                    if (!(retVal is null))
                    {
                        return retVal;
                    }
                }
            }

            // Runs outside the lock, so two threads missing at once may both perform the lookup.
            // Each returns its own result, and the later store replaces the earlier one.
            retVal = LookupGlobalService<TServiceClass, TServiceInterface>();
            // Null results are not stored, so a service unavailable now is queried again on the
            // next call. For example, an early call that returns null does not stop a later call
            // from finding the service.
            if (!(retVal is null))
            {
                lock (_globalServiceCache)
                {
                    // The indexer assignment overwrites an existing key. Add would throw when two
                    // racing threads both store the same key.
                    _globalServiceCache[typeof(TServiceClass)] = new WeakReference(retVal);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Tries sources in a fixed order: GlobalProvider if set, then Package.GetGlobalService,
        /// then the running DTE object. It returns null when none supplies the key type as the
        /// requested interface.
        /// </summary>
        private static TServiceInterface LookupGlobalService<TServiceClass, TServiceInterface>()
            where TServiceInterface : class
        {
            // Only COMException is turned into null. Other exceptions, such as an
            // InvalidCastException from the DTE cast below, reach the caller.
            try
            {
                // When the fallback provider is set, its result is final. A null answer here does
                // not fall back to the package layer.
                if (!(GlobalProvider is null))
                {
                    return GlobalProvider.GetService(typeof(TServiceClass)) as TServiceInterface;
                }

                // The 'as' cast means a service object lacking the requested interface is treated
                // the same as a missing service and triggers the DTE fallback.
                TServiceInterface returnService = Package.GetGlobalService(typeof(TServiceClass)) as TServiceInterface;

                // Marshal.GetActiveObject searches the COM Running Object Table by the given
                // ProgID. It throws COMException when nothing is registered, and the catch below
                // turns that into a null result.
                if (returnService is null)
                {
                    // When the standard service isn't available, try to get the DTE object and use the service it
                    // gives us.
                    Microsoft.VisualStudio.OLE.Interop.IServiceProvider otherServiceProvider =
                        Marshal.GetActiveObject("VisualStudio.DTE") as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

                    // This is the key type passed to the fallback provider for every interface
                    // other than DTE.
                    Type classType = typeof(TServiceClass);

                    // If it's the DTE interface, bypass the service provider logic and just return the DTE object.
                    if (typeof(TServiceInterface) == typeof(EnvDTE.DTE))
                    {
                        // The cast goes through object because a generic type parameter cannot be
                        // cast directly from an unrelated interface type. If no active object was
                        // found, or it lacked the OLE provider interface, this returns null.
                        return (TServiceInterface)(object)otherServiceProvider;
                    }

                    // Without a running DTE that exposes the OLE provider interface, returnService
                    // stays null from the package attempt.
                    if (!(otherServiceProvider is null))
                    {
                        // Wraps the OLE provider so it can answer System.IServiceProvider
                        // requests. Kept for all later lookups, as noted on GlobalProvider, only
                        // when the host has no package-level provider of its own.
                        System.IServiceProvider fallbackProvider = new ServiceProvider(otherServiceProvider);
                        // This check runs on every pass through the fallback path. The wrapper
                        // becomes the permanent provider only when the package layer has no OLE
                        // service provider; otherwise it is used for this one request and
                        // discarded.
                        if (Package.GetGlobalService(typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider)) is null)
                        {
                            GlobalProvider = fallbackProvider;
                        }
                        // The service is still requested here even when the wrapper was not
                        // stored, so this call can succeed without changing GlobalProvider.
                        returnService = fallbackProvider.GetService(classType) as TServiceInterface;
                    }
                }

                // This is null when the package lookup failed and the DTE path was unavailable or
                // could not supply the interface.
                return returnService;
            }
            catch (COMException) { return null; }
        }

        /// <summary>
        /// Uses one type as both key and interface. For example,
        /// GetGlobalService&lt;IVsMonitorSelection&gt;() shares the cache entry used by the
        /// MonitorSelection property.
        /// </summary>
        public static TService GetGlobalService<TService>()
            where TService : class
        {
            return GetGlobalService<TService, TService>();
        }

        /// <summary>
        /// Queries only the given provider, with no caching and no fallback. A null provider causes
        /// a NullReferenceException, which is not caught because only COMException maps to null.
        /// </summary>
        public static TServiceInterface GetService<TServiceClass, TServiceInterface>(System.IServiceProvider serviceProvider)
            where TServiceInterface : class
        {
            try
            {
                return serviceProvider.GetService(typeof(TServiceClass)) as TServiceInterface;
            }
            catch (COMException) { return null; }
        }

        /// <summary>
        /// Overload resolution sends this to the System.IServiceProvider two-type overload, because
        /// the argument has that static type.
        /// </summary>
        public static TService GetService<TService>(System.IServiceProvider serviceProvider)
            where TService : class
        {
            return GetService<TService, TService>(serviceProvider);
        }

        public static TServiceInterface GetService<TServiceClass, TServiceInterface>(
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider)
            where TServiceInterface : class
        {
            // A new wrapper is built on every call, and nothing is cached. The wrapper goes to the
            // System.IServiceProvider overload, which keeps the COMException handling.
            return GetService<TServiceClass, TServiceInterface>(new ServiceProvider(serviceProvider));
        }

        /// <summary>
        /// The argument's OLE static type selects the OLE two-type overload, which wraps the
        /// provider before querying it.
        /// </summary>
        public static TService GetService<TService>(Microsoft.VisualStudio.OLE.Interop.IServiceProvider serviceProvider)
            where TService : class
        {
            return GetService<TService, TService>(serviceProvider);
        }
    }
}

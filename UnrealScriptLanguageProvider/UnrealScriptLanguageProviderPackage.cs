/*
 * Registers an editor package with Visual Studio that supplies two language services, a project
 * factory, option and property pages and debug engine objects, all declared through the
 * registration attributes on the class. When the package loads, Initialize adds two menu commands
 * and offers both language services for creation on demand through CreateService. It also
 * registers the project factory, builds the shared license manager and may start an update check.
 * Each language service, once created, registers the package for idle time, and FDoIdle passes
 * every idle tick on to the services that exist. A weak static reference exposes the live package,
 * and Dispose tears down the services, license manager and idle registration in turn.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Policy;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using DebugBase;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using VSLangProj;
using VelraVik.UnrealScriptLanguageProvider.Licensing;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages;
using VelraVik.UnrealScriptLanguageProvider.UcProject;
using VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages;
using DTE = EnvDTE.DTE;
using Microsoft.Win32;
using System.IO;
using VelraVik.UnrealScriptLanguageProvider.IniLanguage;

namespace VelraVik.UnrealScriptLanguageProvider
{
    #region Product Registration

    // The attributes from here to the class declaration are read when the package is registered.
    // They tie file extensions to the two language services, declare option pages, property pages
    // and debug objects, and auto-load the package once a solution exists.
    [PackageRegistration(UseManagedResourcesOnly = true, RegisterUsing = RegistrationMethod.CodeBase)]

    [DefaultRegistryRoot(@"Software\Microsoft\VisualStudio\8.0Exp")]
    [InstalledProductRegistration(true, "#110", "#112", "1.3.0.5", IconResourceID = 400)]
    [ProvideLoadKey("Standard", "1.3", "nFringe", "Pixel Mine, Inc.", 1)]

    #endregion Product Registration
    
    #region Ini Language

    [ProvideService(typeof(IniLanguageService))]

    [ProvideLanguageExtension(typeof(IniLanguageService), ".ini")]
    [ProvideLanguageExtension(typeof(IniLanguageService), ".deu")]
    [ProvideLanguageExtension(typeof(IniLanguageService), ".esn")]
    [ProvideLanguageExtension(typeof(IniLanguageService), ".fra")]
    [ProvideLanguageExtension(typeof(IniLanguageService), ".int")]
    [ProvideLanguageExtension(typeof(IniLanguageService), ".ita")]
    [ProvideLanguageExtension(typeof(IniLanguageService), ".jpn")]

    [ProvideLanguageService(typeof(IniLanguageService), "Properties", 0, 
        RequestStockColors = false,
        EnableCommenting = true, EnableLineNumbers = true, 
        MatchBraces = true, AutoOutlining = true, EnableAsyncCompletion = true)]
    
    #endregion

    #region UnrealScript Language

    [ProvideService(typeof(UcLanguageService))]

    [ProvideLanguageExtension(typeof(UcLanguageService), ".uc")]
    [ProvideLanguageExtension(typeof(UcLanguageService), ".uci")]

    [ProvideLanguageService(typeof(UcLanguageService), "UnrealScript", 0, 
        RequestStockColors = false, 
        EnableCommenting = true,
        EnableFormatSelection = true,
        EnableLineNumbers = true,
        MatchBraces = true, AutoOutlining = true, EnableAsyncCompletion = true,
        CodeSense = true, CodeSenseDelay = 500, ShowDropDownOptions = true,
        ShowCompletion = true, QuickInfo = true, MatchBracesAtCaret = true, ShowMatchingBrace = true, MaxErrorMessages = 20,
        ShowSmartIndent = true,
        DebuggerLanguageExpressionEvaluator = "{21FEEFB5-ACE1-4461-BA7C-6F66457445FD}")]

    [ProvideLanguageCodeExpansion(typeof(UcLanguageService), "UnrealScript", 200, "UnrealScript",
        @"%InstallRoot%\UnrealScript\Snippets\%LCID%\SnippetsIndex.xml",
        SearchPaths = @"%InstallRoot%\UnrealScript\Snippets\%LCID%\UnrealScript;%MyDocs%\Code Snippets\UnrealScript\My Code Snippets\",
        ForceCreateDirs = @"%InstallRoot%\UnrealScript\Snippets\%LCID%\UnrealScript;%MyDocs%\Code Snippets\UnrealScript\My Code Snippets\",
        ShowRoots = false)]

    [ProvideOptionPage(typeof(OptionsPageGeneral), "UnrealScript", "General", 100, 101, true)]
    [ProvideOptionPage(typeof(OptionsPageKeywords), "UnrealScript", "Keywords", 100, 102, true)]
    [ProvideOptionPage(typeof(OptionsPageDebugging), "UnrealScript", "Debugging", 100, 103, true)]

    [ProvideLanguageEditorOptionPage(typeof(AdvancedOptions), "UnrealScript", "", "Advanced", "#203")]

    [ProvideLanguageEditorOptionPage(typeof(IntelliSenseOptions), "UnrealScript", "", "IntelliSense", "#210")]

    [ProvideLanguageEditorToolsOptionCategory("UnrealScript", "Formatting", "#204")]
    [ProvideLanguageEditorOptionPage(typeof(FormattingGeneralOptions), "UnrealScript", "Formatting", "General", "#205")]
    [ProvideLanguageEditorOptionPage(typeof(FormattingIndentationOptions), "UnrealScript", "Formatting", "Indentation", "#206")]
    [ProvideLanguageEditorOptionPage(typeof(FormattingNewLinesOptions), "UnrealScript", "Formatting", "NewLines", "#207")]
    [ProvideLanguageEditorOptionPage(typeof(FormattingSpacingOptions), "UnrealScript", "Formatting", "Spacing", "#208")]
    [ProvideLanguageEditorOptionPage(typeof(FormattingWrappingOptions), "UnrealScript", "Formatting", "Wrapping", "#209")]

    [ProvideProjectFactory(typeof(UcProjectFactory), "UnrealScript",
        @"UnrealScript Project Files (*.ucproj);*.ucproj",
        "ucproj", "ucproj",
        "ProjectTemplates",
        LanguageVsTemplate = "UnrealScript",
        NewProjectRequireNewFolderVsTemplate = false)]

    [ProvideObject(typeof(UcGeneralPropertyPage))]
    [ProvideObject(typeof(UcBuildEventsPropertyPage))]
    [ProvideObject(typeof(UcBuildPropertyPage))]
    [ProvideObject(typeof(UcDebugPropertyPage))]

    [ProvideDebugEngine(typeof(UcDebugEngine),
        "UnrealScript",
        PortSuppliers = new[] { "{708C1ECA-FF48-11D2-904F-00C04FA302A1}", "{7C0AA47D-E3C2-4ced-BF77-98742C70F3EB}" },
        ProgramProvider = "{3D5C0B61-07C6-452b-93C9-B7FA97E7CB10}",
        Attach = true,
        AlwaysLoadProgramProviderLocal = true,
        AlwaysLoadLocal = true,
        AutoSelectPriority = 5,
        Disassembly = true)]

    [ProvideDebugPortSupplier(typeof(UcDebugPortSupplier), "UnrealScriptPortSupplier")]

    [ProvideObject(typeof(UcDebugEngine))]
    [ProvideObject(typeof(UcDebugPortSupplier))]
    [ProvideObject(typeof(UcDebugProgramProvider))]

    [ProvideAutoLoad(UIContextGuids80.SolutionExists)]

    [ProvideMenuResource(1000, 1)]
    [ComVisible(true)]
    [Guid("a9f4d887-b1d8-44b2-8077-0a2a644b0378")]
    #endregion UnrealScript Language

    public sealed class UnrealScriptLanguageProviderPackage : ProjectPackage,
        IVsInstalledProduct, IOleComponent
    {
        #region Singleton pattern

        // A weak reference, so this static field does not keep the package alive. It is set in the
        // constructor and cleared at the start of Dispose.
        static WeakReference _instance;

        // Returns null before construction, after Dispose has cleared the reference, or once the
        // package has been collected, so every caller must check for null.
        internal static UnrealScriptLanguageProviderPackage Instance
        {
            get
            {
                if (_instance == null || !_instance.IsAlive)
                    return null;
                else
                    return (UnrealScriptLanguageProviderPackage)_instance.Target;
            }
        }

        #endregion Singleton pattern

        #region Language services

        // Each service field stays null until CreateService builds that service on the shell's
        // first request. FDoIdle and Dispose both skip a service that is still null.
        private IniLanguageService iniLangService;
        private UcLanguageService ucLangService;

        #endregion Language services

        #region Licensing

        // Assigned in Initialize, so it is null until that runs. It is static and shared by all
        // code in the process.
        internal static LicenseManager LicenseManager { get; private set; }

        #endregion Licensing

        #region Updates

        // Cookie returned by FRegisterComponent. Zero means not registered, which stops
        // RegisterForIdleTime from registering twice and tells Dispose whether there is anything
        // to revoke.
        private uint componentID;
        // Holds the delegate that the licensing command builds on its first click and reuses on
        // every later click.
        private static Action UpdateCheckAction;
        private DebugCommandSolutionListener _dbgCommandListener;

        OleMenuCommand _checkForUpdatesCommand;
        OleMenuCommand _nFringeLicensingCommand;

        // Start time of the most recent update check. Initialize sets it to MinValue so the first
        // check always clears the 500 ms gap.
        DateTime _lastUpdateCheck;

        // Prefers the version recorded in the registry for this install and falls back to assembly
        // metadata. It never returns null, because the fallback always produces a value.
        public static Version ProductVersion
        {
            get
            {
                Version productVersion = null;

                try
                {
                    // The key path is built from fixed strings. The current-user hive is tried
                    // first, then the local-machine hive.
                    string subKey = string.Format(CultureInfo.InvariantCulture, @"Software\{0}\{1}\{2}",
                        "Pixel Mine, Inc.", "nFringe", "1.3");
                    RegistryKey productKey = Registry.CurrentUser.OpenSubKey(subKey);
                    if (productKey == null)
                        productKey = Registry.LocalMachine.OpenSubKey(subKey);

                    if (productKey != null)
                    {
                        string pathToInstallRoot = productKey.GetValue("InstallRoot") as string;

                        // The registry version is used only when this assembly's full path starts
                        // with InstallRoot, compared case-insensitively. A copy loaded from any
                        // other folder therefore reports its own assembly version.
                        if (pathToInstallRoot != null && Path.GetFullPath(typeof(UnrealScriptLanguageProviderPackage).Assembly.Location)
                            .StartsWith(pathToInstallRoot, StringComparison.OrdinalIgnoreCase))
                        {
                            // If ProductVersion is missing or malformed, the Version constructor
                            // throws. The empty catch then leaves productVersion null, which sends
                            // control to the fallback below.
                            productVersion = new Version(productKey.GetValue("ProductVersion") as string);
                        }
                    }
                }
                catch { }

                if (productVersion == null)
                {
                    StrongName assemblyStrongName = typeof(UpdateCheck).Assembly.Evidence.OfType<StrongName>().FirstOrDefault();
                    var assemblyFileVersion = typeof(UpdateCheck).Assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true).FirstOrDefault() as AssemblyFileVersionAttribute;
                    Version strongNameVersion = assemblyStrongName != null ? assemblyStrongName.Version : new Version("0.0.0.0");
                    Version fileVersion = new Version(assemblyFileVersion != null ? assemblyFileVersion.Version : "0.0.0.0");
                    productVersion = strongNameVersion > fileVersion ? strongNameVersion : fileVersion;
                }

                return productVersion;
            }
        }

        #endregion

        #region Options pages

        // Typed wrapper over the base GetDialogPage, which returns the page instance the package
        // keeps for that type. The cast relies on that instance being of type T.
        private T GetDialogPage<T>() where T : DialogPage
        {
            return (T)GetDialogPage(typeof(T));
        }

        public OptionsPageGeneral UcOptionsPageGeneral
        {
            get
            {
                return GetDialogPage<OptionsPageGeneral>();
            }
        }

        public OptionsPageDebugging UcOptionsPageDebugging
        {
            get
            {
                return GetDialogPage<OptionsPageDebugging>();
            }
        }

        public AdvancedOptions AdvancedOptions
        {
            get
            {
                return GetDialogPage<AdvancedOptions>();
            }
        }

        private Formatting _formattingOptions;
        // Created on first access and then reused. It stores no option values itself; each of its
        // properties fetches the current page from the package.
        public Formatting FormattingOptions
        {
            get
            {
                if (_formattingOptions == null)
                {
                    _formattingOptions = new Formatting(this);
                }

                return _formattingOptions;
            }
        }

        // Groups the five formatting pages under one object, so callers can write
        // FormattingOptions.Indentation and similar. Every getter goes back to the package on each
        // call.
        public class Formatting
        {
            private UnrealScriptLanguageProviderPackage _package;

            public Formatting(UnrealScriptLanguageProviderPackage package)
            {
                _package = package;
            }

            public FormattingGeneralOptions General
            {
                get
                {
                    return _package.GetDialogPage<FormattingGeneralOptions>();
                }
            }

            public FormattingIndentationOptions Indentation
            {
                get
                {
                    return _package.GetDialogPage<FormattingIndentationOptions>();
                }
            }

            public FormattingNewLinesOptions NewLines
            {
                get
                {
                    return _package.GetDialogPage<FormattingNewLinesOptions>();
                }
            }

            public FormattingSpacingOptions Spacing
            {
                get
                {
                    return _package.GetDialogPage<FormattingSpacingOptions>();
                }
            }

            public FormattingWrappingOptions Wrapping
            {
                get
                {
                    return _package.GetDialogPage<FormattingWrappingOptions>();
                }
            }
        }

        public IntelliSenseOptions IntelliSenseOptions
        {
            get
            {
                return GetDialogPage<IntelliSenseOptions>();
            }
        }

        #endregion

        #region ProjectPackage Implementation

        // Stores the package in the weak reference before Initialize runs, so Instance returns a
        // value from construction onward.
        public UnrealScriptLanguageProviderPackage()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));

            _instance = new WeakReference(this);
        }

        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            base.Initialize();

            _lastUpdateCheck = DateTime.MinValue;

            // Design mode means the DTE2 service is unavailable. Setup mode means the process was
            // started with /setup, matched case-insensitively. Either one suppresses the startup
            // update check and is passed on to the license manager.
            bool designMode = (VSServices.DTE2 == null);
            bool setupMode = Environment.GetCommandLineArgs().Contains("/setup", StringComparer.OrdinalIgnoreCase);

            try
            {
                // Any exception in this block is swallowed. The menu commands may then be missing,
                // but the services and project factory below are still registered.
                _dbgCommandListener = new DebugCommandSolutionListener(this);

                var menuService = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
                if (menuService != null)
                {
                    // Create the command for the menu item.
                    CommandID checkForUpdatesCommandId = new CommandID(GuidList.guidUnrealScriptLanguageProviderCmdSet, CommandIdList.cmdidCheckForUpdates);
                    // The callback enforces its own 500 ms gap, using the same timestamp as the
                    // startup check.
                    _checkForUpdatesCommand = new OleMenuCommand(CheckForUpdatesCallback, checkForUpdatesCommandId);
                    menuService.AddCommand(_checkForUpdatesCommand);

                    // Create the command for the menu item.
                    CommandID nFringeLicensingCommandId = new CommandID(GuidList.guidUnrealScriptLanguageProviderCmdSet, 0x2004);
                    _nFringeLicensingCommand = new OleMenuCommand(NFringeLicensingCallback, nFringeLicensingCommandId);
                    menuService.AddCommand(_nFringeLicensingCommand);
                }
            }
            catch
            {
            }

            try
            {
                // One callback serves both service types, and CreateService chooses by the
                // requested type. Passing true promotes the services to the shell, so editors
                // outside this package can obtain them.
                ServiceCreatorCallback creator = new ServiceCreatorCallback(CreateService);
                ((IServiceContainer)this).AddService(typeof(IniLanguageService), creator, true);
                ((IServiceContainer)this).AddService(typeof(UcLanguageService), creator, true);

                // Makes .ucproj projects openable through the factory declared in the registration
                // attributes.
                RegisterProjectFactory(new UcProjectFactory(this));

                // The constructor gets true when the run is in design or setup mode. Everything
                // after this call depends on it having succeeded.
                LicenseManager = new LicenseManager(designMode || setupMode);

                // The 500 ms gap since the last check keeps repeated triggers from starting
                // overlapping update checks. Design and setup runs never start one, nor does
                // a user who turned "Check for Updates" off.
                if (!designMode && !setupMode && UcOptionsPageGeneral.CheckForUpdates && DateTime.Now - _lastUpdateCheck >= TimeSpan.FromMilliseconds(500))
                {
                    _lastUpdateCheck = DateTime.Now;
                    UpdateCheck.StartUpdateCheck(true, UcOptionsPageGeneral.IncludeBetaReleases, UcOptionsPageGeneral.IncludeNightlies);
                }
            }
            catch (Exception ex)
            {
                // Any failure in this block is shown with its stack trace instead of being
                // rethrown. Whatever was registered before the failure stays in place.
                MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace,"An exception occurred");
            }
        }

        // When the font-and-color category is cached, adds storage entries only for colorable
        // items that have none yet. Existing entries, including user-changed colors, are left
        // untouched.
        private void CheckColorCache(IEnumerable<IVsColorableItem> colorableItems)
        {
            IVsFontAndColorCacheManager cacheManager = VSServices.FontAndColorCacheManager;
            if (cacheManager == null)
                return;

            Guid fciCategory = GUID_TextEditorFC;
            int isCached;

            // Does nothing when the cache check fails or reports the category as not cached.
            if (ErrorHandler.Succeeded(cacheManager.CheckCache(ref fciCategory, out isCached)) && isCached != 0)
            {
                IVsFontAndColorStorage fcStorage = VSServices.FontAndColorStorage;
                IVsFontAndColorUtilities fcUtils = fcStorage as IVsFontAndColorUtilities;
                if (fcStorage == null || fcUtils == null)
                    return;

                // Opens the category without automatic colors and with change propagation. The
                // finally block closes it even if writing an item throws.
                if (ErrorHandler.Failed(fcStorage.OpenCategory(ref fciCategory, (uint)(__FCSTORAGEFLAGS.FCSF_NOAUTOCOLORS | __FCSTORAGEFLAGS.FCSF_PROPAGATECHANGES))))
                    return;

                try
                {
                    foreach (IVsColorableItem item in colorableItems)
                    {
                        string displayName = null;
                        IVsMergeableUIItem mergeableUIItem = item as IVsMergeableUIItem;
                        if (mergeableUIItem != null)
                            mergeableUIItem.GetCanonicalName(out displayName);

                        // The canonical name from IVsMergeableUIItem is preferred, and the display
                        // name is the fallback. An item that yields neither is skipped.
                        if (string.IsNullOrEmpty(displayName))
                            item.GetDisplayName(out displayName);

                        if (!string.IsNullOrEmpty(displayName))
                        {
                            ColorableItemInfo[] cii = new ColorableItemInfo[1];
                            // A successful GetItem means an entry already exists, so the loop
                            // moves on without overwriting it.
                            if (ErrorHandler.Succeeded(fcStorage.GetItem(displayName, cii)))
                                continue;

                            cii[0] = item.ToColorableItemInfo(fcUtils);
                            fcStorage.SetItem(displayName, cii);
                        }
                    }
                }
                finally
                {
                    fcStorage.CloseCategory();
                }
            }
        }

        // The menu-driven check passes false as its first argument, where the startup check passes
        // true. It shares the 500 ms gap with Initialize through _lastUpdateCheck, so a second
        // click within that window does nothing.
        void CheckForUpdatesCallback(object sender, EventArgs e)
        {
            if (DateTime.Now - _lastUpdateCheck >= TimeSpan.FromMilliseconds(500))
            {
                _lastUpdateCheck = DateTime.Now;
                UpdateCheck.StartUpdateCheck(false, UcOptionsPageGeneral.IncludeBetaReleases, UcOptionsPageGeneral.IncludeNightlies);
            }
        }

        // Runs EnterLicenseInformation through the delegate's BeginInvoke, so the menu click
        // returns at once. The delegate is built on the first click and cached in
        // UpdateCheckAction.
        void NFringeLicensingCallback(object sender, EventArgs e)
        {
            (UpdateCheckAction ?? (UpdateCheckAction = () => LicenseManager.EnterLicenseInformation())).BeginInvoke(null, null);
        }

        // Category passed to the font-and-color cache and storage calls in CheckColorCache. The
        // string constant holds the same GUID text.
        private static readonly Guid GUID_TextEditorFC = new Guid("{A27B4E24-A735-4d1d-B8E7-9716E1E3D8E0}");
        private const string TextEditorGuidString = "{A27B4E24-A735-4d1d-B8E7-9716E1E3D8E0}";
        // CreateService calls this for each service, and the componentID check makes every call
        // after the first do nothing. The flags request both idle and periodic idle callbacks at a
        // 1000 ms interval, which arrive in FDoIdle.
        private void RegisterForIdleTime()
        {
            IOleComponentManager mgr = GetService(typeof(SOleComponentManager)) as IOleComponentManager;
            if ((componentID == 0) && (mgr != null))
            {
                OLECRINFO[] crinfo = new OLECRINFO[1];
                crinfo[0].cbSize = (uint)Marshal.SizeOf(typeof(OLECRINFO));
                crinfo[0].grfcrf = (uint)_OLECRF.olecrfNeedIdleTime |
                                              (uint)_OLECRF.olecrfNeedPeriodicIdleTime;
                crinfo[0].grfcadvf = (uint)_OLECADVF.olecadvfModal |
                                              (uint)_OLECADVF.olecadvfRedrawOff |
                                              (uint)_OLECADVF.olecadvfWarningsOff;
                crinfo[0].uIdleTimeInterval = 1000;
                mgr.FRegisterComponent(this, crinfo, out componentID);
            }
        }

        // The shell calls this on the first request for either promoted service. It builds the
        // service, sites it with this package and registers for idle time. Any other type gets
        // null.
        private object CreateService(IServiceContainer container, Type serviceType)
        {
            if (serviceType == typeof(IniLanguageService))
            {
                iniLangService = new IniLanguageService();
                iniLangService.SetSite(this);
                RegisterForIdleTime();
                return iniLangService;
            }
            else if (serviceType == typeof(UcLanguageService))
            {
                ucLangService = new UcLanguageService();
                ucLangService.SetSite(this);
                RegisterForIdleTime();
                return ucLangService;
            }

            return null;
        }

        // Clears _instance first, so Instance returns null during teardown. The language services
        // and license manager are released only when disposing is true, while the idle
        // registration is revoked on both paths. The finally block makes base.Dispose run even if
        // an earlier step throws.
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Other code that reads Instance from now on sees null rather than a package that
                // is being disposed.
                _instance = null;

                if (disposing)
                {
                    if (iniLangService != null)
                    {
                        iniLangService.Dispose();
                        iniLangService = null;
                    }

                    if (ucLangService != null)
                    {
                        ucLangService.Dispose();
                        ucLangService = null;
                    }

                    if (LicenseManager != null)
                        LicenseManager.Dispose();
                }

                // Revocation happens only when a cookie exists, and the cookie is zeroed afterward
                // so a second Dispose does not revoke it again.
                if (componentID != 0)
                {
                    IOleComponentManager mgr = GetService(typeof(SOleComponentManager)) as IOleComponentManager;
                    if (mgr != null)
                    {
                        mgr.FRevokeComponent(componentID);
                    }

                    componentID = 0;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion

        #region IVsInstalledProduct Members

        // E_NOTIMPL tells the shell there is no splash bitmap; the out value is zeroed to satisfy
        // the interface.
        int IVsInstalledProduct.IdBmpSplash(out uint pIdBmp)
        {
            pIdBmp = 0;
            return VSConstants.E_NOTIMPL;
        }

        // Uses icon resource 401 in design mode and 400 otherwise; 400 matches IconResourceID in
        // the registration attribute.
        int IVsInstalledProduct.IdIcoLogoForAboutbox(out uint pIdIco)
        {
            bool designMode = (VSServices.DTE2 == null);

            pIdIco = (uint)(designMode ? 401 : 400);
            return VSConstants.S_OK;
        }

        int IVsInstalledProduct.OfficialName(out string pbstrName)
        {
            pbstrName = "nFringe : UnrealScript";
            return VSConstants.S_OK;
        }

        int IVsInstalledProduct.ProductDetails(out string pbstrProductDetails)
        {
            pbstrProductDetails = "UnrealScript language module for nFringe";
            pbstrProductDetails += "\r\nVersion " + ProductVersion.ToString(4);
            pbstrProductDetails += "\r\nCopyright Example Studio, Inc. All rights reserved.";
            return VSConstants.S_OK;
        }

        // Reports the same four-part version that ProductDetails prints.
        int IVsInstalledProduct.ProductID(out string pbstrPID)
        {
            pbstrPID = ProductVersion.ToString(4);
            return VSConstants.S_OK;
        }

        #endregion

        #region IOleComponent Members

        // Returning 1 lets any modal message loop continue.
        int IOleComponent.FContinueMessageLoop(uint uReason, IntPtr pvLoopData, MSG[] pMsgPeeked)
        {
            return 1;
        }

        // Passes each idle call to whichever language services have been created. The periodic
        // flag is reduced to a bool, so a periodic tick gives true and any other idle call gives
        // false.
        int IOleComponent.FDoIdle(uint grfidlef)
        {
            if (iniLangService != null)
                iniLangService.OnIdle((grfidlef & (uint)_OLEIDLEF.oleidlefPeriodic) != 0);

            if (ucLangService != null)
                ucLangService.OnIdle((grfidlef & (uint)_OLEIDLEF.oleidlefPeriodic) != 0);

            return VSConstants.S_OK;
        }

        // Returning 0 means no message is consumed here, so normal translation continues.
        int IOleComponent.FPreTranslateMessage(MSG[] pMsg)
        {
            return 0;
        }

        // Returning 1 agrees to shutdown without prompting or objecting.
        int IOleComponent.FQueryTerminate(int fPromptUser)
        {
            return 1;
        }

        int IOleComponent.FReserved1(uint dwReserved, uint message, IntPtr wParam, IntPtr lParam)
        {
            return 1;
        }

        // The component has no window of its own to report.
        IntPtr IOleComponent.HwndGetWindow(uint dwWhich, uint dwReserved)
        {
            return IntPtr.Zero;
        }

        // Activation, state and termination notices need no action here; these empty bodies only
        // satisfy IOleComponent.
        void IOleComponent.OnActivationChange(IOleComponent pic, int fSameComponent, OLECRINFO[] pcrinfo, int fHostIsActivating, OLECHOSTINFO[] pchostinfo, uint dwReserved)
        {
        }

        void IOleComponent.OnAppActivate(int fActive, uint dwOtherThreadID)
        {
        }

        void IOleComponent.OnEnterState(uint uStateID, int fEnter)
        {
        }

        void IOleComponent.OnLoseActivation()
        {
        }

        void IOleComponent.Terminate()
        {
        }
        #endregion
    }
}

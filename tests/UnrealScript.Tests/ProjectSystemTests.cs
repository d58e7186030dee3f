/*
 * Exercises the UnrealScript project node on a fresh temporary copy of the example project. The
 * constructor copies the sources, project file and build targets into a per-instance folder, and
 * Dispose deletes that folder. Open loads a node from the copy on a service provider that answers
 * nothing, and Walk and ItemId read the tree back through IVsHierarchy the way the host does. Each
 * test changes items or property pages, saves, then opens a second node from the saved file to
 * check what persisted. The launch test also swaps a licence manager and a fake shell debugger
 * into private static members, and removes the debugger entry again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio.Utility;
using UnrealScript.Tests.Antlr;
using VelraVik.UnrealScriptLanguageProvider;
using VelraVik.UnrealScriptLanguageProvider.Licensing;
using VelraVik.UnrealScriptLanguageProvider.UcProject;
using VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages;
using Xunit;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace UnrealScript.Tests {
    // The project system (UcProject, its UcFileNode, stubs/ProjectBase) on a copy of example/Example.ucproj.
    // UcProjectFactory.CreateProject sites the node on VSServices.OleServiceProvider, which needs WPF under Mono
    // (README); each test starts where the factory goes on: a project node, sited on the test's (empty)
    // services and loaded from the file, as ProjectFactory.CreateProject does. The licence test shares
    // UpdateSettings.Default with PackageTests, hence the collection.
    [Collection("UpdateSettings")]
    public class ProjectSystemTests : IDisposable {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder under the
        /// temp path and never touches another test's copy. The GUID's "N" format gives 32 hex
        /// digits with no dashes.
        /// </summary>
        readonly string _root = Path.Combine(Path.GetTempPath(), "ProjectSystemTests-" + Guid.NewGuid().ToString("N"));
        readonly string _projectFile;

        public ProjectSystemTests() {
            // Climbs from the test binaries' folder until it finds one holding UnrealScript.sln.
            // If none exists, Path.GetDirectoryName returns null at the root, and Path.Combine
            // then throws in the constructor.
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "UnrealScript.sln")))
                repo = Path.GetDirectoryName(repo);
            // Only example/Src is copied as a tree; the project file alone is copied beside it.
            CopyTree(Path.Combine(repo, "example", "Src"), Path.Combine(_root, "example", "Src"));
            _projectFile = Path.Combine(_root, "example", "Example.ucproj");
            File.Copy(Path.Combine(repo, "example", "Example.ucproj"), _projectFile);
            // Keeps UnrealScript.targets at the same place relative to the copied project file as
            // in the repository, so a path from the project to it resolves the same way.
            Directory.CreateDirectory(Path.Combine(_root, "UnrealScript.Build.Tasks"));
            File.Copy(Path.Combine(repo, "UnrealScript.Build.Tasks", "UnrealScript.targets"), Path.Combine(_root, "UnrealScript.Build.Tasks", "UnrealScript.targets"));
        }

        public void Dispose() {
            // The recursive delete also removes the .user file and any files the test wrote beside
            // the copy.
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// Copies depth-first: this level's files first, then each subdirectory by recursion into
        /// the matching path under the target.
        /// </summary>
        static void CopyTree(string from, string to) {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string directory in Directory.GetDirectories(from))
                CopyTree(directory, Path.Combine(to, Path.GetFileName(directory)));
        }

        /// <summary>
        /// The OLE QueryService answers E_NOINTERFACE with a null pointer, and the managed
        /// GetService returns null, so every service the node looks up while siting and loading is
        /// absent.
        /// </summary>
        sealed class NoServices : IOleServiceProvider, IServiceProvider {
            public int QueryService(ref Guid service, ref Guid iid, out IntPtr result) { result = IntPtr.Zero; return VSConstants.E_NOINTERFACE; }
            public object GetService(Type serviceType) { return null; }
        }

        UcProjectNode Open() {
            // The node keeps nothing of its package; none is made here, since a package instance would become
            // UnrealScriptLanguageProviderPackage.Instance for the other test classes.
            var project = new UcProjectNode(null);
            // Sited before Load, as the factory does, so anything the node asks of its site while
            // loading reaches NoServices.
            project.SetSite(new NoServices());
            Guid iid = VSConstants.IID_IUnknown;
            int canceled;
            // The returned status and the canceled flag are not checked, so a failed load shows up
            // only as a later assertion failure.
            project.Load(_projectFile, null, null, 0, ref iid, out canceled);
            return project;
        }

        // The path of names from the root to each item, as the host walks it through IVsHierarchy.
        static string[] Walk(IVsHierarchy hierarchy) {
            var paths = new System.Collections.Generic.List<string>();
            // Declared as null first so the lambda can refer to itself for the recursion.
            Action<uint, string> walk = null;
            walk = (item, path) => {
                object child, name;
                // Walks the children as a linked list: FirstChild gives the first id and
                // NextSibling the next, until VSITEMID_NIL. Each property comes back boxed and is
                // unboxed to uint.
                for (hierarchy.GetProperty(item, (int)__VSHPROPID.VSHPROPID_FirstChild, out child); (uint)child != VSConstants.VSITEMID_NIL;
                     hierarchy.GetProperty((uint)child, (int)__VSHPROPID.VSHPROPID_NextSibling, out child)) {
                    hierarchy.GetProperty((uint)child, (int)__VSHPROPID.VSHPROPID_Name, out name);
                    // The parent's path is added before its children are visited, so "Src" comes
                    // before "Src/ExampleCore". Names are joined with '/' whatever the platform's
                    // separator.
                    paths.Add(path + name);
                    walk((uint)child, path + name + "/");
                }
            };
            // The root itself is never added, only the items below it.
            walk(VSConstants.VSITEMID_ROOT, "");
            return paths.ToArray();
        }

        /// <summary>
        /// Maps a full disk path to an item id, asserting S_OK so that a missing item fails here
        /// rather than through a bad id later.
        /// </summary>
        static uint ItemId(IVsHierarchy hierarchy, string path) {
            uint id;
            Assert.Equal(VSConstants.S_OK, hierarchy.ParseCanonicalName(path, out id));
            return id;
        }

        [Fact]
        public void TheExampleOpensWithItsClassesUnderTheirPackagesAndAddedFilesAreSaved() {
            UcProjectNode project = Open();
            // Snapshot taken before any change; its length is compared with the reloaded tree at
            // the end.
            string[] items = Walk(project);
            Assert.Contains("Src/ExampleCore/Classes/ExampleMath.uc", items);
            Assert.Contains("Src/ExampleCore/Classes/ExampleCounter.uc", items);
            Assert.Contains("Src/ExampleGame/Classes/ExampleRound.uc", items);

            // The template and the ini are written outside the example folder. CLONEFILE creates
            // ExampleNew.uc in Classes from the template, while OPENFILE adds the existing ini.
            string template = Path.Combine(_root, "Class.uc");
            File.WriteAllText(template, "class ExampleNew extends Object;\n");
            string config = Path.Combine(_root, "Example.ini");
            File.WriteAllText(config, "[Example.ExampleNew]\n");
            var result = new VSADDRESULT[1];
            // A folder's canonical name ends with a directory separator, so one is appended to the
            // full path.
            uint classes = ItemId(project, Path.Combine(_root, "example", "Src", "ExampleCore", "Classes") + Path.DirectorySeparatorChar);
            // The count of 1 matches the one-element file array; IntPtr.Zero passes no dialog
            // owner.
            Assert.Equal(VSConstants.S_OK, project.AddItem(classes, VSADDITEMOPERATION.VSADDITEMOP_CLONEFILE, "ExampleNew.uc", 1, new[] { template }, IntPtr.Zero, result));
            Assert.Equal(VSConstants.S_OK, project.AddItem(VSConstants.VSITEMID_ROOT, VSADDITEMOPERATION.VSADDITEMOP_OPENFILE, null, 1, new[] { config }, IntPtr.Zero, result));
            int dirty;
            project.IsDirty(out dirty);
            // Adding the two items must mark the project dirty. Save with a null name writes to
            // the file the node was loaded from.
            Assert.Equal(1, dirty);
            Assert.Equal(VSConstants.S_OK, project.Save(null, 1, 0));

            // Project items sit in the MSBuild 2003 namespace, so the element name must carry it
            // to match.
            XNamespace msbuild = "http://schemas.microsoft.com/developer/msbuild/2003";
            Assert.Contains(XDocument.Load(_projectFile).Descendants(msbuild + "Config"), item => (string)item.Attribute("Include") == "Example.ini");
            // A second node loaded from the saved file must show both new items. The count grows
            // by exactly two, so nothing else was added or lost.
            string[] reloaded = Walk(Open());
            Assert.Contains("Src/ExampleCore/Classes/ExampleNew.uc", reloaded);
            Assert.Contains("Example.ini", reloaded);
            Assert.Equal(items.Length + 2, reloaded.Length);
        }

        [Fact]
        public void AFileOfAWildcardIsOnlyDeletedFromDiskWhileAListedFileCanBeRemoved() {
            UcProjectNode project = Open();
            string math = Path.Combine(_root, "example", "Src", "ExampleCore", "Classes", "ExampleMath.uc");
            uint mathId = ItemId(project, math);
            int canDelete;
            // Removing a wildcard file from the project alone is refused: QueryDeleteItem reports
            // 0 and DeleteItem returns E_FAIL. Deleting from storage succeeds and removes the file
            // itself.
            project.QueryDeleteItem((uint)__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject, mathId, out canDelete);
            Assert.Equal(0, canDelete);
            Assert.Equal(VSConstants.E_FAIL, project.DeleteItem((uint)__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject, mathId));
            Assert.Equal(VSConstants.S_OK, project.DeleteItem((uint)__VSDELETEITEMOPERATION.DELITEMOP_DeleteFromStorage, mathId));
            Assert.False(File.Exists(math));

            string config = Path.Combine(_root, "example", "Example.ini");
            File.WriteAllText(config, "[Example]\n");
            project.AddItem(VSConstants.VSITEMID_ROOT, VSADDITEMOPERATION.VSADDITEMOP_OPENFILE, null, 1, new[] { config }, IntPtr.Zero, new VSADDRESULT[1]);
            // A listed item, unlike a wildcard file, can be removed from the project, and its file
            // stays on disk.
            Assert.Equal(VSConstants.S_OK, project.DeleteItem((uint)__VSDELETEITEMOPERATION.DELITEMOP_RemoveFromProject, ItemId(project, config)));
            project.Save(null, 1, 0);

            string saved = File.ReadAllText(_projectFile);
            // The wildcard survives the save, so the remaining classes are still matched, and the
            // removed ini no longer appears anywhere in the text.
            Assert.Contains("Src/ExampleCore/Classes/*.uc", saved);
            Assert.DoesNotContain("Example.ini", saved);
            Assert.True(File.Exists(config));
            // After reload, ExampleMath.uc is gone because the wildcard finds no file for it,
            // while its siblings remain.
            string[] items = Walk(Open());
            Assert.DoesNotContain("Src/ExampleCore/Classes/ExampleMath.uc", items);
            Assert.Contains("Src/ExampleCore/Classes/ExampleCounter.uc", items);
        }

        [DisplayFact]
        public void TheDebugPageSettingsMakeTheGameCommandLineAndOnlyARunWithoutTheDebuggerPassesTheLicence() {
            // The file is empty; the launch below goes to a fake debugger, which never runs it.
            string game = Path.Combine(_root, "Binaries", "Game.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(game));
            File.WriteAllText(game, "");
            UcProjectNode project = Open();
            var config = (UcProjectConfig)project.ConfigProvider.GetProjectConfiguration("Debug");

            var page = new UcDebugPropertyPage();
            UcDebugPropertyPagePanel panel = page.PropertyPagePanel;
            // SetObjects binds the page to the Debug configuration before the panel is edited, so
            // the edits make the page dirty.
            page.SetObjects(1, new object[] { config });
            // Relative to the project folder _root/example, "..\Binaries\Game.exe" reaches
            // _root/Binaries/Game.exe. The preview later shows it quoted and made full.
            panel.StartExecutable = Path.Combine("..", "Binaries", "Game.exe");
            panel.LoadMapAtStartup = true;
            panel.StartupMap = "DM-Example";
            panel.NoSound = true;
            panel.ForceWindowed = true;
            panel.WindowWidth = 800;
            panel.WindowHeight = 600;
            Assert.True(page.IsDirty);
            Assert.Equal(VSConstants.S_OK, page.Apply());
            project.Save(null, 1, 0);
            // The debug settings are written to the per-user Example.ucproj.user file next to the
            // project file.
            Assert.Contains("<NoSound>true</NoSound>", File.ReadAllText(_projectFile + ".user"));

            // A new project reads the user file back; -vadebug comes from the project file's DebugSymbols.
            UcProjectNode reopened = Open();
            var reopenedConfig = (UcProjectConfig)reopened.ConfigProvider.GetProjectConfiguration("Debug");
            var preview = new UcDebugPropertyPage();
            UcDebugPropertyPagePanel previewPanel = preview.PropertyPagePanel;
            preview.SetObjects(1, new object[] { reopenedConfig });
            // Traced from the values set above: the quoted full path, the map, -vadebug, -nosound,
            // -windowed, then 800 and 600 as -resx and -resy.
            Assert.Equal("\"" + Path.GetFullPath(game) + "\" DM-Example -vadebug -nosound -windowed -resx=800 -resy=600", previewPanel.CommandLine);
            // A log file with a space in its path stays one argument, in the preview and in the launch below.
            previewPanel.LogToFile = true;
            previewPanel.LogFileName = "My Logs/run.log";
            Assert.EndsWith(" -log=\"My Logs/run.log\"", previewPanel.CommandLine);
            // Applied so that the launch below reads the log settings from the configuration.
            preview.Apply();

            // Saves an empty licence list into the shared UpdateSettings.Default. A new
            // LicenseManager is then set on the package's non-public static property, so the
            // launch check reads this manager.
            UpdateSettings.Default.Licenses = new StringCollection();
            UpdateSettings.Default.Save();
            var licences = new LicenseManager(true);
            typeof(UnrealScriptLanguageProviderPackage).GetProperty("LicenseManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, licences);
            int canLaunch;
            // With no licences, a run without the debugger is allowed; the flag 0 near the end
            // asks for a debugging launch, which is refused.
            reopenedConfig.QueryDebugLaunch((uint)__VSDBGLAUNCHFLAGS.DBGLAUNCH_NoDebug, out canLaunch);
            Assert.Equal(1, canLaunch);
            // VSServices keeps global services in a private static map from service type to weak
            // reference. Putting the fake under SVsShellDebugger makes a lookup through that cache
            // return it.
            var services = (Dictionary<Type, WeakReference>)typeof(VSServices).GetField("_globalServiceCache", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var debugger = new Fake(typeof(IVsDebugger2));
            string arguments = null;
            debugger.Handlers["LaunchDebugTargets2"] = args => {
                // The second argument points to the launch info. The handler reads its bstrArg
                // field at the marshalled offset, so the test sees the exact argument string
                // DebugLaunch built.
                arguments = Marshal.PtrToStringBSTR(Marshal.ReadIntPtr((IntPtr)args[1], (int)Marshal.OffsetOf(typeof(VsDebugTargetInfo2), "bstrArg")));
                return VSConstants.S_OK;
            };
            // Kept in a local because the cache holds only a weak reference; GC.KeepAlive in the
            // finally keeps the proxy reachable until the launch returns.
            object shellDebugger = debugger.GetTransparentProxy();
            services[typeof(SVsShellDebugger)] = new WeakReference(shellDebugger);
            try {
                Assert.Equal(VSConstants.S_OK, reopenedConfig.DebugLaunch((uint)__VSDBGLAUNCHFLAGS.DBGLAUNCH_NoDebug));
            } finally {
                // The entry is removed whatever the outcome, so later tests don't find the fake in
                // the shared cache.
                services.Remove(typeof(SVsShellDebugger));
                GC.KeepAlive(shellDebugger);
            }
            // The launched arguments end with the same quoted log path the preview showed.
            Assert.EndsWith(" -log=\"My Logs/run.log\"", arguments);
            reopenedConfig.QueryDebugLaunch(0, out canLaunch);
            Assert.Equal(0, canLaunch);
        }

        [DisplayFact]
        public void TheGeneralAndBuildPagesBindTheProjectFileAndWriteWhereTheScannerAndTheDebugPageRead() {
            UcProjectNode project = Open();
            // The general page binds to the project node itself, while the build and build-event
            // pages bind to the Debug configuration.
            var config = project.ConfigProvider.GetProjectConfiguration("Debug");

            var general = new UcGeneralPropertyPage();
            UcGeneralPropertyPagePanel generalPanel = general.PropertyPagePanel;
            general.SetObjects(1, new object[] { project });
            Assert.Equal(".upk;.udk", generalPanel.PackageExtensions);
            generalPanel.PackageExtensions = ".upk";
            general.Apply();
            // The narrowed list is stored as the PackageExtensions project property.
            Assert.Equal(".upk", project.GetProjectProperty("PackageExtensions"));

            var build = new UcBuildPropertyPage();
            UcBuildPropertyPagePanel buildPanel = build.PropertyPagePanel;
            build.SetObjects(1, new object[] { config });
            // The example's Debug configuration starts in debug mode. Turning it off must remove
            // -vadebug from the debug page's command line once it is saved.
            Assert.True(buildPanel.DebugMode);
            buildPanel.DebugMode = false;
            build.Apply();

            var events = new UcBuildEventsPropertyPage();
            UcBuildEventsPropertyPagePanel eventsPanel = events.PropertyPagePanel;
            events.SetObjects(1, new object[] { config });
            eventsPanel.PostBuildEvent = "echo built";
            events.Apply();
            // One save writes all three pages' changes; the post-build event must appear as
            // exactly one PostBuildEvent element.
            project.Save(null, 1, 0);

            XNamespace msbuild = "http://schemas.microsoft.com/developer/msbuild/2003";
            XDocument saved = XDocument.Load(_projectFile);
            Assert.Equal("echo built", (string)saved.Descendants(msbuild + "PostBuildEvent").Single());
            var debug = new UcDebugPropertyPage();
            UcDebugPropertyPagePanel debugPanel = debug.PropertyPagePanel;
            // Bound to the configuration of a fresh node loaded from the saved file, so -vadebug
            // is absent only if the build page's change reached disk.
            debug.SetObjects(1, new object[] { Open().ConfigProvider.GetProjectConfiguration("Debug") });
            Assert.DoesNotContain("-vadebug", debugPanel.CommandLine);
            // The designer's constructor has no page, and so no project to read -vadebug from.
            using (var designed = new UcDebugPropertyPagePanel())
                Assert.DoesNotContain("-vadebug", designed.CommandLine);
        }
    }

    // WinForms under Mono needs an X display: these tests run under xvfb-run and are skipped without one.
    sealed class DisplayFactAttribute : FactAttribute {
        public DisplayFactAttribute() {
            // Skips only on Unix with no DISPLAY set; elsewhere these run as plain facts.
            if (Environment.OSVersion.Platform == PlatformID.Unix && String.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                Skip = "needs an X display (run under xvfb-run -a)";
        }
    }
}

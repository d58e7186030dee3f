/*
 * Tests the Ucc MSBuild task in two ways. It runs dotnet msbuild on the example projects in the
 * repository, and it calls Execute directly against a temporary source tree whose ucc is a shell
 * script that only prints prepared lines. CreateTree must run before CreateTask, because
 * CreateTask points the task at that tree's tool/ucc and Src folders. Engine collects what the
 * task logs, so the tests can compare errors and warnings exactly. GeneratedFiles shows which
 * package files the task took from the printed output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Build.Framework;
using UnrealScript.Build.Tasks;
using Xunit;

namespace UnrealScript.Tests
{
    public class BuildTasksTests
    {
        // The build engine MSBuild would hand the task: keeps what the task logs.
        class Engine : IBuildEngine
        {
            /// <summary>
            /// Adds are locked so that log calls from several threads cannot interleave on a list.
            /// The tests read both lists only after Execute has returned.
            /// </summary>
            public readonly List<BuildErrorEventArgs> Errors = new List<BuildErrorEventArgs>();
            public readonly List<BuildWarningEventArgs> Warnings = new List<BuildWarningEventArgs>();
            public void LogErrorEvent(BuildErrorEventArgs e) { lock (Errors) Errors.Add(e); }
            public void LogWarningEvent(BuildWarningEventArgs e) { lock (Warnings) Warnings.Add(e); }
            /// <summary>
            /// Messages and custom events are dropped, since only errors and warnings are checked
            /// here.
            /// </summary>
            public void LogMessageEvent(BuildMessageEventArgs e) { }
            public void LogCustomEvent(CustomBuildEventArgs e) { }
            /// <summary>
            /// Nested project builds are refused by returning false.
            /// </summary>
            public bool BuildProjectFile(string projectFileName, string[] targetNames, IDictionary globalProperties, IDictionary targetOutputs) { return false; }
            public bool ContinueOnError { get { return false; } }
            public int LineNumberOfTaskNode { get { return 0; } }
            public int ColumnNumberOfTaskNode { get { return 0; } }
            /// <summary>
            /// A fixed project file name is reported, and no test checks it.
            /// </summary>
            public string ProjectFileOfTaskNode { get { return "test.ucproj"; } }
        }

        // A source base <dir>/Src with Pkg/Classes/A.uc, and a compiler script <dir>/tool/ucc that prints the given lines.
        static string CreateTree(params string[] compilerOutput)
        {
            // A GUID in the N format (32 hex digits, no dashes) gives each call its own folder, so
            // tests running in parallel never share a tree.
            string dir = Path.Combine(Path.GetTempPath(), "ucc-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Src/Pkg/Classes"));
            File.WriteAllText(Path.Combine(dir, "Src/Pkg/Classes/A.uc"), "class A extends Object;\n");
            Directory.CreateDirectory(Path.Combine(dir, "tool"));
            // Each prepared line becomes one line of out.txt, which the script prints unchanged.
            File.WriteAllLines(Path.Combine(dir, "tool/out.txt"), compilerOutput);
            // The script finds out.txt through the dirname of $0, so it prints the same lines
            // whatever working directory the task starts it in.
            File.WriteAllText(Path.Combine(dir, "tool/ucc"), "#!/bin/sh\ncat \"$(dirname \"$0\")/out.txt\"\n");
            // Waiting for chmod makes the script executable before the task tries to start it.
            // This step needs sh and chmod, so these tests assume a Unix-like system.
            Process.Start("chmod", "+x " + Path.Combine(dir, "tool/ucc")).WaitForExit();
            return dir;
        }

        /// <summary>
        /// Builds a task wired to the tree. With no sources given it compiles the single A.uc that
        /// CreateTree wrote; otherwise it compiles exactly the given paths, which need not exist.
        /// </summary>
        static Ucc CreateTask(Engine engine, string dir, params string[] sources)
        {
            return new Ucc
            {
                BuildEngine = engine,
                UccToolLocation = Path.Combine(dir, "tool/ucc"),
                OutputPath = "../Script",
                SourceCodeBasePath = Path.Combine(dir, "Src"),
                SourceCodeFiles = sources.Length > 0 ? sources : new[] { Path.Combine(dir, "Src/Pkg/Classes/A.uc") },
            };
        }

        /// <summary>
        /// Climbs from the test binary's folder one parent at a time until it finds a folder
        /// holding UnrealScript.sln. That folder is the root the example projects are resolved
        /// against.
        /// </summary>
        static string RepositoryRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "UnrealScript.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        /// <summary>
        /// Runs dotnet msbuild in the repository root and returns its exit code, with standard
        /// output in output. The -nr:false switch turns off node reuse, so no MSBuild worker
        /// processes stay behind. Output is read to the end before WaitForExit, because a child
        /// that fills the redirected pipe would block and never exit.
        /// </summary>
        static int Msbuild(string root, string arguments, out string output)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "msbuild -nologo -nr:false " + arguments)
            {
                WorkingDirectory = root,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            using (Process process = Process.Start(info))
            {
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void ExampleProjectBuildsWithTheStandInCompilerAndBrokenOneReportsFileAndLine()
        {
            string root = RepositoryRoot();
            string core = Path.Combine(root, "example/Script/ExampleCore.u");
            string output;

            // Each assert carries the build output as its message, so a failure shows what msbuild
            // printed.
            Assert.True(Msbuild(root, "example/Example.ucproj", out output) == 0, output);
            Assert.True(File.Exists(core), output);
            Assert.True(File.Exists(Path.Combine(root, "example/Script/ExampleGame.u")), output);
            // The task must report its main output in the form Example -> followed by the full
            // path of ExampleCore.u.
            Assert.Contains("Example -> " + core, output);

            Assert.True(Msbuild(root, "example/Example.ucproj -t:Clean", out output) == 0, output);
            // Clean must delete the package the build produced.
            Assert.False(File.Exists(core), output);

            // The broken project must fail, and its error must use the canonical file(line-line):
            // error form with the full source path.
            Assert.NotEqual(0, Msbuild(root, "example/Broken.ucproj", out output));
            Assert.Contains(Path.Combine(root, "example/Src/ExampleBroken/Classes/ExampleBrokenRound.uc") + "(5-5): error : '{' is not closed", output);
            // Cleans the broken project's outputs; the exit code is not checked.
            Msbuild(root, "example/Broken.ucproj -t:Clean", out output);
        }

        [Fact]
        public void CompilerOutputBecomesErrorsWarningsAndGeneratedFiles()
        {
            // The lines cover a warning, an error whose word Error has no comma after it, two
            // errors that name no file, a successful save, and an error repeated after the
            // Warning/Error Summary heading, which must not be reported a second time.
            string dir = CreateTree(
                "make",
                "/elsewhere/Pkg/Classes/A.uc(7) : Warning, 'Unused' : unreferenced local variable",
                "/elsewhere/Other.uc(9) : Error no comma here",
                "Error, Superclass Actor2 of class A not found",
                "Error, Error saving '/game/Script/Pkg.u'",
                "Scripts successfully compiled - saving package 'out/Pkg.u'",
                "Warning/Error Summary",
                "/elsewhere/Pkg/Classes/A.uc(7) : Error, repeated in the summary");
            Engine engine = new Engine();
            Ucc task = CreateTask(engine, dir);

            Assert.False(task.Execute());

            // The warning's path /elsewhere/Pkg/Classes/A.uc is mapped onto the source base
            // because its Pkg/Classes/A.uc tail matches a file there. The leading "Warning, " is
            // cut from the message.
            BuildWarningEventArgs warning = Assert.Single(engine.Warnings);
            Assert.Equal(Path.Combine(dir, "Src/Pkg/Classes/A.uc"), warning.File);
            Assert.Equal(7, warning.LineNumber);
            Assert.Equal("'Unused' : unreferenced local variable", warning.Message);
            Assert.Equal(new[] { "/elsewhere/Other.uc:9:Error no comma here", "UCC:0:Superclass Actor2 of class A not found", "UCC:0:Error saving '/game/Script/Pkg.u', (Is the game running?)" },
                engine.Errors.Select(e => e.File + ":" + e.LineNumber + ":" + e.Message));
            // The saved package path out/Pkg.u is relative and is resolved against the folder
            // holding the compiler, giving tool/out/Pkg.u.
            Assert.Equal(new[] { Path.Combine(dir, "tool/out/Pkg.u") }, task.GeneratedFiles);
        }

        [Fact]
        public void BadInputsFailBeforeTheCompilerRuns()
        {
            // If the script ran, its one line would log an extra error, so the exact error lists
            // below show that validation stopped the task first.
            string dir = CreateTree("Error, the compiler ran");

            Engine engine = new Engine();
            Ucc task = CreateTask(engine, dir);
            // A tool path that exists nowhere yields only the could-not-find error.
            task.UccToolLocation = "missing-ucc";
            Assert.False(task.Execute());
            Assert.Equal(new[] { "Could not find the UnrealScript compiler." }, engine.Errors.Select(e => e.Message));

            engine = new Engine();
            // A listed source file that does not exist is reported by its full path.
            Assert.False(CreateTask(engine, dir, Path.Combine(dir, "Src/Pkg/Classes/Missing.uc")).Execute());
            Assert.Equal(new[] { "Script file could not be found: '" + Path.Combine(dir, "Src/Pkg/Classes/Missing.uc") + "'" }, engine.Errors.Select(e => e.Message));

            // A sibling folder that only starts like the base is outside it, and a file directly in the base has no package.
            Directory.CreateDirectory(Path.Combine(dir, "SrcX/Pkg/Classes"));
            File.WriteAllText(Path.Combine(dir, "SrcX/Pkg/Classes/B.uc"), "class B extends Object;\n");
            File.WriteAllText(Path.Combine(dir, "Src/C.uc"), "class C extends Object;\n");
            engine = new Engine();
            Assert.False(CreateTask(engine, dir, Path.Combine(dir, "SrcX/Pkg/Classes/B.uc"), Path.Combine(dir, "Src/C.uc")).Execute());
            // Both files are warned about: B.uc lies in SrcX, not under Src, and C.uc sits
            // directly in Src with no package folder. With no package left, the task fails with
            // exactly one error.
            Assert.Equal(2, engine.Warnings.Count(w => w.Message.StartsWith("Could not identify package name")));
            Assert.Equal(new[] { "No packages were specified to build." }, engine.Errors.Select(e => e.Message));
        }
    }
}

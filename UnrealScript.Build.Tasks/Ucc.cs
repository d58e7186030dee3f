using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Build.Framework;

namespace UnrealScript.Build.Tasks
{
    /// <summary>
    /// Used for executing the Unreal Script Compiler.
    /// </summary>
    public class Ucc : Microsoft.Build.Utilities.Task
    {
        /// <summary>
        /// The folder containing the UCC executable.
        /// </summary>
        [Required]
        public string UccToolLocation { get; set; }

        /// <summary>
        /// The output directory. Will be created if it does not already exist.
        /// </summary>
        [Required]
        public string OutputPath { get; set; }

        /// <summary>
        /// Use False for Ship or True for Debug.
        /// True means that the UnrealScript debugging flags (such as TRACE) will be enabled during compilation.
        /// </summary>
        [Required]
        public bool Debug { get; set; }

        /// <summary>
        /// UE3 has code that is commented out for Ship build types. Use this flag to enable that code to be compiled into the final output.
        /// </summary>
        [Required]
        public bool UseUnpublished { get; set; }

        /// <summary>
        /// Indicates whether to perform a full compile or incremental compile.
        /// Use False to let UCC/UE3 sort out changed files (clean build, etc.)
        /// Use True to do a complete compile of all files in the specified <see cref="SourceCodeBasePath"/>.
        /// </summary>
        [Required]
        public bool FullBuild { get; set; }

        /// <summary>
        /// Arguments to append to the UCC command line.
        /// </summary>
        public string ExtraArguments { get; set; }

        /// <summary>
        /// The UnrealScript files that will be compiled.
        /// </summary>
        [Required]
        public string[] SourceCodeFiles { get; set; }
        
        /// <summary>
        /// The root folder of your source code. An example is "..\Runtime\Src"
        /// </summary>
        [Required]
        public string SourceCodeBasePath { get; set; }

        /// <summary>
        /// UCC only looks at files in the root Classes folder. Nested files are not compiled.
        /// </summary>
        [Required]
        public bool AllowNestedFiles { get; set; }

        /// <summary>
        /// Files generated from running the script compiler.
        /// </summary>
        [Output]
        public string[] GeneratedFiles
        {
            get
            {
                // Returns a copy, so MSBuild cannot alter the list that output parsing keeps
                // appending to.
                return _generatedFiles.ToArray();
            }
        }

        #region Private Members

        /// <summary>
        /// Files reported as saved by the script compiler.
        /// </summary>
        private readonly List<string> _generatedFiles = new List<string>();

        /// <summary>
        /// Names of the packages being compiled.
        /// </summary>
        private string[] PackageNames { get; set; }

        /// <summary>
        /// Used to hack around the stringified output from UCC.
        /// </summary>
        private bool OnSummary { get; set; }

        #endregion Private Members
        #region Execute

        /// <summary>
        /// Executes the main build task.
        /// </summary>
        /// <returns>
        /// True if all scripts and successfully compiled, otherwise False.
        /// </returns>
        public override bool Execute()
        {
            // VerifyPaths only logs errors and never returns a result, so failure is detected
            // through HasLoggedErrors. This must run first because it turns the paths into full
            // paths that the later steps depend on.
            VerifyPaths();
            if (Log.HasLoggedErrors)
            {
                return false;
            }

            // Package names have to be known before either warning pass runs, since both passes
            // build their folder lists from PackageNames.
            if (!GetPackageNames())
            {
                return false;
            }

            AddWarningsForUnspecifiedSourceFiles();
            AddWarningsForNestedSourceFiles();

            // The arguments are joined with single spaces and not quoted, so ExtraArguments is
            // passed through exactly as written.
            List<string> args = new List<string>();
            args.Add("make");
            args.Add("-nopause");

            if (Debug)
            {
                args.Add("-debug");
            }

            if (UseUnpublished)
            {
                args.Add("-useunpublished");
            }

            if (FullBuild)
            {
                args.Add("-full");
            }

            if (!String.IsNullOrEmpty(ExtraArguments))
            {
                args.Add(ExtraArguments);
            }

            return BuildScripts(UccToolLocation, args);
        }

        #endregion Execute
        #region Outputs

        /// <summary>
        /// Executes the script compiler with specified command line arguments.
        /// </summary>
        /// <returns>
        /// True if all scripts and successfully compiled, otherwise False.
        /// </returns>
        private bool BuildScripts(string executable, IEnumerable<string> args)
        {
            // Logging the command line first puts the exact invocation in the build log even if
            // Start throws.
            string argsString = String.Join(" ", args.ToArray<string>());
            Log.LogCommandLine(String.Format("\"{0}\" {1}", executable, argsString));
            using (Process proc = new Process())
            {
                // http://msdn2.microsoft.com/en-us/library/system.diagnostics.processstartinfo.aspx
                proc.StartInfo =
                    new ProcessStartInfo()
                    {
                        FileName = executable,
                        WorkingDirectory = Path.GetDirectoryName(executable),
                        Arguments = argsString,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    };
                // Only standard output is parsed. Standard error is still read so that its pipe
                // cannot fill up and stall the compiler, but its lines are thrown away because no
                // handler is attached.
                proc.OutputDataReceived += new DataReceivedEventHandler(HandleOutputDataReceived);
                proc.Start();
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();
                // Closing standard input means a compiler prompt that waits for a key gets
                // end-of-input instead of hanging the build.
                proc.StandardInput.Close();
                // The parameterless WaitForExit also waits for the asynchronous output reads to
                // finish, so every line has been handled before HasLoggedErrors is checked.
                proc.WaitForExit();
                // A nonzero exit code is only recorded as a message. Success depends entirely on
                // whether any error lines were parsed from the output.
                if (proc.ExitCode != 0)
                {
                    Log.LogMessage(String.Format("\"{0}\" returned status code {1}", executable, proc.ExitCode));
                }
                return !Log.HasLoggedErrors;
            }
        }

        /// <summary>
        /// Hack. Handles output from script compiler. If the output contains a pattern that matches a "error" message, it reports it to the log.
        /// </summary>
        /// <param name="sender">Object invoking this handler.</param>
        /// <param name="e">The line of output received from the process.</param>
        /// <remarks>
        /// I am assuming the UCC utility will not change their output since this hack, so I am doing regular expression parsing against the output
        /// since the process can't return error code metadata.
        /// </remarks>
        void HandleOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // This handler runs on a thread-pool thread. An exception that escaped it would end
            // the process instead of failing the build.
            try
            {
                // Prevent the process from calling Log*() methods after the build has completed.
                if (Log == null || e == null || e.Data == null)
                {
                    return;
                }

                // Stop parsing errors when the summary has been found.
                if (e.Data.Equals("Warning/Error Summary", StringComparison.OrdinalIgnoreCase))
                {
                    // Once set, this flag stays on for the rest of the run. The summary repeats
                    // earlier diagnostics, and this keeps them from being reported a second time.
                    OnSummary = true;
                }

                // Missing, Fatal, and Inmporting Pkg
                int sourcePos = e.Data.IndexOf(".uc(", StringComparison.OrdinalIgnoreCase);

                // Fatal error saving <file>
                bool isSavingError = sourcePos < 0 && e.Data.StartsWith("Error, Error saving ", StringComparison.OrdinalIgnoreCase);

                // Fatal without (XX,XX) position: e.g. Class redefinition.
                bool isOtherError = sourcePos < 0 && !isSavingError && e.Data.StartsWith("Error, ", StringComparison.OrdinalIgnoreCase);

                // No errors, but this might be a warning or other message.
                bool isGeneric = OnSummary || (sourcePos < 0 && !isSavingError && !isOtherError);

                // A line is treated as a diagnostic only if it contains ".uc(" or begins with
                // "Error, ". For example, "Error, Class redefinition" is handled as an error with
                // no position.
                if (!isGeneric)
                {
                    // https://msdn.microsoft.com/en-us/library/ms164311(v=vs.100).aspx
                    string subcategory = String.Empty;
                    string errorCode = String.Empty;
                    string helpKeyword = String.Empty;

                    // this will be the fully qualified path for errors associated with .uc files.
                    string file = String.Empty;

                    // Same as column for actual errors. Must be specified or the error location is invisible.
                    int lineNumber = 0;
                    int columnNumber = 0;

                    // Only used for tagging errors.
                    int endLineNumber = 0;
                    int endColumnNumber = 0;

                    // The actual message of the error.
                    string message = String.Empty;

                    // Fatal error without a source position.
                    if (isSavingError || isOtherError)
                    {
                        // "UCC" goes in the file slot so that position-less errors still show a
                        // source in the error list.
                        file = "UCC";
                        message = e.Data.Substring("Error, ".Length);
                        if (isSavingError)
                        {
                            // This error is usually the result of the game still running while it was trying to compile.
                            message += ", (Is the game running?)";
                        }

                        Log.LogError(
                            subcategory,
                            errorCode,
                            helpKeyword,
                            file,
                            lineNumber,
                            columnNumber,
                            endLineNumber,
                            endColumnNumber,
                            message);
                        return;
                    }

                    // The text up to and including ".uc" is the path the compiler printed. It is
                    // then matched by file name only, so if two project files share a name the
                    // first one wins.
                    file = e.Data.Substring(0, sourcePos + ".uc".Length);
                    file = SourceCodeFiles.FirstOrDefault(source => Path.GetFileName(source).Equals(Path.GetFileName(file), StringComparison.OrdinalIgnoreCase));
                    if (file != null)
                    {
                        file = Path.GetFullPath(file);
                    }
                    else
                    {
                        // If no project file matches, the raw path from the compiler is used as
                        // is.
                        file = e.Data.Substring(0, sourcePos + ".uc".Length);
                    }

                    // Attempt to parse the (XX,XX) zone.
                    if (!Int32.TryParse(e.Data.Substring(sourcePos + ".uc(".Length, (e.Data.IndexOf(')', sourcePos) - (sourcePos + ".uc(".Length))), out lineNumber))
                    {
                        // Anything that does not parse as a number becomes line 0. For example,
                        // "(12,4)" does not parse, so a line-and-column pair also ends up on line
                        // 0.
                        lineNumber = 0;
                    }

                    // The column is always 0, so the reported location covers the whole line.
                    columnNumber = 0;

                    // Make the error zone occupy the whole line
                    endLineNumber = lineNumber;
                    endColumnNumber = columnNumber;

                    // Trim out the source message from the raw data sent to us. Without a ", " the
                    // message is the text after the position.
                    int messagePos = e.Data.IndexOf(", ", sourcePos, StringComparison.Ordinal);
                    message = messagePos >= 0 ? e.Data.Substring(messagePos + 2) : e.Data.Substring(e.Data.IndexOf(')', sourcePos) + 1).TrimStart(' ', ':');

                    // Determine whether the error message was reported as an error or a warning.
                    if (e.Data.Substring(e.Data.IndexOf(") : ", sourcePos, StringComparison.Ordinal) + ") : ".Length).StartsWith("error", StringComparison.OrdinalIgnoreCase))
                    {
                        // Logging any error here makes BuildScripts return false, whatever the
                        // exit code.
                        Log.LogError(subcategory, errorCode, helpKeyword, file, lineNumber, columnNumber, endLineNumber, endColumnNumber, message);
                    }
                    else
                    {
                        Log.LogWarning(subcategory, errorCode, helpKeyword, file, lineNumber, columnNumber, endLineNumber, endColumnNumber, message);
                    }
                }
                else
                {
                    // Adds additional metadata to delete generated .u files on a "Clean" control operation.
                    const string SavedPackage = "- saving package '";
                    // For example, "- saving package 'X.u'" records X.u, resolved against the
                    // compiler's working directory (its own folder), so that a Clean can delete it.
                    int start = e.Data.IndexOf(SavedPackage, StringComparison.OrdinalIgnoreCase);
                    if (start >= 0)
                    {
                        string file = e.Data.Substring(start + SavedPackage.Length);
                        // If the closing quote is missing, Substring throws. The catch below then
                        // logs that as a build error.
                        file = file.Substring(0, file.IndexOf("'", StringComparison.OrdinalIgnoreCase));
                        file = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(UccToolLocation), file));
                        _generatedFiles.Add(file);
                    }

                    // Generic lines, including the whole summary section, are passed through as
                    // plain messages.
                    Log.LogMessage(e.Data);
                }
            }
            catch (Exception ex)
            {
                // Exceptions that leave the process in an unknown state are rethrown instead of
                // being logged.
                if (ex.IsCritical())
                {
                    throw;
                }

                // Don't rethrow since this will cause the build to hang.
                // Instead log the failure and allow the build to complete.
                Log.LogError(String.Format(
                    CultureInfo.CurrentCulture, "Critical error in build module: '{0}' while processing input raw input: '{1}'!",
                    ex.Message,
                    e.Data));
            }
        }

        #endregion Outputs
        #region Inputs

        /// <summary>
        /// Performs a check to verify the inputs are legal.
        /// </summary>
        private void VerifyPaths()
        {
            // Bad input checking.
            if (String.IsNullOrEmpty(UccToolLocation))
            {
                // All three checks run before returning, so every missing input is reported at
                // once.
                Log.LogError("Invalid script compiler path.");
            }

            if (String.IsNullOrEmpty(OutputPath))
            {
                Log.LogError("Invalid script output path.");
            }

            if (String.IsNullOrEmpty(SourceCodeBasePath) || SourceCodeFiles == null)
            {
                Log.LogError("Invalid script source path.");
            }

            if (Log.HasLoggedErrors)
            {
                return;
            }

            // Attempt to make paths comply with PC standards.
            SourceCodeBasePath = Path.GetFullPath(SourceCodeBasePath);
            // Relative tool and output paths are resolved against the source base path, not the
            // project folder. Path.Combine keeps a path that is already absolute unchanged.
            UccToolLocation = Path.GetFullPath(Path.Combine(SourceCodeBasePath, UccToolLocation));
            OutputPath = Path.GetFullPath(Path.Combine(SourceCodeBasePath, OutputPath));

            // Verify the paths exist before attempting to spawn a shell for the Unreal utility.
            if (!File.Exists(UccToolLocation))
            {
                Log.LogError("Could not find the UnrealScript compiler.");
            }

            if (!Directory.Exists(SourceCodeBasePath))
            {
                Log.LogError("Invalid script source base path.");
            }

            if (SourceCodeFiles == null)
            {
                Log.LogError("Script source path cannot be null.");
            }
            else
            {
                // Source files are tested as given, so relative paths are resolved against the
                // current directory and not the base path.
                foreach (string source in SourceCodeFiles.Where(i => !File.Exists(i)))
                {
                    Log.LogError(String.Format("Script file could not be found: '{0}'", source));
                }
            }
            if (Log.HasLoggedErrors)
            {
                return;
            }

            // Cannot preload or hook into the stubbed executable for UCC.exe, so we manually have to determine this and swap them out if necessary.
            if (!Path.GetExtension(UccToolLocation).Equals(".com", StringComparison.OrdinalIgnoreCase) &&
                IsStubExecutable(UccToolLocation)
                )
            {
                string sourceDirectory = Path.Combine(Path.GetDirectoryName(UccToolLocation), "Win32");
                if (Directory.Exists(sourceDirectory))
                {
                    string ucc = Path.Combine(sourceDirectory, Path.GetFileName(UccToolLocation));
                    if (File.Exists(ucc))
                    {
                        Log.LogWarning("The specified UCC executable is a stub. Using the one at {0} instead.", ucc);
                        UccToolLocation = ucc;
                    }
                }
            }

            // This runs after the stub swap, so a .com next to the chosen .exe (possibly the Win32
            // one) is preferred.
            if (Path.GetExtension(UccToolLocation).Equals(".exe", StringComparison.OrdinalIgnoreCase))
            {
                string actualExe = Path.ChangeExtension(UccToolLocation, ".com");
                if (File.Exists(actualExe))
                {
                    UccToolLocation = actualExe;
                }
            }
        }

        /// <summary>
        /// Determines whether a given file is a stubbed executable.
        /// </summary>
        /// <param name="path">The file whose stub status will be determined.</param>
        /// <returns>True if the specified file is a stubbed executable, otherwise False.</returns>
        private static bool IsStubExecutable(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            FileInfo target = new FileInfo(path);

            if (!target.Exists)
            {
                throw new FileNotFoundException("The specified executable does not exist.", path);
            }

            // Any file under 1,000,000 bytes is counted as a stub. A real compiler smaller than
            // that would also match.
            return target.Length < 1000 * 1000;
        }

        /// <summary>
        /// Extrapolates the names of packages being compiled from the source code paths.
        /// </summary>
        /// <returns>
        /// True if at least one package was successfully identified, otherwise False.
        /// </returns>
        private bool GetPackageNames()
        {
            // Names are compared ignoring case, so "Core" and "core" count as a single package.
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string file in SourceCodeFiles)
            {
                string package;
                if (!TryGetPackageName(file, out package))
                {
                    // A file outside the base path or directly in it is only warned about. The
                    // build fails only if no file gives a package name at all.
                    Log.LogWarning(String.Format("Could not identify package name from source path '{0}'.", file));
                }
                else
                {
                    names.Add(package);
                }
            }

            if (names.Count == 0)
            {
                Log.LogError("No packages were specified to build.");
                return false;
            }

            PackageNames = names.ToArray();
            return true;
        }

        /// <summary>
        /// Determines the name of a package given a path to one of its source files.
        /// </summary>
        /// <param name="path">The path to evaluate.</param>
        /// <param name="package">After execution, the name of the package given the input <paramref name="path"/> or <c>null</c>.</param>
        /// <returns>True if the path was analyzed successfully, otherwise False.</returns>
        /// <remarks>
        /// This method relies on the structure of the supplied path. As longas the path falls under <see cref="SourceCodeBasePath"/>,
        /// the first folder it encounters inside of that path will be considered the package name.
        /// </remarks>
        private bool TryGetPackageName(string path, out string package)
        {
            package = null;
            path = Path.GetFullPath(path);
            // The prefix ends with a separator, so a base of C:\Src does not accept C:\Src2\Pkg\x.uc.
            string prefix = Path.GetFullPath(SourceCodeBasePath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            if (!path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            string subpath = path.Substring(prefix.Length);
            // The first folder under the base is the package, and a separator has to follow it.
            // For example, "\MyPkg\Classes\A.uc" gives "MyPkg", while "\A.uc" gives nothing.
            string expression = @"^[\\/]*([A-Za-z_][A-Za-z_0-9-]*)[\\/]";
            Match m = Regex.Match(subpath, expression);
            if (!m.Success)
            {
                return false;
            }

            package = m.Groups[1].Value;
            return true;
        }

        /// <summary>
        /// Adds warnings for script files that exist within the source tree but do not reside in the project.
        /// </summary>
        private void AddWarningsForUnspecifiedSourceFiles()
        {
            // These are files that UCC will compile because they sit in a package's Classes folder
            // but are not listed in SourceCodeFiles. The comparison is on full paths, ignoring
            // case.
            foreach (string actualPath in GetActualSourceFiles().Except(SourceCodeFiles.Select(path => Path.GetFullPath(path)), StringComparer.OrdinalIgnoreCase))
            {
                Log.LogWarning(String.Format("The script file '{0}' is implicitly included in the build but is not part of the project.", actualPath));
            }
        }

        /// <summary>
        /// Determines what source files actually belong to the packages compiled by UCC.
        /// </summary>
        private IEnumerable<string> GetActualSourceFiles()
        {
            return PackageNames.SelectMany(package => GetSourceFilesUnderPath(Path.Combine(Path.Combine(Path.GetFullPath(SourceCodeBasePath), package), "Classes")));
        }

        /// <summary>
        /// Determines what script files actually exists under a given folder.
        /// </summary>
        private IEnumerable<string> GetSourceFilesUnderPath(string path)
        {
            if (!Directory.Exists(path))
            {
                yield break;
            }

            // Nested folders are searched only when AllowNestedFiles is set, which matches the
            // rule that UCC reads only the top Classes folder. Directory.GetFiles already returns
            // full paths when given an absolute path.
            if (AllowNestedFiles)
            {
                // Yield any .uc files in child directories.
                foreach (string nested in Directory.GetDirectories(path).SelectMany(GetSourceFilesUnderPath))
                {
                    yield return nested;
                }
            }

            // Return all .uc files in the current directory.
            foreach (string file in Directory.GetFiles(path, "*.uc"))
            {
                yield return file;
            }
        }

        /// <summary>
        /// Adds warnings for source files which UCC will not detect due to nesting.
        /// </summary>
        private void AddWarningsForNestedSourceFiles()
        {
            // When nesting is allowed, any location counts, so there is nothing to warn about.
            if (AllowNestedFiles)
            {
                return;
            }

            HashSet<string> knownPaths = new HashSet<string>(
                PackageNames
                .Select(package => Path.Combine(Path.Combine(Path.GetFullPath(SourceCodeBasePath), package), "Classes")),
                StringComparer.OrdinalIgnoreCase
                );

            // A file is warned about unless its folder is exactly some package's Classes folder,
            // so files in subfolders and files outside every Classes folder both get the warning.
            foreach (string source in SourceCodeFiles.Where(p => !knownPaths.Contains(Path.GetDirectoryName(Path.GetFullPath(p)))))
            {
                Log.LogWarning(String.Format("The script file '{0}' is not located in a folder recognized by the script compiler.", source));
            }
        }

        #endregion Inputs
    }
}

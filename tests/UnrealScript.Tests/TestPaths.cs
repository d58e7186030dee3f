using System.IO;
using System.Runtime.CompilerServices;

namespace UnrealScript.Tests
{
    /// <summary>
    /// Paths of the repository's files for the test classes in this folder.
    /// </summary>
    static class TestPaths
    {
        /// <summary>
        /// The path, relative to the repository's root, found from the calling test file's folder.
        /// </summary>
        public static string RepoPath(string relative, [CallerFilePath] string testFile = null)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "../..", relative));
        }
    }
}

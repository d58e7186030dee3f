/*
 * Reads the header, name, import and export tables of binary UnrealScript package files and keeps
 * each package's exports in a dictionary keyed by full path. A background task, started at
 * construction and again on every timer tick, walks each base path for files with the allowed
 * extensions and calls UpdatePackage on each one. UpdatePackage parses the file through GetExports
 * and stores the result under a lock that GetExportsOfType also takes. Parsing reads a
 * PackageSummary first, because the table readers depend on its offsets and version. Each Import
 * or Export holds its PackageData, so names and outer objects are looked up by index on demand,
 * after the file is closed.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Timers;
    using Microsoft.VisualStudio.Shell;
    using Antlr.VisualStudio.Package;
    using Antlr.VisualStudio.Package.Extensions;
    using Pimp.VisualStudio.Utility.Extensions;
    using Timer = System.Timers.Timer;

    public class PackageScanner : IDisposable
    {
        /// <summary>
        /// Fires every five minutes once the constructor starts it, and each tick starts another
        /// full rescan. Disposing the scanner disposes only this timer.
        /// </summary>
        private readonly Timer _refreshTimer;
        /// <summary>
        /// Exports per package, keyed by the full path from UpdatePackage and compared ignoring
        /// case. Every read and write takes a lock on this dictionary, since rescans run on
        /// background threads. Entries are replaced when a package parses again but are never
        /// removed, so a package that later fails to load keeps its earlier exports.
        /// </summary>
        private readonly Dictionary<string, ReadOnlyCollection<Export>> _packageExports = new Dictionary<string, ReadOnlyCollection<Export>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The base paths to scan for packages.
        /// </summary>
        private readonly List<string> _packageBasePaths;

        /// <summary>
        /// The set of extensions to scan for packages, including the leading dot (.).
        /// </summary>
        private readonly List<string> _packageExtensions;

        /// <summary>
        /// Copies both sequences, so later changes to the caller's collections do not affect
        /// scanning. The first scan is queued before the timer is created, so it can start running
        /// while the constructor is still finishing.
        /// </summary>
        public PackageScanner(IEnumerable<string> basePaths, IEnumerable<string> extensions)
        {
            this._packageBasePaths = new List<string>(basePaths);

            this._packageExtensions = new List<string>(extensions);        

            this.BeginRescanPackages();

            // after 5 minutes, update all packages again
            this._refreshTimer = new Timer(300000);
            // Elapsed is raised on a thread-pool thread, and with the default AutoReset it repeats
            // until the timer is disposed.
            this._refreshTimer.Elapsed += this.HandleReparseTimerElapsed;
            this._refreshTimer.Start();
        }

        /// <summary>
        /// Gets the base paths to scan for packages.
        /// </summary>
        public IEnumerable<string> BasePaths
        {
            get
            {
                return this._packageBasePaths;
            }
        }

        /// <summary>
        /// Gets the set of extensions to scan for packages.
        /// </summary>
        public IEnumerable<string> Extensions
        {
            get
            {
                return this._packageExtensions;
            }
        }

        public void Dispose()
        {
			// Disposing stops further ticks but does not cancel a scan that is already running.
			var refreshTimer = _refreshTimer;
			if (refreshTimer != null)
            refreshTimer.Dispose();
        }

        public IEnumerable<Export> GetExportsOfType(string typeName)
        {
            lock (_packageExports)
            {
                // ToArray runs inside the lock, so the whole snapshot is built before the lock is
                // released; returning the lazy query would enumerate the dictionary later, while a
                // rescan might be writing to it. Exports whose class index is 0 have a null
                // ClassName and match only a null typeName.
                return _packageExports.SelectMany(i => i.Value).Where(i => string.Equals(i.ClassName, typeName, StringComparison.OrdinalIgnoreCase)).ToArray();
            }
        }

        /// <summary>
        /// Updates the set of exported types from a given package
        /// </summary>
        /// <param name="packagePath">The absolute path to the package file on disk</param>
        /// <returns> </returns>
        public bool UpdatePackage(string packagePath)
        {
            if (packagePath == null)
                throw new ArgumentNullException("packagePath");
            // Only absolute paths are accepted. GetFullPath then normalizes them, so
            // "C:\a\..\b\P.u" and "C:\b\P.u" share one dictionary entry. When parsing fails, the
            // method returns false without touching the dictionary, and any earlier exports for
            // that path stay.
            if (!Path.IsPathRooted(packagePath))
                throw new ArgumentException();

            packagePath = Path.GetFullPath(packagePath);

            ReadOnlyCollection<Export> exports;
            if (TryGetExports(packagePath, out exports))
            {
                lock (_packageExports)
                {

                _packageExports[packagePath] = exports;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts a background operation to parse all known UnrealScript packages looking for defined types.
        /// </summary>
        /// <remarks>
        /// This method causes a background Task to be started using the <see cref="BackgroundParserTaskScheduler"/>.
        /// </remarks>
        public Task BeginRescanPackages()
        {
            // HandleNonCriticalExceptions wraps the task before it is started on the background
            // parser scheduler. The task is returned so callers can wait for the scan to finish.
            Task task = new Task(RescanPackages).HandleNonCriticalExceptions();
            task.Start(BackgroundParserTaskScheduler.Default);
            return task;
        }

        public void RescanPackages()
        {
            // Keeps only extensions made of a dot and then letters, digits or underscores, such as
            // ".u" or ".upk". An entry like "u" or ".*" is dropped, so no wildcard other than the
            // leading "*" reaches the file search.
            string[] extensions = (from extension in _packageExtensions where Regex.IsMatch(extension, @"^\.[a-z0-9_]+$", RegexOptions.IgnoreCase) select extension).ToArray();
                foreach (string basePath in _packageBasePaths)
                    foreach (string extension in extensions)
                        foreach (string packageFile in Directory.GetFiles(basePath, "*" + extension, SearchOption.AllDirectories))
                        {
                            // Only failures for a single file are caught here, so one bad file
                            // does not stop the scan. Exceptions from listing a base path are not
                            // caught and end this scan.
                            try
                            {
                                UpdatePackage(packageFile);
                            }
                            catch (Exception ex)
                            {
                                // Exceptions that IsCritical reports are rethrown, and any other
                                // one skips just this file. For example, if a base path is
                                // relative, GetFiles returns relative paths, UpdatePackage throws
                                // ArgumentException for each, and each of those files is skipped
                                // here.
                                if (ex.IsCritical())
                                    throw;
                            }
                        }
        }

        /// <summary>
        /// This overload keeps only public exports.
        /// </summary>
        public static bool TryGetExports(string packagePath, out ReadOnlyCollection<Export> exports)
        {
            return TryGetExports(packagePath, true, out exports);
        }

        public static bool TryGetExports(string packagePath, bool publicOnly, out ReadOnlyCollection<Export> exports)
        {
            // Non-critical exceptions from opening or parsing become a false result with null
            // exports; these include the NotSupportedException thrown for an unsupported header or
            // version. Critical exceptions propagate.
            try
            {
                exports = GetExports(packagePath, publicOnly);
                return true;
            }
            catch (Exception ex)
            {
                if (ex.IsCritical())
                    throw;

                exports = null;
                return false;
            }
        }

        public static ReadOnlyCollection<Export> GetExports(string packagePath)
        {
            return GetExports(packagePath, true);
        }

        public static ReadOnlyCollection<Export> GetExports(string packagePath, bool publicOnly)
        {
            // The tables are read from absolute offsets in the summary, so the summary must be
            // read first; Export.Load also reads its FileVersion. The stream is closed on return,
            // but the exports still work because they hold this PackageData and resolve names and
            // outer objects from its lists, not from the file.
            PackageData data = new PackageData(packagePath);
            using (BinaryReader reader = new BinaryReader(File.OpenRead(packagePath)))
            {
                data.Summary = new PackageSummary(reader);

                // load the name table
                reader.BaseStream.Seek(data.Summary.NameOffset, SeekOrigin.Begin);
                // Each name entry is a length-prefixed string followed by eight more bytes, which
                // are read and discarded. The position of a name in Names is the index that import
                // and export records refer to.
                for (int i = 0; i < data.Summary.NameCount; i++)
                {
                    data.Names.Add(ReadString(reader));

                    // flags?
                    reader.ReadInt64();
                }

                // load the imports table
                reader.BaseStream.Seek(data.Summary.ImportOffset, SeekOrigin.Begin);
                // Imports are loaded before exports, although the header lists exports first. The
                // records only store indices, so nothing is resolved until a property is read.
                for (int i = 0; i < data.Summary.ImportCount; i++)
                {
                    data.Imports.Add(Import.Load(reader, data));
                }

                // load the exports table
                reader.BaseStream.Seek(data.Summary.ExportOffset, SeekOrigin.Begin);
                // Exports are read back to back, so Export.Load must consume each record exactly.
                for (int i = 0; i < data.Summary.ExportCount; i++)
                {
                    data.Exports.Add(Export.Load(reader, data));
                }
            }

            if (publicOnly)
            {
                // Filters on the RF_Public flag and copies the matches into a new list.
                return data.Exports.Where(i => i.IsPublic).ToList().AsReadOnly();
            }

            return data.Exports.AsReadOnly();
        }

        private static string ReadString(BinaryReader reader)
        {
            // A positive length counts ASCII bytes and a negative one counts UTF-16 characters; in
            // both cases the last character, the terminator, is dropped. For example, 5 reads five
            // bytes and decodes four characters, while -3 reads six bytes and decodes the first
            // four bytes as two characters.
            int len = reader.ReadInt32();
            string result;
            if (len >= 0)
            {
                result = Encoding.ASCII.GetString(reader.ReadBytes(len), 0, len - 1);
            }
            else
            {
                result = Encoding.Unicode.GetString(reader.ReadBytes(2 * -len), 0, (2 * -len) - 2);
            }
            return result;
        }

        private void HandleReparseTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick queues another scan even if an earlier one is still running; the lock on
            // the dictionary keeps their writes apart.
            BeginRescanPackages();
        }

        /// <summary>
        /// Public abstract base that lets the public Export members take the private PackageData.
        /// Export casts it back to PackageData, so passing any other subclass causes
        /// InvalidCastException.
        /// </summary>
        public abstract class PackageDataBase
        {
            protected PackageDataBase()
            {
            }
        }

        /// <summary>
        /// Parse state for one file: the summary, the name list, and the import and export lists.
        /// Every Import and Export from the file shares this object to resolve its indices.
        /// </summary>
        private class PackageData : PackageDataBase
        {
            public readonly string PackagePath;
            public PackageSummary Summary;
            public readonly List<string> Names = new List<string>();
            public readonly List<Import> Imports = new List<Import>();
            public readonly List<Export> Exports = new List<Export>();

            public PackageData(string packagePath)
            {
                this.PackagePath = packagePath;
            }

            public ObjectReference GetObject(int index)
            {
                // Decodes an object index: 0 means no object, a negative value n refers to
                // Imports[-n-1], and a positive value n refers to Exports[n-1]. For example, -1
                // gives Imports[0] and 3 gives Exports[2]. An index past the end of either list
                // throws ArgumentException.
                if (index == 0)
                    return null;
                if (index < 0)
                {
                    index = -index - 1;
                    if (index >= this.Imports.Count)
                        throw new ArgumentException();

                    return this.Imports[index];
                }

                index--;
                if (index >= this.Exports.Count)
                    throw new ArgumentException();

                return this.Exports[index];
            }
        }

        /// <summary>
        /// Common view of imports and exports, so an outer chain can pass through either kind.
        /// </summary>
        public abstract class ObjectReference
        {
            protected ObjectReference()
            {
            }

            public abstract string Name
            {
                get;
            }

            public abstract ObjectReference Outer
            {
                get;
            }
        }

        /// <summary>
        /// Entry from the imports table. ClassPackage, ClassName and Name are indices into the
        /// shared name list, while Outer is an object index decoded by GetObject.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("Import '{Name,nq}', Type='{ClassPackage,nq}.{ClassName,nq}'")]
        private class Import : ObjectReference
        {
            private PackageData _packageData;
            private int _classPackage;
            private int _className;
            private int _objectName;
            private int _outer;

            public Import(PackageData packageData, int classPackage, int className, int objectName, int outer)
            {
                this._packageData = packageData;
                this._classPackage = classPackage;
                this._className = className;
                this._objectName = objectName;
                this._outer = outer;
            }

            public override string Name
            {
                get
                {
                    return this._packageData.Names[this._objectName];
                }
            }

            public override ObjectReference Outer
            {
                get
                {
                    return this._packageData.GetObject(this._outer);
                }
            }

            public string ClassPackage
            {
                get
                {
                    return this._packageData.Names[this._classPackage];
                }
            }

            public string ClassName
            {
                get
                {
                    return this._packageData.Names[this._className];
                }
            }

            public static Import Load(BinaryReader reader, PackageData packageData)
            {
                // Each import record is seven 32-bit values, 28 bytes in all: class package name,
                // a discarded value, class name, a discarded value, outer object index, object
                // name and a trailing discarded value.
                int classPackage = reader.ReadInt32();
                reader.ReadInt32();
                int className = reader.ReadInt32();
                reader.ReadInt32();
                int outer = reader.ReadInt32();
                int objectName = reader.ReadInt32();
                reader.ReadInt32();  // this is the UniqueId according to the Unrealscript Wiki. flags may be in here.
                return new Import(packageData, classPackage, className, objectName, outer);
            }
        }

        /// <summary>
        /// Entry from the exports table. Its class, outer and name are indices, resolved through
        /// the shared PackageData each time a property is read.
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("Export '{FullName,nq}', Type='{ClassName,nq}'")]
        public class Export : ObjectReference
        {
            /// <summary>
            /// Bit in the 64-bit object flags that IsPublic tests.
            /// </summary>
            private const long RF_Public = 0x0000000400000000;
            /// <summary>
            /// Load rejects any file whose engine version, the low 16 bits of FileVersion, is below
            /// this value.
            /// </summary>
            private const int VER_REMOVED_COMPONENT_MAP = 543;

            private PackageData _packageData;
            private int _class;
            private int _super;
            private int _outer;
            private int _objectName;
            private long _objectFlags;

            internal Export(PackageDataBase packageData, int @class, int super, int outer, int objectName, long objectFlags)
            {
                this._packageData = (PackageData)packageData;
                this._class = @class;
                this._super = super;
                this._outer = outer;
                this._objectName = objectName;
                this._objectFlags = objectFlags;
            }

            public override string Name
            {
                get
                {
                    return this._packageData.Names[this._objectName];
                }
            }

            public override ObjectReference Outer
            {
                get
                {
                    return this._packageData.GetObject(this._outer);
                }
            }

            public string PackagePath
            {
                get
                {
                    return this._packageData.PackagePath;
                }
            }

            public string ClassName
            {
                get
                {
                    // A class index of 0 means there is no class object, so ClassName is null.
                    ObjectReference type = this._packageData.GetObject(this._class);
                    if (type == null)
                        return null;

                    return type.Name;
                }
            }

            public string FullName
            {
                get
                {
                    List<string> allNames = new List<string>();
                    // Walks from this export outward through each Outer, then adds the package
                    // file name without its extension and reverses the list. For example, export
                    // Foo with outer Bar in "C:\x\Pkg.u" collects Foo, Bar, Pkg and yields
                    // "Pkg.Bar.Foo".
                    for (ObjectReference reference = this; reference != null; reference = reference.Outer)
                        allNames.Add(reference.Name);
                    allNames.Add(Path.GetFileNameWithoutExtension(this.PackagePath));

                    allNames.Reverse();

                    return string.Join(".", allNames.ToArray());
                }
            }

            public bool IsPublic
            {
                get
                {
                    return (_objectFlags & RF_Public) != 0;
                }
            }

            public static Export Load(BinaryReader reader, PackageDataBase packageDataBase)
            {
                PackageData packageData = (PackageData)packageDataBase;

                // The record is read field by field in file order. With n unique ids it spans 68 +
                // 4n bytes, and all of them must be consumed so the next record starts at the
                // right position.
                int @class = reader.ReadInt32();
                int super = reader.ReadInt32();
                int outer = reader.ReadInt32();
                int objectName = reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();  // something to do with saveable and templateObject

                long objectFlags = reader.ReadInt64();
                // serialSize and serialOffset
                reader.ReadInt32();
                reader.ReadInt32();

                // The version check comes after the fixed fields, so an unsupported file fails on
                // its first export and GetExports throws out of the whole parse.
                if ((packageData.Summary.FileVersion & 0xFFFF) < VER_REMOVED_COMPONENT_MAP)
                    throw new NotSupportedException();

                reader.ReadInt32();

                int uniqueIdCount = reader.ReadInt32();
                // Skips n four-byte values without reading them; for example, n = 2 moves forward
                // 8 bytes.
                reader.BaseStream.Seek(4 * uniqueIdCount, SeekOrigin.Current);

                // GUID
                reader.BaseStream.Seek(16, SeekOrigin.Current);

                int packageFlags = reader.ReadInt32();

                return new Export(packageData, @class, super, outer, objectName, objectFlags);
            }
        }

        /// <summary>
        /// Package header. Reading it leaves the stream just past the import offset, and its counts
        /// and offsets drive the table reads in GetExports.
        /// </summary>
        private class PackageSummary
        {
            private const int PackageFileTag = unchecked((int)0x9E2A83C1);
            private const int StoreCompressed = 0x02000000;

            public int FileVersion;
            public int NameCount;
            public int NameOffset;
            public int ExportCount;
            public int ExportOffset;
            public int ImportCount;
            public int ImportOffset;

            public PackageSummary(BinaryReader reader)
            {
                // The first four bytes must equal the package tag. Anything else throws
                // NotSupportedException, which TryGetExports reports as false.
                if (reader.ReadInt32() != PackageFileTag)
                    throw new NotSupportedException();

                // The low 16 bits are the engine version, the high 16 bits the licensee version.
                FileVersion = reader.ReadInt32();

                // header size
                reader.ReadInt32();

                // package name
                ReadString(reader);

                // Packages with the StoreCompressed flag set are rejected.
                int packageFlags = reader.ReadInt32();
                if ((packageFlags & StoreCompressed) != 0)
                    throw new NotSupportedException();

                // The header stores the counts and offsets in this order: names, exports, imports.
                NameCount = reader.ReadInt32();
                NameOffset = reader.ReadInt32();
                ExportCount = reader.ReadInt32();
                ExportOffset = reader.ReadInt32();
                ImportCount = reader.ReadInt32();
                ImportOffset = reader.ReadInt32();
            }
        }
    }
}

/*
 * Parses binary package files under the configured base paths and keeps each package's public
 * exports, keyed by full path. The constructor starts a background rescan and a timer repeats it.
 * Each rescan calls UpdatePackage for every matching file, and that entry is replaced only when
 * parsing succeeds. GetExports reads the header through PackageSummary, then the name, import and
 * export tables. Import and Export store raw indexes that PackageData resolves to names and
 * objects only when their properties are read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio.Utility;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Extensions;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
	public class PackageScanner : IDisposable
	{
		#region Fields
		private readonly Timer _refreshTimer;
		private readonly List<string> _packageBasePaths;
		private readonly List<string> _packageExtensions;
		/// <summary>
		/// Keyed by full path with case ignored, so one file found with different casing keeps a
		/// single entry. Every read and write locks this dictionary.
		/// </summary>
		private readonly Dictionary<string, ReadOnlyCollection<Export>> _packageExports = new Dictionary<string, ReadOnlyCollection<Export>>(StringComparer.OrdinalIgnoreCase);
		#endregion

		#region Constructors
		public PackageScanner(IEnumerable<string> basePaths, IEnumerable<string> extensions)
		{
			_packageBasePaths = new List<string>(basePaths);
			_packageExtensions = new List<string>(extensions);
			// The first scan is queued on the background scheduler, so construction does not wait
			// for any package to be parsed.
			BeginRescanPackages();
			// 300000 ms is five minutes between rescans; the timer is started here.
			_refreshTimer = new Timer(300000);
			_refreshTimer.Elapsed += HandleReparseTimerElapsed;
			_refreshTimer.Start();
		}
		#endregion

		#region Properties
		public IEnumerable<string> BasePaths
		{
			get { return _packageBasePaths; }
		}

		public IEnumerable<string> Extensions
		{
			get { return _packageExtensions; }
		}
		#endregion

		#region Public Methods
		public void Dispose()
		{
			if (_refreshTimer != null)
				_refreshTimer.Dispose();
		}

		public IEnumerable<Export> GetExportsOfType(string typeName)
		{
			lock (_packageExports)
			{
				// ToArray copies the matches while the lock is held, so the caller can enumerate
				// them while later updates replace entries. Class names compare
				// case-insensitively.
				return _packageExports.SelectMany(i => i.Value).Where(i => string.Equals(i.ClassName, typeName, StringComparison.OrdinalIgnoreCase)).ToArray();
			}
		}

		public bool UpdatePackage(string packagePath)
		{
			if (packagePath == null)
				throw new ArgumentNullException("packagePath");
			// Relative paths are rejected before GetFullPath, so a key never depends on the
			// current directory.
			if (!Path.IsPathRooted(packagePath))
				throw new ArgumentException();

			packagePath = Path.GetFullPath(packagePath);
			ReadOnlyCollection<Export> exports;
			// If parsing fails, any earlier exports stored for this path are kept and false is
			// returned.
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
		#endregion

		#region Static Methods

		#region Package Scanning
		public Task BeginRescanPackages()
		{
			Task task = new Task(RescanPackages).HandleNonCriticalExceptions();
			task.Start(BackgroundParserTaskScheduler.Default);
			return task;
		}

		public void RescanPackages()
		{
			// Only extensions made of a dot followed by letters, digits or underscores are kept,
			// so ".u" is used while "u" or "*.u" is dropped before it becomes a search pattern.
			string[] extensions = _packageExtensions.Where(i => Regex.IsMatch(i, "^\\.[a-z0-9_]+$", RegexOptions.IgnoreCase)).ToArray();
			foreach (string basePath in _packageBasePaths)
			{
				foreach (string extension in extensions)
				{
					string[] packagePaths = Directory.GetFiles(basePath, "*" + extension, SearchOption.AllDirectories);
					foreach (string packagePath in packagePaths)
					{
						try
						{
							UpdatePackage(packagePath);
						}
						catch (Exception e)
						{
							// A non-critical failure on one file is swallowed so that the rest of
							// the scan continues. Critical exceptions rethrow.
							if (Pimp.VisualStudio.Utility.Extensions.ExceptionExtensions.IsCritical(e))
								throw;
						}
					}
				}
			}
		}
		#endregion

		#region Get Exports
		public static bool TryGetExports(string packagePath, out ReadOnlyCollection<Export> exports)
		{
			return TryGetExports(packagePath, true, out exports);
		}

		public static bool TryGetExports(string packagePath, bool publicOnly, out ReadOnlyCollection<Export> exports)
		{
			try
			{
				exports = GetExports(packagePath, publicOnly);
				return true;
			}
			catch (Exception e)
			{
				// Any non-critical parse error becomes a false result with null exports.
				if (Pimp.VisualStudio.Utility.Extensions.ExceptionExtensions.IsCritical(e))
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
			PackageData packageData = new PackageData(packagePath);
			using (BinaryReader reader = new BinaryReader(File.OpenRead(packagePath)))
			{
				// The summary must be read first. It checks the file and supplies the offsets and
				// counts used to seek to each table.
				packageData.Summary = new PackageSummary(reader);

				// name table
				reader.BaseStream.Seek(packageData.Summary.NameOffset, SeekOrigin.Begin);
				for (int i = 0; i < packageData.Summary.NameCount; i++)
				{
					// Each name entry is a length-prefixed string followed by eight bytes that are
					// read and discarded.
					packageData.Names.Add(ReadString(reader));
					reader.ReadInt64();
				}

				// import table
				reader.BaseStream.Seek(packageData.Summary.ImportOffset, SeekOrigin.Begin);
				// Imports and exports store only indexes. These are resolved when properties are
				// read, after all tables have loaded.
				for (int i = 0; i < packageData.Summary.ImportCount; i++)
				{
					packageData.Imports.Add(Import.Load(reader, packageData));
				}

				// export table
				reader.BaseStream.Seek(packageData.Summary.ExportOffset, SeekOrigin.Begin);
				for (int i = 0; i < packageData.Summary.ExportCount; i++)
				{
					packageData.Exports.Add(Export.Load(reader, packageData));
				}
			}

			if (!publicOnly)
				return packageData.Exports.AsReadOnly();

			return packageData.Exports.Where(i => i.IsPublic).ToList().AsReadOnly();
		}

		private static string ReadString(BinaryReader reader)
		{
			// A non-negative length counts one-byte ASCII characters and a negative length counts
			// two-byte UTF-16 characters. Either count includes a terminator, which is dropped.
			// For example, 4 reads four bytes and decodes three, while -4 reads eight bytes and
			// decodes six, which gives three characters.
			int lenString = reader.ReadInt32();
			string str;
			if (lenString >= 0)
			{
				byte[] str8 = reader.ReadBytes(lenString);
				str = Encoding.ASCII.GetString(str8, 0, lenString - 1);
			}
			else
			{
				byte[] str16 = reader.ReadBytes(sizeof(short) * -lenString);
				str = Encoding.Unicode.GetString(str16, 0, sizeof(short) * -lenString - sizeof(short));
			}
			return str;
		}
		#endregion
		#endregion

		#region Event Handlers
		private void HandleReparseTimerElapsed(object sender, ElapsedEventArgs e)
		{
			// Each tick queues a new background rescan without waiting for any earlier one.
			BeginRescanPackages();
		}
		#endregion

		#region Helper Classes
		/// <summary>
		/// Public base of the private PackageData, which lets Export's constructor and Load take
		/// package data. Export casts it back to PackageData.
		/// </summary>
		public abstract class PackageDataBase
		{
			protected PackageDataBase()
			{
			}
		}

		/// <summary>
		/// Holds one parsed package, with its lists filled in file order by GetExports. Imports and
		/// exports keep a reference to it so their names resolve on demand.
		/// </summary>
		private class PackageData : PackageDataBase
		{
			#region Fields
			public readonly string PackagePath;
			public PackageSummary Summary;
			public readonly List<string> Names = new List<string>();
			public readonly List<Import> Imports = new List<Import>();
			public readonly List<Export> Exports = new List<Export>();
			#endregion

			#region Constructors
			public PackageData(string packagePath)
			{
				PackagePath = packagePath;
			}
			#endregion

			#region Public Methods
			/// <summary>
			/// Zero means no object, negative indexes address imports and positive ones address
			/// exports. For example, -1 gives Imports[0], -3 gives Imports[2] and 1 gives
			/// Exports[0]. Any index past the end throws ArgumentException.
			/// </summary>
			public ObjectReference GetObject(int index)
			{
				if (index == 0)
					return null;

				if (index < 0)
				{
					index = -index - 1;
					if (index >= Imports.Count)
						throw new ArgumentException();

					return Imports[index];
				}

				index--;
				if (index >= Exports.Count)
					throw new ArgumentException();

				return Exports[index];
			}
			#endregion
		}

		public abstract class ObjectReference
		{
			#region Constructors
			protected ObjectReference()
			{
			}
			#endregion

			#region Properties
			public abstract string Name
			{
				get;
			}

			public abstract ObjectReference Outer
			{
				get;
			}
			#endregion
		}

		[DebuggerDisplay("Import '{Name,nq}', Type='{ClassPackage,nq}.{ClassName,nq}'")]
		private class Import : ObjectReference
		{
			#region Fields
			private PackageData _packageData;
			private int _classPackage;
			private int _className;
			private int _objectName;
			private int _outer;
			#endregion

			#region Constructors
			public Import(PackageData packageData, int classPackage, int className, int objectName, int outer)
			{
				_packageData = packageData;
				_classPackage = classPackage;
				_className = className;
				_objectName = objectName;
				_outer = outer;
			}
			#endregion

			#region Properties
			public override string Name
			{
				get { return _packageData.Names[_objectName]; }
			}

			public override ObjectReference Outer
			{
				get { return _packageData.GetObject(_outer); }
			}

			public string ClassPackage
			{
				get { return _packageData.Names[_classPackage]; }
			}

			public string ClassName
			{
				get { return _packageData.Names[_className]; }
			}
			#endregion

			#region Public Methods
			public static Import Load(BinaryReader reader, PackageData packageData)
			{
				int classPackage = reader.ReadInt32();
				// The dbg_ values are read only to keep the stream in step. Each import entry
				// spans seven four-byte integers.
				int dbg_classPackage = reader.ReadInt32();
				int className = reader.ReadInt32();
				int dbg_className = reader.ReadInt32();
				int outer = reader.ReadInt32();
				int objectName = reader.ReadInt32();
				int dbg_objectName = reader.ReadInt32();

				return new Import(packageData, classPackage, className, objectName, outer);
			}
			#endregion
		}

		[DebuggerDisplay("Export '{FullName,nq}', Type='{ClassName,nq}'")]
		public class Export : ObjectReference
		{
			#region Fields
			/// <summary>
			/// The bit that IsPublic tests in the 64-bit object flags.
			/// </summary>
			private const long RF_Public = 0x0000000400000000;
			private const int VER_REMOVED_COMPONENT_MAP = 543;

			private PackageData _packageData;
			private int _class;
			private int _super;
			private int _outer;
			private int _objectName;
			private long _objectFlags;
			#endregion

			#region Constructors
			internal Export(PackageDataBase packageData, int @class, int super, int outer, int objectName, long objectFlags)
			{
				_packageData = (PackageData)packageData;
				_class = @class;
				_super = super;
				_outer = outer;
				_objectName = objectName;
				_objectFlags = objectFlags;
			}
			#endregion

			#region Properties
			public override string Name
			{
				get { return _packageData.Names[_objectName]; }
			}

			public override ObjectReference Outer
			{
				get { return _packageData.GetObject(_outer); }
			}

			public string PackagePath
			{
				get { return _packageData.PackagePath; }
			}

			public string ClassName
			{
				get
				{
					ObjectReference tclass = _packageData.GetObject(_class);
					if (tclass == null)
						return null;
					// The class index is an object index, so zero gives a null class name. An
					// import or export supplies its own Name.
					return tclass.Name;
				}
			}

			public string FullName
			{
				get
				{
					List<string> nameparts = new List<string>();
					// Follows Outer links outward from this export, collecting names innermost
					// first, then adds the package file name and reverses. Export Inner inside
					// Outer in MyPkg.u gives "MyPkg.Outer.Inner".
					for (ObjectReference iter = this; iter != null; iter = iter.Outer)
					{
						nameparts.Add(iter.Name);
					}

					nameparts.Add(Path.GetFileNameWithoutExtension(PackagePath));

					nameparts.Reverse();
					return string.Join(".", nameparts.ToArray());
				}
			}

			public bool IsPublic
			{
				get { return (_objectFlags & RF_Public) != 0; }
			}
			#endregion

			#region Public Methods
			public static Export Load(BinaryReader reader, PackageDataBase packageDataBase)
			{
				PackageData packageData = (PackageData)packageDataBase;
				int @class = reader.ReadInt32();
				int super = reader.ReadInt32();
				int outer = reader.ReadInt32();
				int objectName = reader.ReadInt32();
				int dbg_objectName = reader.ReadInt32();
				int dbg_objectNameNumber = reader.ReadInt32();
				long objectFlags = reader.ReadInt64();
				int serialSize = reader.ReadInt32();
				int serialOffset = reader.ReadInt32();

				if (packageData.Summary.FileVersion < VER_REMOVED_COMPONENT_MAP)
					throw new NotImplementedException();

				reader.ReadInt32();
				// A count n is followed by n four-byte values that are skipped in one seek. For n
				// = 3 that is twelve bytes.
				int componentMapCount = reader.ReadInt32();
				reader.BaseStream.Seek(componentMapCount * sizeof(int), SeekOrigin.Current);

				// Four more ints and the final value are passed over so that the reader lands on
				// the next export entry.
				reader.BaseStream.Seek(4 * sizeof(int), SeekOrigin.Current);
				int seekfree = reader.ReadInt32();

				return new Export(packageData, @class, super, outer, objectName, objectFlags);
			}
			#endregion
		}

		private class PackageSummary
		{
			#region Fields
			private const int PackageFileTag = -1641380927;
			private const int StoreCompressed = 0x02000000;

			public int FileVersion;
			public int NameCount;
			public int NameOffset;
			public int ExportCount;
			public int ExportOffset;
			public int ImportCount;
			public int ImportOffset;
			#endregion

			#region Constructors
			public PackageSummary(BinaryReader reader)
			{
				// The file is rejected before anything else is read unless its first int equals
				// the package tag.
				if (reader.ReadInt32() != PackageFileTag)
					throw new NotSupportedException();

				FileVersion = reader.ReadInt32();
				int headersize = reader.ReadInt32();
				ReadString(reader);
				int flags = reader.ReadInt32();
				// Compressed packages are rejected because the tables are read directly from the
				// file at their offsets.
				if ((flags & StoreCompressed) != 0)
					throw new NotSupportedException();

				NameCount = reader.ReadInt32();
				NameOffset = reader.ReadInt32();
				ExportCount = reader.ReadInt32();
				ExportOffset = reader.ReadInt32();
				ImportCount = reader.ReadInt32();
				ImportOffset = reader.ReadInt32();
				// whatever remains in the header isn't used for this application
			}
			#endregion
		}
		#endregion
	}
}

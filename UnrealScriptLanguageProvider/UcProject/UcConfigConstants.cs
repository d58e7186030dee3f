/*
 * String constants for project configuration: the names of the property pages and the keys of the
 * settings they hold, grouped into general, build and debug settings. Most key values equal their
 * field names, but several differ, so any lookup must use the value itself. For example, DebugExe
 * has the value StartProgram and DebugExtraArgs has the value CmdArgs.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
	/// <summary>
	/// Contains constant values for project configuration.
	/// </summary>
	public static class UcConfigConstants
	{
		/// <summary>
		/// Page names are plain titles, and Build Events is the only one containing a space.
		/// </summary>
		public const string PageNameGeneral = "General";
		public const string PageNameBuildEvents = "Build Events";
		public const string PageNameKeywords = "Keywords";
		public const string PageNameBuild = "Build";
		public const string PageNameDebug = "Debug";

		public const string UccPath = "UccPath";
		public const string BaseContentPath = "BaseContentPath";
		public const string GameContentPath = "GameContentPath";
		public const string PackageExtensions = "PackageExtensions";
		public const string UccUserPath = "UccUserPath";
		public const string UccGamePrefix = "UccGamePrefix";
		public const string ReferenceSourcePath = "ReferenceSourcePath";
		public const string TargetGame = "TargetGame";

		/// <summary>
		/// Target game names, which contain spaces unlike the identifier-style keys around them.
		/// </summary>
		public const string LicenseeGame = "UnrealEngine 3 Licensee";
		public const string Ue3ModGame = "UnrealEngine 3 Mod";

		public const string PreBuildEvent = "PreBuildEvent";
		public const string PostBuildEvent = "PostBuildEvent";
		public const string RunPostBuildEvent = "RunPostBuildEvent";
		public const string BuildArgs = "BuildArgs";
		public const string UccPackageOrder = "UccPackageOrder";
		public const string UccScriptsPath = "UccScriptsPath";

		public const string DebugSymbols = "DebugSymbols";
		public const string UccUseUnpublished = "UccUseUnpublished";
		public const string UccMultiPackageBuild = "UccMultiPackageBuild";
		public const string OverrideScriptPath = "OverrideScriptPath";

		/// <summary>
		/// Debug launch keys; every value here drops the Debug prefix of its field name, and some
		/// use a different word entirely, such as DebugLoadMap with the value LoadMapAtStartup.
		/// </summary>
		public const string DebugExe = "StartProgram";
		public const string DebugExtraArgs = "CmdArgs";
		public const string DebugLoadMap = "LoadMapAtStartup";
		public const string DebugStartupMap = "StartupMap";
		public const string DebugLoadGameType = "LoadGameType";
		public const string DebugUserGameType = "UserGameType";
		public const string DebugNoSound = "NoSound";
		public const string DebugNoStartupMovies = "NoStartupMovies";
		public const string DebugUseUnpublished = "UseUnpublished";

		/// <summary>
		/// Window size and log window position are each stored as two separate keys, one per axis.
		/// </summary>
		public const string DebugForceWindowed = "ForceWindowedMode";
		public const string DebugWindowWidth = "WindowWidth";
		public const string DebugWindowHeight = "WindowHeight";
		public const string DebugLogWindow = "ShowLogWindow";
		public const string DebugLogX = "LogWindowX";
		public const string DebugLogY = "LogWindowY";
		public const string DebugLogToFile = "LogToFile";
		public const string DebugLogFileName = "LogFile";
	}
}

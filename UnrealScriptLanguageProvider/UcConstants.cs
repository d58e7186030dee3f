using System;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider
{
	/// <summary>
	/// Feature identifiers are grouped in bands (1, 20s editor, 40s debugger, 60 automation); a new
	/// feature keeps to its band and must not reuse a number.
	/// </summary>
	internal static class UcConstants
	{
		#region Plusin constants

		/// <summary>
		/// Stands alone; changing it does not have to match any other value in this class.
		/// </summary>
		internal const int PlkResourceId								= 1; // no relation to any other constants

		internal const string	PlkCompanyName							= "Sample Studio LLC";
		internal const string	PlkProductName							= "nFringe";
		internal const string	PlkVersion								= "1.3";
		internal const string	PlkMinEdition							= "Standard";

		#endregion

		public const string LanguageName = "UnrealScript";
		/// <summary>
		/// Includes the leading dot, so comparisons against a path's extension need no dot added.
		/// </summary>
		public const string UnrealScriptExtension = ".uc";
		public const string UnrealScriptLibraryGuidString = "8AACDBC3-02C9-45A2-9CE5-FEA6230C4DAE";
		
		/// <summary>
		/// const, so the value is copied into every assembly that reads it at compile time;
		/// changing it needs those callers rebuilt too.
		/// </summary>
		public const IconImageIndex UcProject = IconImageIndex.VB6Project;
		/// <summary>
		/// Built once when the type initializes; Guid parsing accepts the string without braces, so
		/// a malformed edit to the string above throws at type initialization rather than at first
		/// use.
		/// </summary>
		public static readonly Guid UnrealScriptLibraryGuid = new Guid(UnrealScriptLibraryGuidString);

		/// <summary>
		/// Separates a state from the name that qualifies it, so the same character cannot appear
		/// inside a single identifier part.
		/// </summary>
		public const char StateSeparatorChar = '.';

		/// <summary>
		/// Identifies whether the project handler supports UnrealScript projects.
		/// </summary>
		public const int UnrealScriptProjectFeature = 1;

		/// <summary>
		/// Identifies whether the project handler supports syntax highlighting.
		/// </summary>
		public const int SyntaxHighlightingFeature = 20;

		/// <summary>
		/// Identifies whether the project handler supports semantic highlighting.
		/// </summary>
		public const int SemanticHighlightingFeature = 21;

		/// <summary>
		/// Identifies whether the project handler supports smart indenting.
		/// </summary>
		public const int SmartIndentFeature = 22;

		/// <summary>
		/// Identifies whether the project handler supports basic completion.
		/// </summary>
		public const int BasicCompletionFeature = 23;

		/// <summary>
		/// Identifies whether the project handler supports code formatting.
		/// </summary>
		public const int CodeFormattingFeature = 24;

		/// <summary>
		/// Identifies whether the project handler supports editor navigation.
		/// </summary>
		public const int EditorNavigationFeature = 25;

		/// <summary>
		/// Identifies whether the project handler supports project navigation.
		/// </summary>
		public const int ProjectNavigationFeature = 26;

		/// <summary>
		/// Identifies whether the project handler supports refactoring.
		/// </summary>
		public const int RefactoringFeature = 27;

		/// <summary>
		/// Identifies whether the project handler supports native project integration.
		/// </summary>
		public const int NativeProjectIntegrationFeature = 28;

		/// <summary>
		/// Identifies whether the project handler supports debugging.
		/// </summary>
		public const int DebuggingFeature = 40;

		/// <summary>
		/// Identifies whether the project handler supports decompiling packages.
		/// </summary>
		public const int DecompilerFeature = 41;

		/// <summary>
		/// Identifies whether the project handler supports memory windows.
		/// </summary>
		public const int MemoryWindowFeature = 42;

		/// <summary>
		/// Identifies whether the project handler supports native debugging.
		/// </summary>
		public const int NativeDebuggingFeature = 43;

		/// <summary>
		/// Identifies whether the project handler supports mobile device debugging.
		/// </summary>
		public const int MobileDeviceDebuggingFeature = 44;

		/// <summary>
		/// Identifies whether the project handler supports console debugging.
		/// </summary>
		public const int ConsoleDebuggingFeature = 45;

		/// <summary>
		/// Identifies whether the project handler supports custom automation, such as
		/// custom data providers, Kismet actions, and procedural geometry.
		/// </summary>
		public const int AutomationFeature = 60;

		/// <summary>
		/// Kept apart from PlkVersion; a change to one does not update the other.
		/// </summary>
		public const string AssemblyVersion = "1.3.0.5";
	}
}

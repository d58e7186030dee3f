/*
 * Provides a COM-visible project property page for launch and debug settings, backed by a
 * UcDebugPropertyPagePanel that the base class obtains through CreatePropertyPagePanel.
 * BindProperties loads per-user configuration values into the panel, and ApplyChanges writes the
 * same keys back. The panel is also placed on the project's shared build options.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages
{
	/// <summary>
	/// The fixed GUID is how COM identifies this page, so changing it gives the page a new
	/// identity.
	/// </summary>
	[ComVisible(true), Guid("83A51EB1-EAB6-435d-9B21-BA1943512759")]
	internal class UcDebugPropertyPage : UcPropertyPage
	{
		public UcDebugPropertyPage()
		{
			// Sets the name the base class uses for this page.
			PageName = "Debug";
		}

		/// <summary>
		/// Hides the base property with the concrete panel type. The cast holds only because
		/// CreatePropertyPagePanel returns a UcDebugPropertyPagePanel.
		/// </summary>
		public new UcDebugPropertyPagePanel PropertyPagePanel	{get {return (UcDebugPropertyPagePanel)((UcPropertyPage)this).PropertyPagePanel;}}

		protected override UcPropertyPagePanel CreatePropertyPagePanel()
		{
			// Factory the base class calls to build the panel. Returning another type would make
			// the cast in PropertyPagePanel throw InvalidCastException.
			return new UcDebugPropertyPagePanel(this);
		}

		protected override void BindProperties()
		{
            if (this.ProjectManager != null)
            {
                // Stores the panel object itself rather than a copy of its values, so code reading
                // SharedBuildOptions.Debug sees whatever the panel currently holds.
                ProjectManager.SharedBuildOptions.Debug = PropertyPagePanel;
            }
			// ProjectFolder comes from the project manager and is not among the keys ApplyChanges
			// saves.
			PropertyPagePanel.ProjectFolder			= this.ProjectManager.ProjectFolder;
			// Every setting uses PST_USER_FILE, so it is stored per user rather than in the shared
			// project file. Several keys differ from the panel property names, for example
			// StartExecutable is stored as "StartProgram" and NoMovies as "NoStartupMovies". Keep
			// each key identical here and in ApplyChanges.
			PropertyPagePanel.StartExecutable		= GetConfigProperty("StartProgram", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.ExtraArguments		= GetConfigProperty("CmdArgs", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.LoadMapAtStartup		= GetConfigPropertyBoolean("LoadMapAtStartup", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.StartupMap			= GetConfigProperty("StartupMap", _PersistStorageType.PST_USER_FILE);
            PropertyPagePanel.LoadGameType          = GetConfigPropertyBoolean("LoadGameType", _PersistStorageType.PST_USER_FILE);
            PropertyPagePanel.UserGameType          = GetConfigProperty("UserGameType", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.NoSound				= GetConfigPropertyBoolean("NoSound", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.NoMovies				= GetConfigPropertyBoolean("NoStartupMovies", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.UseUnpublished		= GetConfigPropertyBoolean("UseUnpublished", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.ForceWindowed			= GetConfigPropertyBoolean("ForceWindowedMode", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.WindowWidth			= GetConfigPropertyInt32("WindowWidth", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.WindowHeight			= GetConfigPropertyInt32("WindowHeight", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.ShowLogWindow			= GetConfigPropertyBoolean("ShowLogWindow", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.LogWindowX			= GetConfigPropertyInt32("LogWindowX", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.LogWindowY			= GetConfigPropertyInt32("LogWindowY", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.LogToFile				= GetConfigPropertyBoolean("LogToFile", _PersistStorageType.PST_USER_FILE);
			PropertyPagePanel.LogFileName			= GetConfigProperty("LogFile", _PersistStorageType.PST_USER_FILE);
		}

		/// <summary>
		/// Writes the same 17 keys that BindProperties reads, each with the overload matching its
		/// panel type (string, bool or int), then returns true.
		/// </summary>
		protected override bool ApplyChanges()
		{
			SetConfigProperty("StartProgram", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.StartExecutable);
			SetConfigProperty("CmdArgs", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.ExtraArguments);
			SetConfigProperty("LoadMapAtStartup", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.LoadMapAtStartup);
			SetConfigProperty("StartupMap", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.StartupMap);
            SetConfigProperty("LoadGameType", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.LoadGameType);
            SetConfigProperty("UserGameType", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.UserGameType);
			SetConfigProperty("NoSound", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.NoSound);
			SetConfigProperty("NoStartupMovies", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.NoMovies);
			SetConfigProperty("UseUnpublished", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.UseUnpublished);
			SetConfigProperty("ForceWindowedMode", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.ForceWindowed);
			SetConfigProperty("WindowWidth", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.WindowWidth);
			SetConfigProperty("WindowHeight", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.WindowHeight);
			SetConfigProperty("ShowLogWindow", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.ShowLogWindow);
			SetConfigProperty("LogWindowX", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.LogWindowX);
			SetConfigProperty("LogWindowY", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.LogWindowY);
			SetConfigProperty("LogToFile", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.LogToFile);
			SetConfigProperty("LogFile", _PersistStorageType.PST_USER_FILE, PropertyPagePanel.LogFileName);
			return true;
		}
	}
}

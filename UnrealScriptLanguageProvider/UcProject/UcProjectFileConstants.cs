namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
	/// <summary>
	/// Stores constant values used in file handling in unrealscript packages.
	/// </summary>
	internal static class UcProjectFileConstants
	{
		/// <summary>
		/// -1 marks a value that has not been set, so real values must never be negative.
		/// </summary>
		public const int UnspecifiedValue = -1;
		public const string Config = "Config";
		public const string Localization = "Localization";
	}
}

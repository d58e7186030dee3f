namespace VelraVik.UnrealScriptLanguageProvider
{
	/// <summary>
	/// Ids of the language service's licensed features, as LicenseManager.TryEnableUserFeature
	/// takes them. The compiler (lexer, parser, library, background parsing) is the general
	/// UnrealScript feature; the others name features of the editor band of UcConstants.
	/// </summary>
	internal static class MockedLicensing
	{
		public const int GeneralFeatureCompiler = UcConstants.UnrealScriptProjectFeature;
		public const int GeneralFeatureNavigationBar = UcConstants.EditorNavigationFeature;
		public const int GeneralFeatureSourceHelper = UcConstants.SmartIndentFeature;
	}
}

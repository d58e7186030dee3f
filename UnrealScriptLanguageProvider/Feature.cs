namespace VelraVik.UnrealScriptLanguageProvider
{
	/// <summary>
	/// Ids of the colorizer's licensed features, as LicenseManager.TryEnableUserFeature takes them.
	/// They only name features of the UcConstants bands; whether one is allowed is the licence's
	/// decision.
	/// </summary>
	internal static class Feature
	{
		public const int SyntaxHighlighting = UcConstants.SyntaxHighlightingFeature;
		public const int Semantics = UcConstants.SemanticHighlightingFeature;
		public const int Completion = UcConstants.BasicCompletionFeature;
	}
}

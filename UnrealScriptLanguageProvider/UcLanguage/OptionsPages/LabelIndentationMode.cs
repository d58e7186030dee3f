using System;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages
{
	/// <summary>
	/// Specifies the indentation mode of labels.
	/// </summary>
	[Serializable]
	public enum LabelIndentationMode
	{
		/// <summary>
		/// Specifies that labels will be placed at column 1.
		/// </summary>
		LeftmostColumn,

		/// <summary>
		/// Specifies that labels will be de-indented 1 level.
		/// </summary>
		OneIndentLess,

		/// <summary>
		/// Specifies that labels will be indented at the same level as normal code.
		/// </summary>
		IndentNormally
	}
}

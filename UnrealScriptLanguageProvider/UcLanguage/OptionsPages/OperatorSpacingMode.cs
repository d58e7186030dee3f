using System;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages
{
	/// <summary>
	/// Specifies the autocorrect mode when an operator is typed.
	/// </summary>
	[Serializable]
	public enum OperatorSpacingMode
	{
		/// <summary>
		/// Specifies that spaces will be inserted before and after the operator.
		/// </summary>
		Insert,

		/// <summary>
		/// Specifies that no change will be made during an operator keypress.
		/// </summary>
		Ignore,

		/// <summary>
		/// Specifies that spaces will be removed before and after the operator.
		/// </summary>
		Remove
	}
}

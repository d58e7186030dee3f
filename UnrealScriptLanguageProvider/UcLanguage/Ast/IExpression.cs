using System.Collections.Generic;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
	/// <summary>
	/// Stores information about an expression.
	/// </summary>
	public interface IExpression
	{
		// Methods

		/// <summary>
		/// Evaluates the specified expression and returns the elements associated
		/// with it.
		/// </summary>
		IEnumerable<IDeclaration> Evaluate2(int line, int col, ParseReason reason);

		// Properties

		/// <summary>
		/// Retrieves the text span.
		/// </summary>
		TextSpan Span { get; }
	}
}

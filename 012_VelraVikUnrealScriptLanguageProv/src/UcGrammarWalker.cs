namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
	using Antlr.Runtime;
	using IToken = Antlr.Runtime.IToken;
	using Antlr.Runtime.Tree;
	using List		= System.Collections.Generic.List<object>;
	
	using Antlr.VisualStudio.Package;

    using System.Collections.Generic;

    using System.CodeDom.Compiler;

	public partial  class UcGrammarWalker : TreeParser
	{
	}
}

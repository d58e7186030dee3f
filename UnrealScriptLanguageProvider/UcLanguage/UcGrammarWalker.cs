namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
	using Antlr.Runtime;
	using IToken = Antlr.Runtime.IToken;
	using Antlr.Runtime.Tree;
	using List		= System.Collections.Generic.List<object>;
	
	using Antlr.VisualStudio.Package;
	using Antlr.VisualStudio.Package.Extensions;

    using System.Collections.Generic;

    using System.CodeDom.Compiler;

	using System;
	using System.Linq;
	using Microsoft.VisualStudio.TextManager.Interop;
	using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
	using MemberFlags = VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache.UcCachedMember.MemberFlags;
	using Severity = Microsoft.VisualStudio.Package.Severity;

	/// <summary>
	/// Walks the tree UcGrammarParser builds for one file and puts what the file declares into
	/// UcCache: the class, its consts, enums, structs, vars, functions (with parameters and, when
	/// method bodies are walked, locals), states with their functions, and the named objects of
	/// its default properties. The file's previous entries are replaced as a whole.
	/// </summary>
	public partial  class UcGrammarWalker : TreeParser
	{
		private UcCache _cache;
		private string _path;

		public UcGrammarWalker(ITreeNodeStream input)
			: base(input)
		{
		}

		public UcLanguageService Language { get; set; }

		public IAntlrErrorHandler ErrorHandler { get; set; }

		/// <summary>
		/// False for a pre-parse: function bodies are then not walked, so functions have no
		/// locals until the file is parsed in an editor.
		/// </summary>
		public bool GenerateMethodBodies { get; set; }

		/// <summary>
		/// Caches the declarations of the file at path. Nothing reads a code model from the
		/// result, so the list it returns is empty.
		/// </summary>
		public List<Pimp.CodeDom.ITypeDeclaration> Cache(string path)
		{
			_path = path;
			_cache = UcCache.Begin(path);
			try
			{
				CommonTree root = (CommonTree)input.TreeSource;
				foreach (CommonTree node in root.IsNil ? Children(root) : new[] { root })
				{
					if (node.Type == UcGrammarParser.AST_CLASS)
						WalkClass(node);
				}

				var references = new HashSet<string>();
				AddReferences(root, references);
				_cache.References.AddRange(references.ToArray());
			}
			catch (OperationCanceledException)
			{
				// The cache refuses a class that is not named as its file. The update below then
				// only removes what the file held before.
			}

			_cache.ApplyUpdate();
			return new List<Pimp.CodeDom.ITypeDeclaration>();
		}

		private void WalkClass(CommonTree tree)
		{
			CommonTree header = Child(tree, UcGrammarParser.AST_CLASSHEADER);
			CommonTree nameNode = header != null ? (CommonTree)header.GetChild(0) : null;
			if (nameNode == null)
			{
				Error(tree);
				return;
			}

			CommonTree extends = Child(header, UcGrammarParser.UK_EXTENDS);
			CommonTree within = Child(header, UcGrammarParser.UK_WITHIN);
			CommonTree modifiers = Child(header, UcGrammarParser.AST_MOD);
			CommonTree config = Children(modifiers).FirstOrDefault(m => string.Equals(m.Text, "config", StringComparison.OrdinalIgnoreCase));
			string configName = config == null ? null : GetTypeText((CommonTree)config.GetChild(0));

			var cachedClass = new UcCachedClass(nameNode.Text, GetTypeText(extends), GetTypeText(within),
				string.Equals(header.Text, "interface", StringComparison.OrdinalIgnoreCase), _path, configName);
			Add(cachedClass, tree, nameNode, Child(header, UcGrammarParser.DOC_COMMENT), true);

			CommonTree body = Child(tree, UcGrammarParser.AST_BODY);
			foreach (CommonTree part in Children(body))
				WalkMember(part, cachedClass);
		}

		/// <summary>
		/// One declaration of a class, struct or state body; anything that declares nothing
		/// (cpptext, replication, empty statements) is passed over.
		/// </summary>
		private void WalkMember(CommonTree tree, UcCachedType parent)
		{
			switch (tree.Type)
			{
			case UcGrammarParser.UK_CONST:
				WalkConst(tree, parent);
				break;

			case UcGrammarParser.UK_ENUM:
				WalkEnum(tree, parent);
				break;

			case UcGrammarParser.UK_STRUCT:
				WalkStruct(tree, parent);
				break;

			case UcGrammarParser.UK_VAR:
				foreach (UcCachedVar var in WalkVars(tree, parent))
				{
					parent.Members.Add(var);
					// Vars of a class are scopes, which gives the source its var spans.
					if (parent is UcCachedClass)
					{
						_cache.AddElement(var);
						_cache.AddScope(var);
					}
				}
				break;

			case UcGrammarParser.AST_FUNC:
				WalkFunction(tree, parent);
				break;

			case UcGrammarParser.UK_STATE:
				WalkState(tree, parent);
				break;

			case UcGrammarParser.AST_DEFAULTPROPERTIES:
				WalkDefaultProperties(tree, parent);
				break;
			}
		}

		private void WalkConst(CommonTree tree, UcCachedType parent)
		{
			CommonTree nameNode = (CommonTree)tree.GetChild(0);
			CommonTree value = Children(tree).Skip(1).LastOrDefault(c => c.Type != UcGrammarParser.DOC_COMMENT);
			var cachedConst = new UcCachedConst(nameNode.Text, value != null ? value.Text : null, parent);
			SetLocation(cachedConst, tree, nameNode, Child(tree, UcGrammarParser.DOC_COMMENT));
			parent.Members.Add(cachedConst);
		}

		private void WalkEnum(CommonTree tree, UcCachedType parent)
		{
			CommonTree nameNode = (CommonTree)tree.GetChild(0);
			var cachedEnum = new UcCachedEnum(nameNode.Text, _path);
			Add(cachedEnum, tree, nameNode, Child(tree, UcGrammarParser.DOC_COMMENT), true);
			parent.Members.Add(cachedEnum);

			// Members without a value are numbered from 0, as the compiler does.
			int index = 0;
			foreach (CommonTree member in Children(tree).Where(c => c.Type == UcGrammarParser.AST_ENUMMEMBER))
			{
				CommonTree memberName = (CommonTree)member.GetChild(0);
				CommonTree value = Children(member).Skip(1).FirstOrDefault(c => c.Type != UcGrammarParser.DOC_COMMENT);
				var cachedMember = new UcCachedEnumMember(memberName.Text, value != null ? value.Text : index.ToString(), _path, cachedEnum);
				SetLocation(cachedMember, member, memberName, Child(member, UcGrammarParser.DOC_COMMENT));
				cachedEnum.Members.Add(cachedMember);
				index++;
			}
		}

		private void WalkStruct(CommonTree tree, UcCachedType parent)
		{
			CommonTree nameNode = Children(tree).FirstOrDefault(c => c.Type != UcGrammarParser.AST_MOD);
			if (nameNode == null)
			{
				Error(tree);
				return;
			}

			var cachedStruct = new UcCachedStruct(nameNode.Text, GetTypeText(Child(tree, UcGrammarParser.UK_EXTENDS)), _path);
			Add(cachedStruct, tree, nameNode, Child(tree, UcGrammarParser.DOC_COMMENT), true);
			parent.Members.Add(cachedStruct);

			foreach (CommonTree member in Children(Child(tree, UcGrammarParser.AST_MEMBERS)))
				WalkMember(member, cachedStruct);
		}

		/// <summary>
		/// Reads ^(UK_VAR doc? ^(AST_MOD modifiers) type name names*), and the same shape under
		/// UK_LOCAL; a name carries its static array size as its child.
		/// </summary>
		private IEnumerable<UcCachedVar> WalkVars(CommonTree tree, UcCachedElementBase parent)
		{
			CommonTree doc = Child(tree, UcGrammarParser.DOC_COMMENT);
			List<CommonTree> parts = Children(tree).Where(c => c.Type != UcGrammarParser.DOC_COMMENT).ToList();
			if (parts.Count < 3)
			{
				Error(tree);
				yield break;
			}

			MemberFlags flags = GetFlags(parts[0]);
			CommonTree type = parts[1];
			foreach (CommonTree nameNode in parts.Skip(2))
			{
				UcCachedVar var;
				if (type.Type == UcGrammarParser.AST_DYNARRAY)
					var = new UcCachedVar(nameNode.Text, GetTypeText((CommonTree)type.GetChild(type.ChildCount - 1)), string.Empty, parent);
				else if (nameNode.ChildCount > 0)
					var = new UcCachedVar(nameNode.Text, GetTypeText(type), GetTypeText((CommonTree)nameNode.GetChild(0)), parent);
				else
					var = new UcCachedVar(nameNode.Text, GetTypeText(type), parent);

				var.Flags = flags;
				SetLocation(var, tree, nameNode, doc);
				yield return var;
			}
		}

		/// <summary>
		/// Reads ^(AST_FUNC ^(AST_MOD modifiers) doc kind name ^(AST_RET type?) ^(AST_PARAMS
		/// params) body?).
		/// </summary>
		private void WalkFunction(CommonTree tree, UcCachedType parent)
		{
			CommonTree returns = Child(tree, UcGrammarParser.AST_RET);
			int returnsIndex = returns != null ? returns.ChildIndex : -1;
			CommonTree nameNode = returnsIndex > 0 ? (CommonTree)tree.GetChild(returnsIndex - 1) : null;
			CommonTree kind = returnsIndex > 1 ? (CommonTree)tree.GetChild(returnsIndex - 2) : null;
			if (nameNode == null || kind == null || kind.Type == UcGrammarParser.DOC_COMMENT)
			{
				Error(tree);
				return;
			}

			var method = new UcCachedMethod(nameNode.Text, parent, GetTypeText((CommonTree)returns.GetChild(0)));
			method.Flags = GetFlags(Child(tree, UcGrammarParser.AST_MOD));
			if (kind.Type == UcGrammarParser.UK_EVENT)
				method.Flags |= MemberFlags.Event;
			else if (kind.Type == UcGrammarParser.UK_DELEGATE)
				method.Flags |= MemberFlags.Delegate;

			foreach (CommonTree parameter in Children(Child(tree, UcGrammarParser.AST_PARAMS)))
			{
				// ^(AST_PARAM name doc type? ^(AST_MOD modifiers)); the parser reports a missing type.
				CommonTree parameterName = (CommonTree)parameter.GetChild(0);
				if (parameterName == null)
					continue;

				CommonTree type = parameter.ChildCount == 4 ? (CommonTree)parameter.GetChild(2) : null;
				var cachedParameter = new UcCachedVar(parameterName.Text, GetTypeText(type), method);
				cachedParameter.Flags = GetFlags(Child(parameter, UcGrammarParser.AST_MOD));
				SetLocation(cachedParameter, parameterName, parameterName, Child(parameter, UcGrammarParser.DOC_COMMENT));
				method.Parameters.Add(cachedParameter);
			}

			CommonTree body = Child(tree, UcGrammarParser.AST_BLOCK);
			if (GenerateMethodBodies && body != null)
			{
				foreach (CommonTree local in Children(body).Where(c => c.Type == UcGrammarParser.UK_LOCAL))
				{
					foreach (UcCachedVar var in WalkVars(local, method))
						method.Locals.Add(var);
				}
			}

			Add(method, tree, nameNode, Child(tree, UcGrammarParser.DOC_COMMENT), true);
			parent.Members.Add(method);
		}

		/// <summary>
		/// Reads ^(UK_STATE name (UK_EXTENDS name)? doc ^(AST_MEMBERS functions)). The state's
		/// modifiers, ignores list and labels are not in the tree.
		/// </summary>
		private void WalkState(CommonTree tree, UcCachedType parent)
		{
			CommonTree nameNode = (CommonTree)tree.GetChild(0);
			var state = new UcCachedState(nameNode.Text, GetTypeText(Child(tree, UcGrammarParser.UK_EXTENDS)), parent.Name, _path);
			Add(state, tree, nameNode, Child(tree, UcGrammarParser.DOC_COMMENT), true);
			parent.Members.Add(state);

			foreach (CommonTree member in Children(Child(tree, UcGrammarParser.AST_MEMBERS)))
				WalkMember(member, state);
		}

		/// <summary>
		/// Lists the subobjects that name their class (Begin Object Class=... Name=...) of the
		/// default properties, nested ones included, by their names in lower case as the source
		/// looks them up.
		/// </summary>
		private void WalkDefaultProperties(CommonTree tree, UcCachedType type)
		{
			foreach (CommonTree item in Children(tree))
			{
				if (item.Type != UcGrammarParser.AST_NAMED_OBJECT)
					continue;

				CommonTree name = Child(item, UcGrammarParser.AST_NAME);
				CommonTree objectClass = Child(item, UcGrammarParser.AST_TYPE);
				if (objectClass != null && objectClass.ChildCount > 0)
					type.NamedObjects.Add(new NamedObject(
						name != null && name.ChildCount > 0 ? name.GetChild(0).Text.ToLowerInvariant() : null,
						objectClass.GetChild(0).Text));
				WalkDefaultProperties(item, type);
			}
		}

		/// <summary>
		/// Every identifier in the file goes into the file's referenced names, in lower case as
		/// UcCache.GetFilesThatReference looks them up.
		/// </summary>
		private static void AddReferences(CommonTree tree, HashSet<string> references)
		{
			if (tree.Type == UcGrammarParser.IDENTIFIER && !string.IsNullOrEmpty(tree.Text))
				references.Add(tree.Text.ToLowerInvariant());

			foreach (CommonTree child in Children(tree))
				AddReferences(child, references);
		}

		private void Add(UcCachedElementBase element, CommonTree tree, CommonTree nameNode, CommonTree doc, bool scope)
		{
			SetLocation(element, tree, nameNode, doc);
			_cache.AddElement(element);
			if (scope)
				_cache.AddScope(element);
		}

		/// <summary>
		/// The span runs over the tokens the parser gave the declaration, and go-to lands on its
		/// name.
		/// </summary>
		private void SetLocation(UcCachedElementBase element, CommonTree tree, CommonTree nameNode, CommonTree doc)
		{
			TextSpan seek = GetToken(nameNode.TokenStartIndex, nameNode.Token).ToTextSpan();
			TextSpan start = GetToken(tree.TokenStartIndex, tree.Token).ToTextSpan();
			TextSpan end = GetToken(tree.TokenStopIndex, nameNode.Token).ToTextSpan();
			if (start.iStartLine < 0)
				start = seek;

			// A span that does not run forwards (a token of an include file) is the name alone.
			TextSpan span = new TextSpan { iStartLine = start.iStartLine, iStartIndex = start.iStartIndex, iEndLine = end.iEndLine, iEndIndex = end.iEndIndex };
			if (!Microsoft.VisualStudio.Package.TextSpanHelper.IsPositive(span) || !Microsoft.VisualStudio.Package.TextSpanHelper.ContainsInclusive(span, seek.iStartLine, seek.iStartIndex))
				span = seek;

			element.Location = new CodeSpan(_path, span, seek);
			if (doc != null)
				element.Description = doc.Text;
		}

		private IToken GetToken(int index, IToken fallback)
		{
			ITokenStream tokens = input.TokenStream;
			if (tokens != null && index >= 0 && index < tokens.Count)
				return tokens.Get(index);

			return fallback;
		}

		private static MemberFlags GetFlags(CommonTree modifiers)
		{
			MemberFlags flags = MemberFlags.Public;
			foreach (CommonTree modifier in Children(modifiers))
			{
				switch ((modifier.Text ?? string.Empty).ToLowerInvariant())
				{
				case "private": flags |= MemberFlags.Private; break;
				case "protected": flags |= MemberFlags.Protected; break;
				case "native": flags |= MemberFlags.Native; break;
				case "static": flags |= MemberFlags.Static; break;
				case "final": flags |= MemberFlags.Final; break;
				case "simulated": flags |= MemberFlags.Simulated; break;
				case "server": flags |= MemberFlags.Server; break;
				case "client": flags |= MemberFlags.Client; break;
				case "exec": flags |= MemberFlags.Exec; break;
				case "reliable": flags |= MemberFlags.Reliable; break;
				case "latent": flags |= MemberFlags.Latent; break;
				case "out": flags |= MemberFlags.Out; break;
				case "const": flags |= MemberFlags.Const; break;
				case "coerce": flags |= MemberFlags.Coerce; break;
				case "optional": flags |= MemberFlags.Optional; break;
				case "config": flags |= MemberFlags.Config; break;
				case "globalconfig": flags |= MemberFlags.GlobalConfig; break;
				case "transient": flags |= MemberFlags.Transient; break;
				case "editconst": flags |= MemberFlags.EditConst; break;
				}
			}

			return flags;
		}

		/// <summary>
		/// The type as written: a qualified name, a keyword type, class&lt;T&gt;, array&lt;T&gt; or
		/// delegate&lt;T&gt;, or the name a keyword such as extends or within holds; empty where
		/// the tree has none.
		/// </summary>
		private static string GetTypeText(CommonTree tree)
		{
			if (tree == null)
				return string.Empty;

			switch (tree.Type)
			{
			case UcGrammarParser.UK_EXTENDS:
			case UcGrammarParser.UK_WITHIN:
				return GetTypeText((CommonTree)tree.GetChild(0));

			case UcGrammarParser.AST_CLASSTYPE:
				return tree.ChildCount > 0 ? "class<" + GetTypeText((CommonTree)tree.GetChild(tree.ChildCount - 1)) + ">" : tree.Text;

			case UcGrammarParser.AST_DYNARRAY:
				return "array<" + GetTypeText((CommonTree)tree.GetChild(tree.ChildCount - 1)) + ">";

			case UcGrammarParser.UK_DELEGATE:
				return tree.ChildCount > 0 ? "delegate<" + GetTypeText((CommonTree)tree.GetChild(tree.ChildCount - 1)) + ">" : tree.Text;

			default:
				// An AST_QID node holds the whole dotted name as its text.
				return tree.Text ?? string.Empty;
			}
		}

		private void Error(CommonTree tree)
		{
			// Error nodes stand where the parser has already reported a syntax error.
			if (tree is CommonErrorNode || ErrorHandler == null)
				return;

			string text = tree.Text ?? string.Empty;
			ErrorHandler.AddError(string.Format("Declaration '{0}' could not be read.", text), tree.Line, tree.CharPositionInLine, Math.Max(text.Length, 1), Severity.Error, false);
		}

		private static CommonTree Child(CommonTree tree, int type)
		{
			return Children(tree).FirstOrDefault(c => c.Type == type);
		}

		private static IEnumerable<CommonTree> Children(CommonTree tree)
		{
			if (tree == null || tree.Children == null)
				return Enumerable.Empty<CommonTree>();

			return tree.Children.OfType<CommonTree>();
		}
	}
}

/*
 * Supplies the parser's predicate-driven DFA transitions for decisions 123, 124 and 160, small
 * helpers that read parameter names from tree nodes, builders of line-span mappings for cached
 * states, structs, enums, methods and variables, and the scope and return classes that rule code
 * stores values in. Each transition method peeks at the next token, evaluates a syntactic
 * predicate with the stream position restored afterwards, and returns the next DFA state. When
 * nothing applies, it either sets the failed flag or throws, depending on backtracking. The
 * parameter helpers fit together as filter, map, filter and select, since ToParameterNameEntry
 * reads Token and so needs a node that passed IsParameterNode.
 */
#pragma warning disable 1591

namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage 
{
	using System.Collections.Generic;
	using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
	using System;
	using Antlr.Runtime;
	using IList = global::System.Collections.IList;
	using ArrayList = global::System.Collections.ArrayList;

	using IDictionary = global::System.Collections.IDictionary;
	using Hashtable = global::System.Collections.Hashtable;

	using Antlr.Runtime.Tree;

public partial class UcGrammarParser : global::Antlr.VisualStudio.Package.AntlrParser
{
	/// <summary>
	/// Handles the states of decision 123 that need a predicate to resolve. For s equal to 0, 1 or
	/// 2 the outcome depends only on synpred45: success gives state 8, failure gives state 2. Any
	/// other s goes to the error path below.
	/// </summary>
	private int SpecialStateTransition123(DFA dfa, int s, global::Antlr.Runtime.IIntStream _input) //throws NoViableAltException
	{
		ITokenStream input = (ITokenStream)_input;
		int _s = s;
		switch (s)
		{
					case 0:
						int LA123_8 = input.LA(1);


						// The index is saved before Rewind moves the stream back to its last mark,
						// so that the Seek below can put the stream back here once the predicate
						// has run, leaving no net movement.
						int index123_8 = input.Index;
						input.Rewind();
						// -1 means no transition. It is what remains when no branch below applies.
						s = -1;
						// The else branch is unconditional, so in these three cases s always ends
						// as 8 or 2 and the method returns before reaching the error code.
						if ((EvaluatePredicate(synpred45_UcGrammar_fragment))) { s = 8; }

						else if ((true)) { s = 2; }


						input.Seek(index123_8);
						if (s >= 0) return s;
						break;
					case 1:
						int LA123_PlusSign = input.LA(1);


						int index123_PlusSign = input.Index;
						input.Rewind();
						s = -1;
						if ((EvaluatePredicate(synpred45_UcGrammar_fragment))) { s = 8; }

						else if ((true)) { s = 2; }


						input.Seek(index123_PlusSign);
						if (s >= 0) return s;
						break;
					case 2:
						int LA123_MinusSign = input.LA(1);


						int index123_MinusSign = input.Index;
						input.Rewind();
						s = -1;
						if ((EvaluatePredicate(synpred45_UcGrammar_fragment))) { s = 8; }

						else if ((true)) { s = 2; }


						input.Seek(index123_MinusSign);
						if (s >= 0) return s;
						break;
		}

		// While backtracking, a dead end only sets the failed flag and returns -1, so the
		// speculative parse fails quietly. Otherwise the exception is passed to the DFA and then
		// thrown.
		if (state.backtracking > 0) {state.failed = true; return -1;}
		NoViableAltException nvae123 =
			new NoViableAltException(dfa.Description, 123, _s, input);
		dfa.Error(nvae123);
		throw nvae123;
	}
	/// <summary>
	/// Same shape as decision 123, but gated on synpred47: success gives state 8, failure gives
	/// state 2.
	/// </summary>
	private int SpecialStateTransition124(DFA dfa, int s, global::Antlr.Runtime.IIntStream _input) //throws NoViableAltException
	{
		ITokenStream input = (ITokenStream)_input;
		int _s = s;
		switch (s)
		{
					case 0:
						int LA124_8 = input.LA(1);


						int index124_8 = input.Index;
						input.Rewind();
						s = -1;
						if ((EvaluatePredicate(synpred47_UcGrammar_fragment))) { s = 8; }

						else if ((true)) { s = 2; }


						input.Seek(index124_8);
						if (s >= 0) return s;
						break;
					case 1:
						int LA124_PlusSign = input.LA(1);


						int index124_PlusSign = input.Index;
						input.Rewind();
						s = -1;
						if ((EvaluatePredicate(synpred47_UcGrammar_fragment))) { s = 8; }

						else if ((true)) { s = 2; }


						input.Seek(index124_PlusSign);
						if (s >= 0) return s;
						break;
					case 2:
						int LA124_MinusSign = input.LA(1);


						int index124_MinusSign = input.Index;
						input.Rewind();
						s = -1;
						if ((EvaluatePredicate(synpred47_UcGrammar_fragment))) { s = 8; }

						else if ((true)) { s = 2; }


						input.Seek(index124_MinusSign);
						if (s >= 0) return s;
						break;
		}

		if (state.backtracking > 0) {state.failed = true; return -1;}
		NoViableAltException nvae124 =
			new NoViableAltException(dfa.Description, 124, _s, input);
		dfa.Error(nvae124);
		throw nvae124;
	}
	/// <summary>
	/// Decision 160 combines the next token with synpred52. LPAREN, LBRACKET, EQ and LBRACE lead to
	/// their own states only when the predicate holds. DOT goes to 9 without it, and several
	/// operator tokens go to state 2. Each case accepts its own subset.
	/// </summary>
	private int SpecialStateTransition160(DFA dfa, int s, global::Antlr.Runtime.IIntStream _input) //throws NoViableAltException
	{
		ITokenStream input = (ITokenStream)_input;
		int _s = s;
		switch (s)
		{
					case 0:
						int LA160_42 = input.LA(1);


						int index160_42 = input.Index;
						input.Rewind();
						s = -1;
						// Example: with LPAREN next and synpred52 failing, no branch matches, s
						// stays -1 and control falls through to the error path after the switch.
						if ((LA160_42 == LPAREN) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 6; }

						else if ((LA160_42 == LBRACKET) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 7; }

						else if ((LA160_42 == EQ) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 8; }

						else if ((LA160_42 == DOT)) { s = 9; }

						else if ((LA160_42 == LBRACE) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = AST_ARRAY_ADD; }

						else if ((LA160_42 == 62 || LA160_42 == 71 || LA160_42 == 106 || LA160_42 == 113 || LA160_42 == 119)) { s = 2; }

						else if (((LA160_42 >= LT && LA160_42 <= MINUS) || LA160_42 == TIMES)) { s = 2; }



						input.Seek(index160_42);
						if (s >= 0) return s;
						break;
					// Same tests as case 0, except that only MINUS and TIMES, not the whole range
					// from LT to MINUS, lead to state 2.
					case 1:
						int LA160_41 = input.LA(1);


						int index160_41 = input.Index;
						input.Rewind();
						s = -1;
						if ((LA160_41 == LPAREN) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 6; }

						else if ((LA160_41 == LBRACKET) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 7; }

						else if ((LA160_41 == EQ) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 8; }

						else if ((LA160_41 == DOT)) { s = 9; }

						else if ((LA160_41 == LBRACE) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = AST_ARRAY_ADD; }

						else if ((LA160_41 == 62 || LA160_41 == 71 || LA160_41 == 106 || LA160_41 == 113 || LA160_41 == 119)) { s = 2; }

						else if ((LA160_41 == MINUS || LA160_41 == TIMES)) { s = 2; }



						input.Seek(index160_41);
						if (s >= 0) return s;
						break;
					case 2:
						int LA160_43 = input.LA(1);


						int index160_43 = input.Index;
						input.Rewind();
						s = -1;
						if ((LA160_43 == LPAREN) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 6; }

						else if ((LA160_43 == LBRACKET) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 7; }

						else if ((LA160_43 == EQ) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 8; }

						else if ((LA160_43 == DOT)) { s = 9; }

						else if ((LA160_43 == LBRACE) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = AST_ARRAY_ADD; }

						else if ((LA160_43 == 62 || LA160_43 == 71 || LA160_43 == 106 || LA160_43 == 113 || LA160_43 == 119)) { s = 2; }

						else if ((LA160_43 == MINUS || LA160_43 == TIMES)) { s = 2; }



						input.Seek(index160_43);
						if (s >= 0) return s;
						break;
					case 3:
						int LA160_MinusSign = input.LA(1);


						int index160_MinusSign = input.Index;
						input.Rewind();
						s = -1;
						// The token itself is not checked here. synpred52 alone chooses
						// AST_ARRAY_ADD, and its failure gives 2.
						if ((EvaluatePredicate(synpred52_UcGrammar_fragment))) { s = AST_ARRAY_ADD; }

						else if ((true)) { s = 2; }


						input.Seek(index160_MinusSign);
						if (s >= 0) return s;
						break;
					// Only EQ with the predicate and a smaller operator set are accepted here.
					// LPAREN, LBRACKET, DOT or LBRACE leave s at -1 and end in the error path.
					case 4:
						int LA160_39 = input.LA(1);


						int index160_39 = input.Index;
						input.Rewind();
						s = -1;
						if ((LA160_39 == EQ) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 8; }

						else if ((LA160_39 == 62 || LA160_39 == 71 || LA160_39 == 106 || LA160_39 == 113)) { s = 2; }

						else if ((LA160_39 == MINUS || LA160_39 == TIMES)) { s = 2; }



						input.Seek(index160_39);
						if (s >= 0) return s;
						break;
					case 5:
						int LA160_40 = input.LA(1);


						int index160_40 = input.Index;
						input.Rewind();
						s = -1;
						if ((LA160_40 == 62 || LA160_40 == 71 || LA160_40 == 106 || LA160_40 == 113)) { s = 2; }

						else if (LA160_40 == MINUS || LA160_40 == TIMES) { s = 2; }

						else if ((LA160_40 == EQ) && ((EvaluatePredicate(synpred52_UcGrammar_fragment)))) { s = 8; }



						input.Seek(index160_40);
						if (s >= 0) return s;
						break;
		}

		if (state.backtracking > 0) {state.failed = true; return -1;}
		NoViableAltException nvae160 =
			new NoViableAltException(dfa.Description, 160, _s, input);
		dfa.Error(nvae160);
		throw nvae160;
	}

    /// <summary>
    /// True only for nodes whose token type is AST_OPERATOR. Token is read without a null check, so
    /// the node must have one.
    /// </summary>
    private static bool IsReturnTypeMarker(CommonTree i)
    {
        return i.Token.Type == AST_OPERATOR;
    }
    /// <summary>
    /// A node counts as a parameter only when both it and its token exist. ToParameterNameEntry
    /// depends on this test having passed.
    /// </summary>
    private static bool IsParameterNode(CommonTree child)
    {
        return child != null && child.Token != null;
    }
    /// <summary>
    /// Pairs the node with its token's text, so later steps can filter by name and still reach the
    /// node.
    /// </summary>
    private static ParameterNameEntry<CommonTree, string> ToParameterNameEntry(CommonTree child)
    {
        return new ParameterNameEntry<CommonTree, string>(child, child.Token.Text);
    }
    /// <summary>
    /// Immutable pair: both fields are readonly and set once in the constructor.
    /// </summary>
    private sealed class ParameterNameEntry<TChild, TText>
    {
        public readonly TChild child;
        public readonly TText text;

        public ParameterNameEntry(TChild child, TText text)
        {
            this.child = child;
            this.text = text;
        }
    }
    /// <summary>
    /// Keeps only entries whose token had text. An entry with null text is dropped here.
    /// </summary>
    private static bool HasParameterName(ParameterNameEntry<CommonTree, string> entry)
    {
        return entry.text != null;
    }
    private static string GetParameterNameFromEntry(ParameterNameEntry<CommonTree, string> entry)
    {
        return entry.text;
    }
    /// <summary>
    /// ToStringTree renders the whole subtree, so for a node with children the result includes
    /// their text as well as its own token.
    /// </summary>
    private static string GetNodeText(CommonTree child)
    {
        return child.ToStringTree();
    }
    /// <summary>
    /// Copies the element's name and the start and end lines of its location span into a new
    /// mapping. The name goes into _functionName whatever the element kind, so states, structs,
    /// enums and variables share one mapping shape with methods.
    /// </summary>
    private static UcSource.ElementSpanMapping GetStateSpanMapping(UcCachedState state)
    {
        return new UcSource.ElementSpanMapping
        {
            _functionName = state.Name,
            _startLine = state.Location.Span.iStartLine,
            _endLine = state.Location.Span.iEndLine
        };
    }
    private static UcSource.ElementSpanMapping GetStructSpanMapping(UcCachedStruct str)
    {
        return new UcSource.ElementSpanMapping
        {
            _functionName = str.Name,
            _startLine = str.Location.Span.iStartLine,
            _endLine = str.Location.Span.iEndLine
        };
    }
    private static UcSource.ElementSpanMapping GetEnumSpanMapping(UcCachedEnum e)
    {
        return new UcSource.ElementSpanMapping
        {
            _functionName = e.Name,
            _startLine = e.Location.Span.iStartLine,
            _endLine = e.Location.Span.iEndLine
        };
    }
    private static UcSource.ElementSpanMapping GetMethodSpanMapping(UcCachedMethod function)
    {
        return new UcSource.ElementSpanMapping
        {
            _functionName = function.Name,
            _startLine = function.Location.Span.iStartLine,
            _endLine = function.Location.Span.iEndLine
        };
    }
    private static UcSource.ElementSpanMapping GetVarSpanMapping(UcCachedVar var)
    {
        return new UcSource.ElementSpanMapping
        {
            _functionName = var.Name,
            _startLine = var.Location.Span.iStartLine,
            _endLine = var.Location.Span.iEndLine
        };
    }

	/// <summary>
	/// Holds a value shared across the rules nested inside a class definition. The constructor
	/// ignores the parser it is given, and name starts as null.
	/// </summary>
	protected sealed class classDefinition_scope
	{
		public string name;

		public classDefinition_scope(UcGrammarParser grammar)
		{
		}
	}

	/// <summary>
	/// Both lists start as null because the constructor creates nothing, so code must assign a list
	/// before adding to it.
	/// </summary>
	protected sealed class varDefinition_scope
	{
		public List<IToken> varnames;
		public List<CommonTree> types;

		public varDefinition_scope(UcGrammarParser grammar)
		{
		}
	}

	/// <summary>
	/// A rule result that carries the parsed modifiers alongside the inherited start, stop and
	/// tree.
	/// </summary>
	private sealed class varTypeAndNameAndDim_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public IList<CommonTree> modifiers;

		public varTypeAndNameAndDim_return(UcGrammarParser grammar)
		{
		}
	}

	private sealed class varType_return : AstParserRuleReturnScope<CommonTree, CommonToken>
	{
		public IList<CommonTree> modifiers;

		public varType_return(UcGrammarParser grammar)
		{
		}
	}

	/// <summary>
	/// Collects local-name tokens for a function body. The list starts as null until it is
	/// assigned.
	/// </summary>
	protected sealed class functionLocal_scope
	{
		public List<IToken> locals;

		public functionLocal_scope(UcGrammarParser grammar)
		{
		}
	}

	protected sealed class stateLocal_scope
	{
		public List<IToken> locals;

		public stateLocal_scope(UcGrammarParser grammar)
		{
		}
	}

	private partial class DFA19 : DFA
	{
		private const string DFA19_eotS = "Q\uFFFF";
		private const string DFA19_eofS = "Q\uFFFF";
		private const string DFA19_minS = "";
		private const string DFA19_maxS = "";
		private const string DFA19_acceptS = "";
		private const string DFA19_specialS = "";
		private static readonly string[] DFA19_transitionS;

		private static readonly short[] DFA19_eot;
		private static readonly short[] DFA19_eof;
		private static readonly char[] DFA19_min;
		private static readonly char[] DFA19_max;
		private static readonly short[] DFA19_accept;
		private static readonly short[] DFA19_special;
		private static readonly short[][] DFA19_transition;
	}
} // partial class UcGrammarParser
} // namespace
#pragma warning restore 1591

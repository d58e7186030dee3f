using System;

using Antlr.Runtime;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
public partial class UcGrammarParser : AntlrParser {

	/// <summary>
	/// One entry per decision; only the [Conditional("ANTLR_DEBUG")] hooks read it.
	/// </summary>
	private static readonly bool[] decisionCanBacktrack = new bool[246];

	// $ANTLR start synpred1_UcGrammar
	private void synpred1_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:404:30: ( LBRACKET )
	    {
	        Match(input,LBRACKET,Follow._LBRACKET_in_synpred1_UcGrammar1451); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred1_UcGrammar

	// $ANTLR start synpred2_UcGrammar
	private void synpred2_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:599:4: ( UK_CONST )
	    {
	        Match(input,UK_CONST,Follow._UK_CONST_in_synpred2_UcGrammar1647); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred2_UcGrammar

	// $ANTLR start synpred3_UcGrammar
	private void synpred3_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:600:4: ( UK_VAR )
	    {
	        Match(input,UK_VAR,Follow._UK_VAR_in_synpred3_UcGrammar1658); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred3_UcGrammar

	// $ANTLR start synpred4_UcGrammar
	private void synpred4_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:621:3: ( ~ ( UK_FUNCTION | UK_EVENT | UK_DELEGATE | UK_OPERATOR | UK_PREOPERATOR | UK_POSTOPERATOR | UK_STATE ) stateModifier )
	    {
	        // A modifier is taken only while the keyword that opens the function or state is
	        // still ahead; stateModifier alone would also take that keyword as a name.
	        int LA4_0 = input.LA(1);
	        if (LA4_0 == UK_FUNCTION || LA4_0 == UK_EVENT || LA4_0 == UK_DELEGATE || (LA4_0 >= UK_OPERATOR && LA4_0 <= UK_PREOPERATOR) || LA4_0 == UK_STATE)
	        {
	            state.failed = true; return ;
	        }
	        PushFollow(Follow._stateModifier_in_functionOrStateDefinition1720);
	        stateModifier();
	        PopFollow();
	        if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred4_UcGrammar

	// $ANTLR start synpred5_UcGrammar
	private void synpred5_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:634:3: ( ~ ( UK_FUNCTION | UK_EVENT | UK_DELEGATE | UK_OPERATOR | UK_PREOPERATOR | UK_POSTOPERATOR ) stateModifier )
	    {
	        // The same test for the functions of a state body, where no state keyword follows.
	        int LA5_0 = input.LA(1);
	        if (LA5_0 == UK_FUNCTION || LA5_0 == UK_EVENT || LA5_0 == UK_DELEGATE || (LA5_0 >= UK_OPERATOR && LA5_0 <= UK_PREOPERATOR))
	        {
	            state.failed = true; return ;
	        }
	        PushFollow(Follow._stateModifier_in_fullFunctionDefinition1845);
	        stateModifier();
	        PopFollow();
	        if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred5_UcGrammar

	// $ANTLR start synpred6_UcGrammar
	private void synpred6_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1870:20: ( ~ IDENTIFIER | IDENTIFIER ~ ( LBRACE | UK_EXTENDS ) )
	    {
	        // An identifier followed by the body or by extends is the struct name; any other
	        // modifier token, a native type spec's brace included, is a modifier.
	        if (input.LA(1) == IDENTIFIER)
	        {
	            Match(input,IDENTIFIER,Follow._IDENTIFIER_in_synpred6_UcGrammar1927); if (state.failed) return ;
	            if (input.LA(1) != LBRACE && input.LA(1) != UK_EXTENDS && input.LA(1) != EOF)
	            {
	                input.Consume();
	                state.errorRecovery = false;state.failed = false;
	            }
	            else
	            {
	                if (state.backtracking > 0) {state.failed = true; return ;}
	                MismatchedSetException mse = new MismatchedSetException(null,input);
	                throw mse;
	            }
	        }
	        else if (input.LA(1) == UK_NATIVE || input.LA(1) == LBRACE || input.LA(1) == UK_CLASS || (input.LA(1) >= UK_CONST && input.LA(1) <= UK_DEFAULT) || input.LA(1) == UK_DELEGATE || input.LA(1) == UK_DOT || input.LA(1) == UK_EVENT || input.LA(1) == UK_FILTEREDITORONLY || (input.LA(1) >= UK_FUNCTION && input.LA(1) <= UK_GOTO) || input.LA(1) == UK_INTERFACE || input.LA(1) == UK_NAME || input.LA(1) == UK_PRIVATE || (input.LA(1) >= UK_STATE && input.LA(1) <= UK_STRING) || input.LA(1) == UK_SWITCH)
	        {
	            input.Consume();
	            state.errorRecovery = false;state.failed = false;
	        }
	        else
	        {
	            if (state.backtracking > 0) {state.failed = true; return ;}
	            MismatchedSetException mse = new MismatchedSetException(null,input);
	            throw mse;
	        }
	    }
	}
	// $ANTLR end synpred6_UcGrammar

	// $ANTLR start synpred7_UcGrammar
	private void synpred7_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1880:7: ( LT )
	    {
	        Match(input,LT,Follow._LT_in_synpred7_UcGrammar2002); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred7_UcGrammar

	// $ANTLR start synpred8_UcGrammar
	private void synpred8_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1882:7: ( SEMI )
	    {
	        Match(input,SEMI,Follow._SEMI_in_synpred8_UcGrammar2016); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred8_UcGrammar

	// $ANTLR start synpred9_UcGrammar
	private void synpred9_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:365:7: ( SEMI )
	    {
	        Match(input,SEMI,Follow._SEMI_in_synpred9_UcGrammar2236); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred9_UcGrammar

	// $ANTLR start synpred10_UcGrammar
	private void synpred10_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:950:5: ( ~ UK_FUNCTION varModifierOrName )
	    {
	        // The loop stops at "function", which the alternatives after it read as a type or a
	        // name.
	        if (input.LA(1) == UK_FUNCTION)
	        {
	            state.failed = true; return ;
	        }
	        PushFollow(Follow._varModifierOrName_in_varTypeAndNameAndDim2945);
	        varModifierOrName();
	        PopFollow();
	        if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred10_UcGrammar

	// $ANTLR start synpred11_UcGrammar
	private void synpred11_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:954:7: ( UK_ENUM )
	    {
	        Match(input,UK_ENUM,Follow._UK_ENUM_in_synpred11_UcGrammar2964); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred11_UcGrammar

	// $ANTLR start synpred12_UcGrammar
	private void synpred12_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:955:7: ( UK_STRUCT )
	    {
	        Match(input,UK_STRUCT,Follow._UK_STRUCT_in_synpred12_UcGrammar3009); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred12_UcGrammar

	// $ANTLR start synpred13_UcGrammar
	private void synpred13_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:956:7: ( UK_FUNCTION varName )
	    {
	        Match(input,UK_FUNCTION,Follow._UK_FUNCTION_in_synpred13_UcGrammar3054); if (state.failed) return ;
	        PushFollow(Follow._varName_in_synpred13_UcGrammar3056);
	        varName();
	        PopFollow();
	        if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred13_UcGrammar

	// $ANTLR start synpred14_UcGrammar
	private void synpred14_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:957:7: ( UK_FUNCTION )
	    {
	        Match(input,UK_FUNCTION,Follow._UK_FUNCTION_in_synpred14_UcGrammar3108); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred14_UcGrammar

	// $ANTLR start synpred15_UcGrammar
	private void synpred15_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:972:10: ( UK_ENUM )
	    {
	        Match(input,UK_ENUM,Follow._UK_ENUM_in_synpred15_UcGrammar3232); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred15_UcGrammar

	// $ANTLR start synpred16_UcGrammar
	private void synpred16_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:986:10: ( UK_STRUCT )
	    {
	        Match(input,UK_STRUCT,Follow._UK_STRUCT_in_synpred16_UcGrammar3260); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred16_UcGrammar

	// $ANTLR start synpred17_UcGrammar
	private void synpred17_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:999:10: ( UK_FUNCTION )
	    {
	        Match(input,UK_FUNCTION,Follow._UK_FUNCTION_in_synpred17_UcGrammar3288); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred17_UcGrammar

	// $ANTLR start synpred19_UcGrammar
	private void synpred19_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g3:251:3: ( functionModifierOrName )
	    {
	        PushFollow(Follow._functionModifierOrName_in_functionDefinition3605);
	        functionModifierOrName();
	        PopFollow();
	        if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred19_UcGrammar

	// $ANTLR start synpred20_UcGrammar
	private void synpred20_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g3:253:3: ( UK_CONST )
	    {
	        Match(input,UK_CONST,Follow._UK_CONST_in_synpred20_UcGrammar3623); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred20_UcGrammar

	// $ANTLR start synpred21_UcGrammar
	private void synpred21_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g3:255:5: ( SEMI )
	    {
	        Match(input,SEMI,Follow._SEMI_in_synpred21_UcGrammar3639); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred21_UcGrammar

	// $ANTLR start synpred22_UcGrammar
	private void synpred22_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g3:256:5: ( LBRACE )
	    {
	        Match(input,LBRACE,Follow._LBRACE_in_synpred22_UcGrammar3661); if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred22_UcGrammar

	// $ANTLR start synpred23_UcGrammar
	private void synpred23_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1062:5: ( operatorName )
	    {
	        PushFollow(Follow._operatorName_in_synpred23_UcGrammar3856);
	        operatorName();
	        PopFollow();
	        if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred23_UcGrammar

	// $ANTLR start synpred24_UcGrammar
	private void synpred24_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1102:5: ( functionParameterModifierOrName )
	    {
	        PushFollow(Follow._functionParameterModifierOrName_in_functionParameter4195);
	        functionParameterModifierOrName();
	        PopFollow();
	        if (state.failed) return ;
	    }
	}
	// $ANTLR end synpred24_UcGrammar

	#region DFA

	// The tables of decisions 19, 34, 123, 124 and 160 are lost. Each DFA predicts by hand from
	// LA(i) and the decision's syntactic predicates; where a special-state transition exists, its
	// start state is the test.

	private partial class DFA19
	{
		static DFA19()
		{
			DFA19_eot = DFA.UnpackEncodedString(DFA19_eotS);
			DFA19_eof = DFA.UnpackEncodedString(DFA19_eofS);
			DFA19_min = DFA.UnpackEncodedStringToUnsignedChars(DFA19_minS);
			DFA19_max = DFA.UnpackEncodedStringToUnsignedChars(DFA19_maxS);
			DFA19_accept = DFA.UnpackEncodedString(DFA19_acceptS);
			DFA19_special = DFA.UnpackEncodedString(DFA19_specialS);
			DFA19_transition = new short[0][];
		}

		public DFA19( BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition )
			: base(specialStateTransition)
		{
			this.recognizer = recognizer;
			this.decisionNumber = 19;
			this.eot = DFA19_eot;
			this.eof = DFA19_eof;
			this.min = DFA19_min;
			this.max = DFA19_max;
			this.accept = DFA19_accept;
			this.special = DFA19_special;
			this.transition = DFA19_transition;
		}

		public override string Description
		{
			get { return "()* loopback of 634:3: ( stateModifier )*"; }
		}

		/// <summary>
		/// From the start state a function keyword (states 1-4) ends the modifiers and the
		/// function definition begins; a modifier that synpred5 confirms (states 5-7) is taken.
		/// </summary>
		public override int Predict(IIntStream input)
		{
			int mark = input.Mark();
			try
			{
				int s = SpecialStateTransition(this, 0, input);
				return s >= 5 && s <= 7 ? 1 : 2;
			}
			finally
			{
				input.Rewind(mark);
			}
		}
	}

	private class DFA34 : DFA
	{
		public DFA34( BaseRecognizer recognizer )
		{
			this.recognizer = recognizer;
			this.decisionNumber = 34;
		}

		public override string Description
		{
			get { return "()* loopback of 142:7: ( stateModifier )*"; }
		}

		/// <summary>
		/// Another modifier is taken while a name or modifier still follows it; the last name
		/// before extends or the state body is the state's own name.
		/// </summary>
		public override int Predict(IIntStream input)
		{
			return IsStateModifierStart(input.LA(1)) && IsStateModifierStart(input.LA(2)) ? 1 : 2;
		}

		private static bool IsStateModifierStart(int la)
		{
			return la == IDENTIFIER || la == UK_CLASS || (la >= UK_CONST && la <= UK_DEFAULT) || la == UK_DELEGATE || la == UK_DOT || la == UK_EVENT || la == UK_FILTEREDITORONLY || (la >= UK_FUNCTION && la <= UK_GOTO) || la == UK_INTERFACE || (la >= UK_NAME && la <= UK_NATIVE) || la == UK_PRIVATE || (la >= UK_STATE && la <= UK_STRING) || la == UK_SWITCH;
		}
	}

	private class DFA123 : DFA
	{
		public DFA123( BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition )
			: base(specialStateTransition)
		{
			this.recognizer = recognizer;
			this.decisionNumber = 123;
		}

		public override string Description
		{
			get { return "440:13: ( name -> ^( AST_ENUMREF name ) | -> UK_ENUM )"; }
		}

		/// <summary>
		/// State 8 (synpred45: a quote follows) is the enum reference enum'Name'.
		/// </summary>
		public override int Predict(IIntStream input)
		{
			int mark = input.Mark();
			try
			{
				return SpecialStateTransition(this, 0, input) == 8 ? 1 : 2;
			}
			finally
			{
				input.Rewind(mark);
			}
		}
	}

	private class DFA124 : DFA
	{
		public DFA124( BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition )
			: base(specialStateTransition)
		{
			this.recognizer = recognizer;
			this.decisionNumber = 124;
		}

		public override string Description
		{
			get { return "438:19: ( name -> ^( AST_OBJECTREF ep_class_name name ) | -> ep_class_name )"; }
		}

		/// <summary>
		/// State 8 (synpred47: a quote follows) is the object reference Class'Name'.
		/// </summary>
		public override int Predict(IIntStream input)
		{
			int mark = input.Mark();
			try
			{
				return SpecialStateTransition(this, 0, input) == 8 ? 1 : 2;
			}
			finally
			{
				input.Rewind(mark);
			}
		}
	}

	private partial class DFA160
	{
		private static readonly short[] DFA160_eot = new short[0];
		private static readonly short[] DFA160_eof = new short[0];
		private static readonly char[] DFA160_min = new char[0];
		private static readonly char[] DFA160_max = new char[0];
		private static readonly short[] DFA160_accept = new short[0];
		private static readonly short[] DFA160_special = new short[0];
		private static readonly short[][] DFA160_transition = new short[0][];

		/// <summary>
		/// A name followed by '=', '[' or '(' (synpred52) starts a list of properties, a closing
		/// parenthesis right away is the empty list, and anything else a list of values.
		/// </summary>
		public override int Predict(IIntStream input)
		{
			UcGrammarParser parser = (UcGrammarParser)recognizer;
			if (parser.EvaluatePredicate(parser.synpred52_UcGrammar_fragment))
				return 1;
			return input.LA(1) == RPAREN ? 3 : 2;
		}
	}

	#endregion DFA
}
}

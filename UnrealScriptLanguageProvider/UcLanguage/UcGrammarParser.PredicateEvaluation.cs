using System;
using System.Collections.Generic;
using Antlr.VisualStudio.Package;
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


using System.Text.RegularExpressions;

namespace    VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
public partial class UcGrammarParser : AntlrParser {

	/// <summary>
	/// Runs one lookahead fragment as a trial parse and reports whether it matched, leaving the
	/// token stream and failure flag as they were before the call.
	/// </summary>
	private bool EvaluatePredicate(System.Action fragment)
	{
	    bool result = false;
	    // Raising the backtracking depth makes every Match and set check inside the fragment set
	    // state.failed and return instead of throwing, so a mismatch comes back as false rather
	    // than an exception.
	    state.backtracking++;
	    try
	    {
	        // The mark is taken before the fragment runs so that Rewind can put the stream back on
	        // the first token of the trial, whether or not it matched.
	        int start = input.Mark();
	        try
	        {
	            fragment();
	        }
	        catch (RecognitionException e)
	        {
	            // With backtracking above zero, the matching code reports mismatches through
	            // state.failed, so an exception reaching this point is written to the error stream
	            // rather than ending the editor's parse.
	            Console.Error.WriteLine("impossible: " + e);
	        }
	        // The result has to be read before the flag is reset further down; after the reset it
	        // always reads false.
	        result = !state.failed;
	        // Rewind runs on both success and failure, so a predicate never consumes input; the
	        // chosen alternative then parses the same tokens again for real.
	        input.Rewind(start);

	    }
	    finally { /* do nothing */ }
	    // The depth comes back down only after the rewind, so nested predicates stay in
	    // backtracking mode until the outermost one returns.
	    state.backtracking--;
	    // A failed trial must not leak into the caller, which would otherwise treat its own next
	    // match as failed.
	    state.failed = false;
	    return result;
	}
	// $ANTLR start synpred26_UcGrammar
	private void synpred26_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:819:58: ( IDENTIFIER COLON )
	    // App\\UcLanguage\\UcGrammar.g:819:59: IDENTIFIER COLON
	    {
	        // Only an identifier followed directly by a colon counts as a label; an identifier
	        // without the colon leaves the statement to the other alternatives.
	        Match(input,IDENTIFIER,Follow._IDENTIFIER_in_synpred26_UcGrammar4767); if (state.failed) return ;
	        Match(input,COLON,Follow._COLON_in_synpred26_UcGrammar4769); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred26_UcGrammar

	// $ANTLR start synpred27_UcGrammar
	private void synpred27_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:826:6: ( UK_GOTO )
	    // App\\UcLanguage\\UcGrammar.g:826:7: UK_GOTO
	    {
	        Match(input,UK_GOTO,Follow._UK_GOTO_in_synpred27_UcGrammar4780); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred27_UcGrammar

	// $ANTLR start synpred28_UcGrammar
	private void synpred28_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:838:5: ( UK_SWITCH )
	    // App\\UcLanguage\\UcGrammar.g:838:6: UK_SWITCH
	    {
	        // Reading only the switch keyword is enough to commit to the switch statement.
	        Match(input,UK_SWITCH,Follow._UK_SWITCH_in_synpred28_UcGrammar4821); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred28_UcGrammar

	// $ANTLR start synpred29_UcGrammar
	private void synpred29_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:857:36: ( UK_ELSE )
	    // App\\UcLanguage\\UcGrammar.g:857:37: UK_ELSE
	    {
	        // Checking for else at this point binds an else to the nearest preceding if.
	        Match(input,UK_ELSE,Follow._UK_ELSE_in_synpred29_UcGrammar4954); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred29_UcGrammar

	// $ANTLR start synpred30_UcGrammar
	private void synpred30_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:927:22: ( unreserved )
	    // App\\UcLanguage\\UcGrammar.g:
	    {
	        // The token type ranges stand for the unreserved set; type 4 is taken as the lowest
	        // type that can appear in it. Changing the token numbering in the grammar changes
	        // these bounds, and these lines must keep the same ranges as the predicate below.
	        if ((input.LA(1) >= 4 && input.LA(1) <= QUES) || (input.LA(1) >= RBRACKET && input.LA(1) <= UK_BYTE) || (input.LA(1) >= UK_CLASS && input.LA(1) <= UK_CROSS) || (input.LA(1) >= UK_DEFAULTPROPERTIES && input.LA(1) <= XOREQ)) 
	        {
	            input.Consume();
	            // Consuming a matching token clears error recovery, the same as a normal Match
	            // would.
	            state.errorRecovery = false;state.failed = false;
	        }
	        else 
	        {
	            // While a trial is running, a mismatch only sets the flag; outside a trial it
	            // throws so the normal error reporting takes over.
	            if (state.backtracking > 0) {state.failed = true; return ;}
	            MismatchedSetException mse = new MismatchedSetException(null,input);
	            throw mse;
	        }


	    }
	}
	// $ANTLR end synpred30_UcGrammar

	// $ANTLR start synpred31_UcGrammar
	private void synpred31_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:930:47: ( unreserved )
	    // App\\UcLanguage\\UcGrammar.g:
	    {
	        // Same unreserved set as the predicate above, tried at a different spot in the
	        // grammar.
	        if ((input.LA(1) >= 4 && input.LA(1) <= QUES) || (input.LA(1) >= RBRACKET && input.LA(1) <= UK_BYTE) || (input.LA(1) >= UK_CLASS && input.LA(1) <= UK_CROSS) || (input.LA(1) >= UK_DEFAULTPROPERTIES && input.LA(1) <= XOREQ)) 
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
	// $ANTLR end synpred31_UcGrammar

	// $ANTLR start synpred32_UcGrammar
	private void synpred32_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1169:11: ( LPAREN )
	    // App\\UcLanguage\\UcGrammar.g:1169:12: LPAREN
	    {
	        Match(input,LPAREN,Follow._LPAREN_in_synpred32_UcGrammar5503); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred32_UcGrammar

	// $ANTLR start synpred33_UcGrammar
	private void synpred33_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1172:23: ( LPAREN RPAREN )
	    // App\\UcLanguage\\UcGrammar.g:1172:24: LPAREN RPAREN
	    {
	        // An empty pair of parentheses is recognised here before the parser tries a list of
	        // arguments inside them.
	        Match(input,LPAREN,Follow._LPAREN_in_synpred33_UcGrammar5514); if (state.failed) return ;
	        Match(input,RPAREN,Follow._RPAREN_in_synpred33_UcGrammar5516); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred33_UcGrammar

	// $ANTLR start synpred34_UcGrammar
	private void synpred34_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1192:20: ( UK_STATIC DOT )
	    // App\\UcLanguage\\UcGrammar.g:1192:21: UK_STATIC DOT
	    {
	        // static, default and const each count as a qualifier only when a dot follows; without
	        // the dot the keyword is left for its other uses in the grammar.
	        Match(input,UK_STATIC,Follow._UK_STATIC_in_synpred34_UcGrammar5592); if (state.failed) return ;
	        Match(input,DOT,Follow._DOT_in_synpred34_UcGrammar5594); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred34_UcGrammar

	// $ANTLR start synpred35_UcGrammar
	private void synpred35_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1194:21: ( UK_DEFAULT DOT )
	    // App\\UcLanguage\\UcGrammar.g:1194:22: UK_DEFAULT DOT
	    {
	        Match(input,UK_DEFAULT,Follow._UK_DEFAULT_in_synpred35_UcGrammar5626); if (state.failed) return ;
	        Match(input,DOT,Follow._DOT_in_synpred35_UcGrammar5628); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred35_UcGrammar

	// $ANTLR start synpred36_UcGrammar
	private void synpred36_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1196:21: ( UK_CONST DOT )
	    // App\\UcLanguage\\UcGrammar.g:1196:22: UK_CONST DOT
	    {
	        Match(input,UK_CONST,Follow._UK_CONST_in_synpred36_UcGrammar5660); if (state.failed) return ;
	        Match(input,DOT,Follow._DOT_in_synpred36_UcGrammar5662); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred36_UcGrammar

	// $ANTLR start synpred37_UcGrammar
	private void synpred37_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1214:30: ( LPAREN )
	    // App\\UcLanguage\\UcGrammar.g:1214:31: LPAREN
	    {
	        Match(input,LPAREN,Follow._LPAREN_in_synpred37_UcGrammar5742); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred37_UcGrammar

	// $ANTLR start synpred38_UcGrammar
	private void synpred38_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1219:30: ( LBRACKET )
	    // App\\UcLanguage\\UcGrammar.g:1219:31: LBRACKET
	    {
	        Match(input,LBRACKET,Follow._LBRACKET_in_synpred38_UcGrammar5772); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred38_UcGrammar

	// $ANTLR start synpred39_UcGrammar
	private void synpred39_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1229:8: ( INC )
	    // App\\UcLanguage\\UcGrammar.g:1229:9: INC
	    {
	        // Checking for ++ and -- here on their own lets a postfix operator be told apart
	        // before any other use of the next tokens is tried.
	        Match(input,INC,Follow._INC_in_synpred39_UcGrammar5807); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred39_UcGrammar

	// $ANTLR start synpred40_UcGrammar
	private void synpred40_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1230:8: ( DEC )
	    // App\\UcLanguage\\UcGrammar.g:1230:9: DEC
	    {
	        Match(input,DEC,Follow._DEC_in_synpred40_UcGrammar5832); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred40_UcGrammar

	// $ANTLR start synpred41_UcGrammar
	private void synpred41_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1347:9: ( UK_CLASS )
	    // App\\UcLanguage\\UcGrammar.g:1347:10: UK_CLASS
	    {
	        Match(input,UK_CLASS,Follow._UK_CLASS_in_synpred41_UcGrammar6157); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred41_UcGrammar

	// $ANTLR start synpred42_UcGrammar
	private void synpred42_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1352:7: ( SQUOTE )
	    // App\\UcLanguage\\UcGrammar.g:1352:8: SQUOTE
	    {
	        Match(input,SQUOTE,Follow._SQUOTE_in_synpred42_UcGrammar6169); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred42_UcGrammar

	// $ANTLR start synpred43_UcGrammar
	private void synpred43_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1374:7: ( LT )
	    // App\\UcLanguage\\UcGrammar.g:1374:8: LT
	    {
	        // A less-than sign at this point starts a type parameter list, not a comparison.
	        Match(input,LT,Follow._LT_in_synpred43_UcGrammar6192); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred43_UcGrammar

	// $ANTLR start synpred44_UcGrammar
	private void synpred44_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1389:9: ( UK_ENUM )
	    // App\\UcLanguage\\UcGrammar.g:1389:10: UK_ENUM
	    {
	        Match(input,UK_ENUM,Follow._UK_ENUM_in_synpred44_UcGrammar6241); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred44_UcGrammar

	// $ANTLR start synpred45_UcGrammar
	private void synpred45_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1406:7: ( SQUOTE )
	    // App\\UcLanguage\\UcGrammar.g:1406:8: SQUOTE
	    {
	        Match(input,SQUOTE,Follow._SQUOTE_in_synpred45_UcGrammar6253); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred45_UcGrammar

	// $ANTLR start synpred46_UcGrammar
	private void synpred46_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1408:29: ( ep_class_name )
	    // App\\UcLanguage\\UcGrammar.g:1408:30: ep_class_name
	    {
	        // A complete class name parse is tried here; the trial fails if ep_class_name fails,
	        // and PopFollow keeps the follow stack balanced even then.
	        PushFollow(Follow._ep_class_name_in_synpred46_UcGrammar6290);
	        ep_class_name();
	        PopFollow();
	        if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred46_UcGrammar

	// $ANTLR start synpred47_UcGrammar
	private void synpred47_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1409:7: ( SQUOTE )
	    // App\\UcLanguage\\UcGrammar.g:1409:8: SQUOTE
	    {
	        Match(input,SQUOTE,Follow._SQUOTE_in_synpred47_UcGrammar6302); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred47_UcGrammar

	// $ANTLR start synpred48_UcGrammar
	private void synpred48_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1544:7: ( RPAREN )
	    // App\\UcLanguage\\UcGrammar.g:1544:8: RPAREN
	    {
	        Match(input,RPAREN,Follow._RPAREN_in_synpred48_UcGrammar6543); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred48_UcGrammar

	// $ANTLR start synpred49_UcGrammar
	private void synpred49_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1544:15: ( COMMA | RPAREN )
	    // App\\UcLanguage\\UcGrammar.g:
	    {
	        // A closing parenthesis or a comma ends the current element of the list, and both are
	        // accepted as one set.
	        if (input.LA(1) == COMMA || input.LA(1) == RPAREN) 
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
	// $ANTLR end synpred49_UcGrammar

	// $ANTLR start synpred50_UcGrammar
	private void synpred50_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1633:26: ( LPAREN )
	    // App\\UcLanguage\\UcGrammar.g:1633:27: LPAREN
	    {
	        Match(input,LPAREN,Follow._LPAREN_in_synpred50_UcGrammar7207); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred50_UcGrammar

	// $ANTLR start synpred51_UcGrammar
	private void synpred51_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1639:5: ( varName DOT )
	    // App\\UcLanguage\\UcGrammar.g:1639:6: varName DOT
	    {
	        // A variable name followed by a dot is treated as the start of a member access; the
	        // name alone does not settle it.
	        PushFollow(Follow._varName_in_synpred51_UcGrammar7224);
	        varName();
	        PopFollow();
	        if (state.failed) return ;
	        Match(input,DOT,Follow._DOT_in_synpred51_UcGrammar7226); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred51_UcGrammar

	// $ANTLR start synpred52_UcGrammar
	private void synpred52_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1643:19: ( varName ( EQ | LBRACKET | LPAREN ) )
	    // App\\UcLanguage\\UcGrammar.g:1643:20: varName ( EQ | LBRACKET | LPAREN )
	    {
	        PushFollow(Follow._varName_in_synpred52_UcGrammar7372);
	        varName();
	        PopFollow();
	        if (state.failed) return ;
	        // After the name, only an equals sign, an opening bracket or an opening parenthesis
	        // chooses this alternative; any other token makes the trial fail.
	        if (input.LA(1) == EQ || input.LA(1) == LBRACKET || input.LA(1) == LPAREN) 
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
	// $ANTLR end synpred52_UcGrammar

	// $ANTLR start synpred53_UcGrammar
	private void synpred53_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1703:7: ( UK_CLASS )
	    // App\\UcLanguage\\UcGrammar.g:1703:8: UK_CLASS
	    {
	        Match(input,UK_CLASS,Follow._UK_CLASS_in_synpred53_UcGrammar7492); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred53_UcGrammar

	// $ANTLR start synpred54_UcGrammar
	private void synpred54_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1712:20: ( UK_NAME )
	    // App\\UcLanguage\\UcGrammar.g:1712:21: UK_NAME
	    {
	        Match(input,UK_NAME,Follow._UK_NAME_in_synpred54_UcGrammar7513); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred54_UcGrammar

	// $ANTLR start synpred55_UcGrammar
	private void synpred55_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:1878:6: ( DOT )
	    // App\\UcLanguage\\UcGrammar.g:1878:7: DOT
	    {
	        Match(input,DOT,Follow._DOT_in_synpred55_UcGrammar7684); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred55_UcGrammar

	// $ANTLR start synpred56_UcGrammar
	private void synpred56_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:2005:6: ( UK_CLASS LT )
	    // App\\UcLanguage\\UcGrammar.g:2005:7: UK_CLASS LT
	    {
	        // class, array and delegate each start a generic type only when a less-than sign
	        // follows directly after the keyword.
	        Match(input,UK_CLASS,Follow._UK_CLASS_in_synpred56_UcGrammar7789); if (state.failed) return ;
	        Match(input,LT,Follow._LT_in_synpred56_UcGrammar7791); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred56_UcGrammar

	// $ANTLR start synpred57_UcGrammar
	private void synpred57_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:2012:6: ( UK_ARRAY LT )
	    // App\\UcLanguage\\UcGrammar.g:2012:7: UK_ARRAY LT
	    {
	        Match(input,UK_ARRAY,Follow._UK_ARRAY_in_synpred57_UcGrammar7814); if (state.failed) return ;
	        Match(input,LT,Follow._LT_in_synpred57_UcGrammar7816); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred57_UcGrammar

	// $ANTLR start synpred58_UcGrammar
	private void synpred58_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:2019:6: ( UK_DELEGATE LT )
	    // App\\UcLanguage\\UcGrammar.g:2019:7: UK_DELEGATE LT
	    {
	        Match(input,UK_DELEGATE,Follow._UK_DELEGATE_in_synpred58_UcGrammar7839); if (state.failed) return ;
	        Match(input,LT,Follow._LT_in_synpred58_UcGrammar7841); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred58_UcGrammar

	// $ANTLR start synpred59_UcGrammar
	private void synpred59_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:2059:5: ( varName DOT )
	    // App\\UcLanguage\\UcGrammar.g:2059:6: varName DOT
	    {
	        PushFollow(Follow._varName_in_synpred59_UcGrammar7861);
	        varName();
	        PopFollow();
	        if (state.failed) return ;
	        Match(input,DOT,Follow._DOT_in_synpred59_UcGrammar7863); if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred59_UcGrammar

	// $ANTLR start synpred60_UcGrammar
	private void synpred60_UcGrammar_fragment()
	{
	    // App\\UcLanguage\\UcGrammar.g:2068:5: ( keywordType )
	    // App\\UcLanguage\\UcGrammar.g:2068:6: keywordType
	    {
	        // A full keywordType parse is tried here, so a keyword that does not complete a type
	        // does not commit to this alternative.
	        PushFollow(Follow._keywordType_in_synpred60_UcGrammar7874);
	        keywordType();
	        PopFollow();
	        if (state.failed) return ;

	    }
	}
	// $ANTLR end synpred60_UcGrammar


	#region DFA

	protected override void InitDFAs()
	{
	    // The base tables are set up first, and the special transitions passed in below go to the
	    // four decisions whose lookahead can't be decided by the tables alone.
	    base.InitDFAs();
		dfa19 = new DFA19(this, SpecialStateTransition19);
		dfa34 = new DFA34(this);
		dfa123 = new DFA123(this, SpecialStateTransition123);
		dfa124 = new DFA124(this, SpecialStateTransition124);
		dfa160 = new DFA160(this, SpecialStateTransition160);
	}

	#endregion DFA
}
}

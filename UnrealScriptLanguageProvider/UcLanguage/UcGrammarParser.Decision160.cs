/*
 * Predicts which of three alternatives a default-property rule takes: a property list when a
 * varName is followed by LBRACKET, LPAREN or EQ, a list of plain values, or an empty array. The
 * constructor hands the recognizer, the special-state handler and the state tables to the Antlr
 * base DFA, which walks those tables over upcoming tokens to choose the alternative.
 */
namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage
{

	using System.Collections.Generic;
	
	using Antlr.Runtime;
	using IList 		= System.Collections.IList;
	using ArrayList 	= System.Collections.ArrayList;

	using IDictionary	= System.Collections.IDictionary;
	using Hashtable 	= System.Collections.Hashtable;


	public partial  class UcGrammarParser : Antlr.VisualStudio.Package.AntlrParser
	{
	    #region DFA
	
	    private partial class DFA160 : Antlr.Runtime.DFA
	    {
	        public DFA160( BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition ) : base( specialStateTransition )
	        {
			this.recognizer = recognizer;
			this.decisionNumber = UcGrammarParser.UK_PREOPERATOR;
			// These tables must describe one machine, since the base DFA indexes each of them by
			// the same state number.
			this.eot = DFA160_eot;
			this.eof = DFA160_eof;
			this.min = DFA160_min;
			this.max = DFA160_max;
			this.accept = DFA160_accept;
			this.special = DFA160_special;
			this.transition = DFA160_transition;
	        }

	        public override string Description
	        {
	            get { return "1379:3: ( ( varName ( LBRACKET | LPAREN | EQ ) )=> defaultProperty ( COMMA defaultProperty )* ( COMMA )? -> ^( AST_PROPERTYLIST[$LPAREN] ( defaultProperty )+ ) | defaultPropertyValue ( COMMA defaultPropertyValue )* ( COMMA )? -> ^( AST_ARRAY[$LPAREN] ( defaultPropertyValue )+ ) | -> AST_ARRAY[$LPAREN] )"; }
	        }

	        /// <summary>
	        /// Left empty, so nothing extra is done here when no alternative matches.
	        /// </summary>
	        public override void Error(NoViableAltException nvae)
	        {
	        }
	    }

	    #endregion
	}
}

/*
 * Resolves one step of a lookahead state machine for parsing decision 19 of the UnrealScript
 * grammar parser: given a state number and the next token, it picks the next state or reports that
 * no alternative fits. Each state tests the token type at the machine's current position in a
 * fixed first-match order. Some branches are taken only if the syntactic predicate
 * synpred5_UcGrammar_fragment also succeeds. Predicates run from the position of the stream's last
 * mark, so every state rewinds there first and seeks back to the lookahead position afterwards,
 * leaving the stream where the caller expects it. A non-negative result is the next state; failure
 * either flags the shared backtracking state or raises a NoViableAltException.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
	using System;
	using Antlr.Runtime;
	using Antlr.Runtime.Tree;
	using Antlr.VisualStudio.Package;

	/// <summary>
	/// UnrealScript grammar-parser.
	/// </summary>
	public partial class UcGrammarParser : AntlrParser
	{
		#region DFA

		/// <summary>
		/// Called with the DFA for decision 19, a state s that needs this extra handling, and the
		/// input stream; returns the next state number. The result can depend both on the token
		/// type and, on predicated branches, on whether a speculative parse of
		/// synpred5_UcGrammar_fragment succeeds, which a plain token comparison cannot decide.
		/// </summary>
		private int SpecialStateTransition19(DFA dfa, int s, IIntStream _input)
		{
			// The parameter is typed as IIntStream; the explicit cast requires the parser's input
			// to be a token stream and throws InvalidCastException if it is not.
			ITokenStream input = (ITokenStream)_input;
			// Keeps the incoming state so that the switch and the error report still use it after
			// s is reused as the result.
			int _s = s;
			// -1 means no transition was found. Any matching branch overwrites it, while a state
			// with no matching branch, or a state number outside 0..48, leaves it at -1 and
			// reaches the failure path at the end.
			s = -1;
			// The lookahead token type is read once, before any rewind, so every test in the
			// switch compares the token at the machine's current position even though predicates
			// run from the rewound position.
			int LA19 = input.LA(1);
			// Records the current stream index so each case can return to it with Seek after
			// Rewind and any predicate evaluation have moved the stream.
			int index19 = input.Index;

			// Within each case the branches are first-match: an earlier condition wins even when a
			// later one would also accept the token, so reordering them can change the chosen
			// state.
			switch (_s)
			{
			// State 0 is the entry point. FUNCTION, EVENT and DELEGATE each lead to their own
			// state (1, 2 and 3), and the range UK_OPERATOR..UK_PREOPERATOR goes to 4 without a
			// predicate. NATIVE, the listed keyword set and LBRACE move on only when synpred5
			// succeeds.
			case 0:
				// Rewind returns the stream to its last mark, the starting point EvaluatePredicate
				// needs for its speculative parse; LA19 was already read and is not affected.
				input.Rewind();
				// Example: with LA19 == UK_FUNCTION the first test matches, s becomes 1 and no
				// predicate runs. Conditions to the right of && are evaluated only when the token
				// test passes, so the predicate's cost is paid only for tokens that need it.
				if (LA19 == UK_FUNCTION) { s = 1; }

				else if (LA19 == UK_EVENT) { s = 2; }

				else if (LA19 == UK_DELEGATE) { s = 3; }

				else if (LA19 >= UK_OPERATOR && LA19 <= UK_PREOPERATOR) { s = 4; }

				else if (LA19 == UK_NATIVE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 5; }

				else if ((LA19 == 82 || LA19 == 128 || (UK_CONST <= LA19 && LA19 <= UK_DEFAULT) || LA19 == 137 || LA19 == 143 || LA19 == 148 || LA19 == 152 || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STRING) || LA19 == UK_SWITCH) && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 6; }

				else if (LA19 == LBRACE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 7; }

				// Restores the lookahead index recorded on entry, undoing the Rewind, whether or
				// not a branch matched.
				input.Seek(index19);
				break;

			// States 1, 2 and 3 run the same tests and differ only in where DELEGATE, FUNCTION and
			// EVENT lead (11/13/15, 20/21/22 and 23/24/25). The state reached therefore still
			// reflects which of the three keywords came first.
			case 1:
				input.Rewind();
				// A further NATIVE goes to 8, CROSS or DOT to 9, and any token in the large
				// unpredicated set goes straight to 4. OPERATOR, PREOPERATOR, POSTOPERATOR and
				// LBRACE also require the predicate.
				if (LA19 == UK_NATIVE) { s = 8; }

				else if (LA19 == UK_CROSS || LA19 == UK_DOT) { s = 9; }

				else if ((4 <= LA19 && LA19 <= 5) || LA19 == 7 || LA19 == 54 || (BITAND <= LA19 && LA19 <= CATEQ) || (DCARET <= LA19 && LA19 <= DEC) || (DIVEQ <= LA19 && LA19 <= DIVIDE) || LA19 == DOLLAR || (EQ <= LA19 && LA19 <= EQEQ) || (GE <= LA19 && LA19 <= GT) || LA19 == 83 || LA19 == 88 || (LSHIFT <= LA19 && LA19 <= NEQ) || LA19 == NOT || (OR <= LA19 && LA19 <= POWER) || (RRSHIFT <= LA19 && LA19 <= RSHIFTEQ) || (TILDE <= LA19 && LA19 <= UK_BYTE) || (UK_CLOCKWISEFROM <= LA19 && LA19 <= UK_COERCE) || LA19 == 144 || LA19 == 151 || LA19 == XOREQ)
					s = 4;

				else if (LA19 == UK_CLASS) { s = 10; }

				else if (LA19 == UK_DELEGATE) { s = 11; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 12; }

				else if (LA19 == UK_FUNCTION) { s = 13; }

				else if (LA19 == LPAREN) { s = 14; }

				else if (LA19 == UK_EVENT) { s = 15; }

				else if (LA19 == 82 || LA19 == 131 || LA19 == 133 || LA19 == 143 || LA19 == 148 || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 16;

				else if (LA19 == UK_OPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 17; }

				else if (LA19 == UK_PREOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 18; }

				else if (LA19 == UK_POSTOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else if (LA19 == LBRACE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 7; }

				input.Seek(index19);
				break;

			// State 2 is reached from state 0 on EVENT; apart from its targets for DELEGATE,
			// FUNCTION and EVENT it mirrors state 1.
			case 2:
				input.Rewind();
				if (LA19 == UK_NATIVE) { s = 8; }

				else if (LA19 == UK_CROSS || LA19 == UK_DOT) { s = 9; }

				else if ((4 <= LA19 && LA19 <= 5) || LA19 == 7 || LA19 == 54 || (BITAND <= LA19 && LA19 <= CATEQ) || (DCARET <= LA19 && LA19 <= DEC) || (DIVEQ <= LA19 && LA19 <= DIVIDE) || LA19 == DOLLAR || (EQ <= LA19 && LA19 <= EQEQ) || (GE <= LA19 && LA19 <= GT) || LA19 == 83 || LA19 == 88 || (LSHIFT <= LA19 && LA19 <= NEQ) || LA19 == NOT || (OR <= LA19 && LA19 <= POWER) || (RRSHIFT <= LA19 && LA19 <= RSHIFTEQ) || (TILDE <= LA19 && LA19 <= UK_BYTE) || (UK_CLOCKWISEFROM <= LA19 && LA19 <= UK_COERCE) || LA19 == 144 || LA19 == 151 || LA19 == XOREQ)
					s = 4;

				else if (LA19 == UK_CLASS) { s = 10; }

				else if (LA19 == UK_DELEGATE) { s = 20; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 12; }

				else if (LA19 == UK_FUNCTION) { s = 21; }

				else if (LA19 == LPAREN) { s = 14; }

				else if (LA19 == UK_EVENT) { s = 22; }

				else if (LA19 == 82 || LA19 == 131 || LA19 == 133 || LA19 == 143 || LA19 == 148 || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 16;

				else if (LA19 == UK_OPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 17; }

				else if (LA19 == UK_PREOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 18; }

				else if (LA19 == UK_POSTOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else if (LA19 == LBRACE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 7; }

				input.Seek(index19);
				break;

			// State 3 is reached from state 0 on DELEGATE and mirrors state 1, with targets 23, 24
			// and 25.
			case 3:
				input.Rewind();
				if (LA19 == UK_NATIVE) { s = 8; }

				else if (LA19 == UK_CROSS || LA19 == UK_DOT) { s = 9; }

				else if ((4 <= LA19 && LA19 <= 5) || LA19 == 7 || LA19 == 54 || (BITAND <= LA19 && LA19 <= CATEQ) || (DCARET <= LA19 && LA19 <= DEC) || (DIVEQ <= LA19 && LA19 <= DIVIDE) || LA19 == DOLLAR || (EQ <= LA19 && LA19 <= EQEQ) || (GE <= LA19 && LA19 <= GT) || LA19 == 83 || LA19 == 88 || (LSHIFT <= LA19 && LA19 <= NEQ) || LA19 == NOT || (OR <= LA19 && LA19 <= POWER) || (RRSHIFT <= LA19 && LA19 <= RSHIFTEQ) || (TILDE <= LA19 && LA19 <= UK_BYTE) || (UK_CLOCKWISEFROM <= LA19 && LA19 <= UK_COERCE) || LA19 == 144 || LA19 == 151 || LA19 == XOREQ)
					s = 4;

				else if (LA19 == UK_CLASS) { s = 10; }

				else if (LA19 == UK_DELEGATE) { s = 23; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 12; }

				else if (LA19 == UK_FUNCTION) { s = 24; }

				else if (LA19 == LPAREN) { s = 14; }

				else if (LA19 == UK_EVENT) { s = 25; }

				else if (LA19 == 82 || LA19 == 131 || LA19 == 133 || LA19 == 143 || LA19 == 148 || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 16;

				else if (LA19 == UK_OPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 17; }

				else if (LA19 == UK_PREOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 18; }

				else if (LA19 == UK_POSTOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else if (LA19 == LBRACE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 7; }

				input.Seek(index19);
				break;

			// State 4 tests LPAREN first and sends it to 26. The large token set loops back to
			// state 4 itself, so a run of such tokens keeps the machine in state 4 until a
			// different token arrives.
			case 4:
				input.Rewind();
				if (LA19 == LPAREN) { s = 26; }

				else if (LA19 == UK_NATIVE) { s = 8; }

				else if (LA19 == UK_CROSS || LA19 == UK_DOT) { s = 9; }

				else if ((4 <= LA19 && LA19 <= 5) || LA19 == 7 || LA19 == 54 || (BITAND <= LA19 && LA19 <= CATEQ) || (DCARET <= LA19 && LA19 <= DEC) || (DIVEQ <= LA19 && LA19 <= DIVIDE) || LA19 == DOLLAR || (EQ <= LA19 && LA19 <= EQEQ) || (GE <= LA19 && LA19 <= GT) || LA19 == 83 || LA19 == 88 || (LSHIFT <= LA19 && LA19 <= NEQ) || LA19 == NOT || (OR <= LA19 && LA19 <= POWER) || (RRSHIFT <= LA19 && LA19 <= RSHIFTEQ) || (TILDE <= LA19 && LA19 <= UK_BYTE) || (UK_CLOCKWISEFROM <= LA19 && LA19 <= UK_COERCE) || LA19 == 144 || LA19 == 151 || LA19 == XOREQ)
					s = 4;

				else if (LA19 == UK_CLASS) { s = 10; }

				else if (LA19 == UK_DELEGATE) { s = 27; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 12; }

				else if (LA19 == UK_FUNCTION) { s = 28; }

				else if (LA19 == UK_EVENT) { s = 29; }

				else if (LA19 == 82 || LA19 == 131 || LA19 == 133 || LA19 == 143 || LA19 == 148 || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 16;

				else if (LA19 == UK_OPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 17; }

				else if (LA19 == UK_PREOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 18; }

				else if (LA19 == UK_POSTOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else if (LA19 == LBRACE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 7; }

				input.Seek(index19);
				break;

			// State 5 is reached on NATIVE when synpred5 holds. It sends LPAREN to 14, and its
			// large set uses the contiguous range DOLLAR..EQEQ where states 1 to 4 test DOLLAR and
			// EQ..EQEQ separately.
			case 5:
				input.Rewind();
				if (LA19 == LPAREN) { s = 14; }

				else if (LA19 == UK_NATIVE) { s = 8; }

				else if (LA19 == UK_CROSS || LA19 == UK_DOT) { s = 9; }

				else if ((4 <= LA19 && LA19 <= 5) || LA19 == 7 || LA19 == 54 || (BITAND <= LA19 && LA19 <= CATEQ) || (DCARET <= LA19 && LA19 <= DEC) || (DIVEQ <= LA19 && LA19 <= DIVIDE) || (DOLLAR <= LA19 && LA19 <= EQEQ) || (GE <= LA19 && LA19 <= GT) || LA19 == 83 || LA19 == 88 || (LSHIFT <= LA19 && LA19 <= NEQ) || LA19 == NOT || (OR <= LA19 && LA19 <= POWER) || (RRSHIFT <= LA19 && LA19 <= RSHIFTEQ) || (TILDE <= LA19 && LA19 <= UK_BYTE) || (UK_CLOCKWISEFROM <= LA19 && LA19 <= UK_COERCE) || LA19 == 144 || LA19 == 151 || LA19 == XOREQ)
					s = 4;

				else if (LA19 == UK_CLASS) { s = 10; }

				else if (LA19 == UK_DELEGATE) { s = 30; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 12; }

				else if (LA19 == UK_FUNCTION) { s = 31; }

				else if (LA19 == UK_EVENT) { s = 32; }

				else if (LA19 == 82 || LA19 == 131 || LA19 == 133 || LA19 == 143 || LA19 == 148 || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 16;

				else if (LA19 == UK_OPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 17; }

				else if (LA19 == UK_PREOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 18; }

				else if (LA19 == UK_POSTOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else if (LA19 == LBRACE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 7; }

				input.Seek(index19);
				break;

			// State 6 tests the large token set before LPAREN, NATIVE and the rest, the reverse of
			// state 5's order. Because branches are first-match, a token accepted by both the set
			// and a later test resolves to 4 here.
			case 6:
				input.Rewind();
				if ((4 <= LA19 && LA19 <= 5) || LA19 == 7 || LA19 == 54 || (BITAND <= LA19 && LA19 <= CATEQ) || (DCARET <= LA19 && LA19 <= DEC) || (DIVEQ <= LA19 && LA19 <= DIVIDE) || (DOLLAR <= LA19 && LA19 <= EQEQ) || (GE <= LA19 && LA19 <= GT) || LA19 == 83 || LA19 == 88 || (LSHIFT <= LA19 && LA19 <= NEQ) || LA19 == NOT || (OR <= LA19 && LA19 <= POWER) || (RRSHIFT <= LA19 && LA19 <= RSHIFTEQ) || (TILDE <= LA19 && LA19 <= UK_BYTE) || (UK_CLOCKWISEFROM <= LA19 && LA19 <= UK_COERCE) || LA19 == 144 || LA19 == 151 || LA19 == XOREQ)
					s = 4;

				else if (LA19 == LPAREN) { s = 14; }

				else if (LA19 == UK_NATIVE) { s = 8; }

				else if (LA19 == UK_CROSS || LA19 == UK_DOT) { s = 9; }

				else if (LA19 == UK_CLASS) { s = 10; }

				else if (LA19 == UK_DELEGATE) { s = 33; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 12; }

				else if (LA19 == UK_FUNCTION) { s = 34; }

				else if (LA19 == UK_EVENT) { s = 35; }

				else if (LA19 == 82 || LA19 == 131 || LA19 == 133 || LA19 == 143 || LA19 == 148 || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 16;

				else if (LA19 == UK_OPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 17; }

				else if (LA19 == UK_PREOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 18; }

				else if (LA19 == UK_POSTOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else if (LA19 == LBRACE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 7; }

				input.Seek(index19);
				break;

			// State 7 decides on the predicate alone, giving 19 on success and 4 on failure
			// without looking at the token, so this state always yields a transition.
			case 7:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else
					s = 4;

				// The predicate may have consumed tokens speculatively; this Seek returns the
				// stream to the recorded lookahead index.
				input.Seek(index19);
				break;

			// State 8 follows NATIVE. Another NATIVE stays in 8, so a run of NATIVE tokens loops
			// here, while DELEGATE, FUNCTION and EVENT lead to 36, 37 and 38.
			case 8:
				input.Rewind();
				if ((4 <= LA19 && LA19 <= 5) || LA19 == 7 || LA19 == 54 || (BITAND <= LA19 && LA19 <= CATEQ) || (DCARET <= LA19 && LA19 <= DEC) || (DIVEQ <= LA19 && LA19 <= DIVIDE) || (DOLLAR <= LA19 && LA19 <= EQEQ) || (GE <= LA19 && LA19 <= GT) || LA19 == 83 || LA19 == 88 || (LSHIFT <= LA19 && LA19 <= NEQ) || LA19 == NOT || (OR <= LA19 && LA19 <= POWER) || (RRSHIFT <= LA19 && LA19 <= RSHIFTEQ) || (TILDE <= LA19 && LA19 <= UK_BYTE) || (UK_CLOCKWISEFROM <= LA19 && LA19 <= UK_COERCE) || LA19 == 144 || LA19 == 151 || LA19 == XOREQ)
					s = 4;

				else if (LA19 == LPAREN) { s = 14; }

				else if (LA19 == UK_NATIVE) { s = 8; }

				else if (LA19 == UK_CROSS || LA19 == UK_DOT) { s = 9; }

				else if (LA19 == UK_CLASS) { s = 10; }

				else if (LA19 == UK_DELEGATE) { s = 36; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 12; }

				else if (LA19 == UK_FUNCTION) { s = 37; }

				else if (LA19 == UK_EVENT) { s = 38; }

				else if (LA19 == 82 || LA19 == 131 || LA19 == 133 || LA19 == 143 || LA19 == 148 || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 16;

				else if (LA19 == UK_OPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 17; }

				else if (LA19 == UK_PREOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 18; }

				else if (LA19 == UK_POSTOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else if (LA19 == LBRACE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 7; }

				input.Seek(index19);
				break;

			// State 9, reached on CROSS or DOT, is another predicate-only choice between 19 and 4.
			case 9:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else
					s = 4;

				input.Seek(index19);
				break;

			// State 10 follows CLASS. RPAREN, the UK_ARRAY..UK_BYTE range and the other listed
			// types return to 4, and identifiers and the listed keywords go to 42. The STRING,
			// SQUOTE, INTEGER, REAL, TRUE, FALSE and NONE tokens, LPAREN and DIRECTIVE each
			// require synpred5. A token outside every list leaves s at -1.
			case 10:
				input.Rewind();
				if (LA19 == RPAREN || (UK_ARRAY <= LA19 && LA19 <= UK_BYTE) || LA19 == 130 || LA19 == 144 || LA19 == UK_INT)
					s = 4;

				else if (LA19 == UK_CLASS) { s = 39; }

				else if (LA19 == UK_DELEGATE) { s = 40; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 41; }

				else if (LA19 == IDENTIFIER || (UK_CONST <= LA19 && LA19 <= UK_DEFAULT) || LA19 == 137 || LA19 == 140 || LA19 == 143 || (UK_FUNCTION <= LA19 && LA19 <= UK_GOTO) || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 42;

				else if (LA19 == STRING && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 43; }

				else if (LA19 == SQUOTE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 44; }

				else if ((LA19 == INTEGER || LA19 == REAL) && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 45; }

				else if (LA19 == UK_TRUE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 46; }

				else if (LA19 == UK_FALSE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 47; }

				else if (LA19 == UK_NONE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 48; }

				else if (LA19 == LPAREN && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 49; }

				else if (LA19 == DIRECTIVE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				input.Seek(index19);
				break;

			// State 11, like states 13 through 18, chooses 50 when the predicate succeeds and 4
			// otherwise, without consulting the token.
			case 11:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			// State 12 (after INTERFACE or STRING) has the same shape as state 8, with its own
			// targets 51, 52 and 53 for DELEGATE, FUNCTION and EVENT. INTERFACE or STRING again
			// loops back to 12.
			case 12:
				input.Rewind();
				if ((4 <= LA19 && LA19 <= 5) || LA19 == 7 || LA19 == 54 || (BITAND <= LA19 && LA19 <= CATEQ) || (DCARET <= LA19 && LA19 <= DEC) || (DIVEQ <= LA19 && LA19 <= DIVIDE) || (DOLLAR <= LA19 && LA19 <= EQEQ) || (GE <= LA19 && LA19 <= GT) || LA19 == 83 || LA19 == 88 || (LSHIFT <= LA19 && LA19 <= NEQ) || LA19 == NOT || (OR <= LA19 && LA19 <= POWER) || (RRSHIFT <= LA19 && LA19 <= RSHIFTEQ) || (TILDE <= LA19 && LA19 <= UK_BYTE) || (UK_CLOCKWISEFROM <= LA19 && LA19 <= UK_COERCE) || LA19 == 144 || LA19 == 151 || LA19 == XOREQ)
					s = 4;

				else if (LA19 == LPAREN) { s = 14; }

				else if (LA19 == UK_NATIVE) { s = 8; }

				else if (LA19 == UK_CROSS || LA19 == UK_DOT) { s = 9; }

				else if (LA19 == UK_CLASS) { s = 10; }

				else if (LA19 == UK_DELEGATE) { s = 51; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 12; }

				else if (LA19 == UK_FUNCTION) { s = 52; }

				else if (LA19 == UK_EVENT) { s = 53; }

				else if (LA19 == 82 || LA19 == 131 || LA19 == 133 || LA19 == 143 || LA19 == 148 || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 16;

				else if (LA19 == UK_OPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 17; }

				else if (LA19 == UK_PREOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 18; }

				else if (LA19 == UK_POSTOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else if (LA19 == LBRACE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 7; }

				input.Seek(index19);
				break;

			// Predicate-only, like state 11: 50 on success, 4 otherwise.
			case 13:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 14:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 15:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			// Predicate-only, with the same 50-or-4 outcome.
			case 16:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 17:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 18:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			// State 19 matches state 10 except that INTEGER is tested first and goes to 54 with no
			// predicate, so only REAL reaches the predicated branch to 45. An INTEGER token yields
			// 54 here, whereas in state 10 it yields 45 only if synpred5 succeeds.
			case 19:
				input.Rewind();
				if (LA19 == INTEGER)
					s = 54;

				else if (LA19 == RPAREN || (UK_ARRAY <= LA19 && LA19 <= UK_BYTE) || LA19 == 130 || LA19 == 144 || LA19 == UK_INT)
					s = 4;

				else if (LA19 == UK_CLASS) { s = 39; }

				else if (LA19 == UK_DELEGATE) { s = 40; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 41; }

				else if (LA19 == IDENTIFIER || (UK_CONST <= LA19 && LA19 <= UK_DEFAULT) || LA19 == 137 || LA19 == 140 || LA19 == 143 || (UK_FUNCTION <= LA19 && LA19 <= UK_GOTO) || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 42;

				else if (LA19 == STRING && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 43; }

				else if (LA19 == SQUOTE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 44; }

				else if (LA19 == REAL && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 45; }

				else if (LA19 == UK_TRUE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 46; }

				else if (LA19 == UK_FALSE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 47; }

				else if (LA19 == UK_NONE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 48; }

				else if (LA19 == LPAREN && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 49; }

				else if (LA19 == DIRECTIVE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				input.Seek(index19);
				break;

			// States 20 through 34 are all predicate-only, giving 50 on success and 4 otherwise.
			case 20:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 21:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 22:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 23:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 24:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 25:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 26:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 27:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 28:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 29:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 30:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 31:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 32:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 33:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 34:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 50; }

				else
					s = 4;

				input.Seek(index19);
				break;

			// State 35 accepts only two tokens: RPAREN moves on unconditionally, and COMMA moves
			// on only when synpred5 holds; any other token fails. The targets are written as the
			// token-type constants CATEQ and COLON, so the next state is whatever number those
			// constants hold.
			case 35:
				input.Rewind();
				if (LA19 == RPAREN)
					s = CATEQ;

				else if (LA19 == COMMA && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = COLON; }

				input.Seek(index19);
				break;

			// State 36 follows state 10's token groups, but every target is written as a
			// token-type constant (COMMA, COMMENT, CPP_DIRECTIVE and so on), so the next state
			// equals that constant's numeric value and moves if token types are renumbered. Unlike
			// state 10 it has no RPAREN branch, so RPAREN fails here.
			case 36:
				input.Rewind();
				if ((UK_ARRAY <= LA19 && LA19 <= UK_BYTE) || LA19 == 130 || LA19 == 144 || LA19 == UK_INT)
					s = 4;

				else if (LA19 == UK_CLASS) { s = COMMA; }

				else if (LA19 == UK_DELEGATE) { s = COMMENT; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = CPP_DIRECTIVE; }

				else if (LA19 == IDENTIFIER || (UK_CONST <= LA19 && LA19 <= UK_DEFAULT) || LA19 == 137 || LA19 == 140 || LA19 == 143 || (UK_FUNCTION <= LA19 && LA19 <= UK_GOTO) || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = DCARET;

				else if (LA19 == STRING && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DEC; }

				else if (LA19 == SQUOTE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DIGIT; }

				else if ((LA19 == INTEGER || LA19 == REAL) && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DIGIT_SEQUENCE; }

				else if (LA19 == UK_TRUE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DIRECTIVE; }

				else if (LA19 == UK_FALSE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DIVEQ; }

				else if (LA19 == UK_NONE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DIVIDE; }

				else if (LA19 == LPAREN && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOC_COMMENT; }

				else if (LA19 == DIRECTIVE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				input.Seek(index19);
				break;

			// States 37 to 40 and 42 to 48 are predicate-only: success goes to the state numbered
			// by DOLLAR, failure to 4.
			case 37:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 38:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 39:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 40:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;

			// State 41 follows state 1's layout but includes LPAREN in its unpredicated range
			// LPAREN..NEQ, so LPAREN leads to 4 where state 1 sends it to 14. DELEGATE, FUNCTION
			// and EVENT go to the states numbered by DOT, EQ and EQEQ.
			case 41:
				input.Rewind();
				if ((4 <= LA19 && LA19 <= 5) || LA19 == 7 || LA19 == 54 || (BITAND <= LA19 && LA19 <= CATEQ) || (DCARET <= LA19 && LA19 <= DEC) || (DIVEQ <= LA19 && LA19 <= DIVIDE) || LA19 == DOLLAR || (EQ <= LA19 && LA19 <= EQEQ) || (GE <= LA19 && LA19 <= GT) || LA19 == 83 || LA19 == 88 || (LPAREN <= LA19 && LA19 <= NEQ) || LA19 == NOT || (OR <= LA19 && LA19 <= POWER) || (RRSHIFT <= LA19 && LA19 <= RSHIFTEQ) || (TILDE <= LA19 && LA19 <= UK_BYTE) || (UK_CLOCKWISEFROM <= LA19 && LA19 <= UK_COERCE) || LA19 == 144 || LA19 == 151 || LA19 == XOREQ)
					s = 4;

				else if (LA19 == UK_NATIVE) { s = 8; }

				else if (LA19 == UK_CROSS || LA19 == UK_DOT) { s = 9; }

				else if (LA19 == UK_CLASS) { s = 10; }

				else if (LA19 == UK_DELEGATE) { s = DOT; }

				else if (LA19 == UK_INTERFACE || LA19 == UK_STRING) { s = 12; }

				else if (LA19 == UK_FUNCTION) { s = EQ; }

				else if (LA19 == UK_EVENT) { s = EQEQ; }

				else if (LA19 == 82 || LA19 == 131 || LA19 == 133 || LA19 == 143 || LA19 == 148 || LA19 == 154 || LA19 == 161 || (UK_STATE <= LA19 && LA19 <= UK_STATIC) || LA19 == UK_SWITCH)
					s = 16;

				else if (LA19 == UK_OPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 17; }

				else if (LA19 == UK_PREOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 18; }

				else if (LA19 == UK_POSTOPERATOR && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 19; }

				else if (LA19 == LBRACE && (EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = 7; }

				input.Seek(index19);
				break;

			case 42:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;

			// Same DOLLAR-or-4 predicate choice as state 37.
			case 43:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 44:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 45:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 46:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;

			case 47:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;

			// Last predicate-only state: DOLLAR on success, 4 otherwise.
			case 48:
				input.Rewind();
				if ((EvaluatePredicate(synpred5_UcGrammar_fragment))) { s = DOLLAR; }

				else
					s = 4;

				input.Seek(index19);
				break;
			}
			// A found state returns at once; only a still-negative s reaches the failure handling.
			if (s >= 0)
				return s;
			// While backtracking, an unmatched token is not reported: the parser's shared state is
			// marked failed and -1 is returned, so the enclosing speculative parse can be
			// abandoned without an exception.
			if (state.backtracking > 0) { state.failed = true; return -1; }
			// Outside backtracking, the exception records the DFA's description, decision number
			// 19, the state that failed (_s, not the overwritten s) and the input, so it
			// identifies the exact state where matching stopped.
			NoViableAltException nvae19 =
				new NoViableAltException(dfa.Description, 19, _s, input);
			// The DFA receives the error first; the same exception object is then thrown to the
			// caller.
			dfa.Error(nvae19);
			throw nvae19;
		}
		#endregion
	}
}

/*
 * Parses the innermost levels of the expression grammar into CommonTree syntax trees for the
 * shared parser class. ep_root_expression uses one or two tokens of lookahead, plus syntactic
 * predicates where that is not enough, to pick one of five forms: a class keyword with an optional
 * name or cast, an enum keyword with an optional name, a class name with an optional following
 * name, a simple cast, or a primary expression. The last form hands control to
 * ep_primary_expression, which parses a literal, a variable name, a parenthesised expression list
 * or a directive. Both methods share the token stream input, the recognizer state and the tree
 * adaptor. While state.backtracking is above zero they only check syntax and signal a mismatch
 * through state.failed, so trees are built only on the real pass. Each returns a scope holding its
 * start token, stop token and tree, and replaces the tree with an error node after reporting and
 * recovering from a recognition error.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage {
	using Antlr.Runtime;
	using IList 		= System.Collections.IList;
	using ArrayList 	= System.Collections.ArrayList;

	using IDictionary	= System.Collections.IDictionary;
	using Hashtable 	= System.Collections.Hashtable;
using Antlr.Runtime.Tree;
using System.Collections.Generic;

using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using System.CodeDom.Compiler;

 public partial class UcGrammarParser : AntlrParser
{
    /// <summary>
    /// Partial hooks called on entry to and exit from the rule; if no other part of the class
    /// implements them, the language removes the calls.
    /// </summary>
    partial void EnterRule_ep_root_expression();
    partial void LeaveRule_ep_root_expression();

    // $ANTLR start "ep_root_expression"
    // ep_root_expression : ( UK_CLASS ( name -> ^( AST_CLASSREF name ) | LT qid GT LPAREN ep_expression RPAREN -> ^( AST_CAST qid ep_expression ) | -> UK_CLASS ) | UK_ENUM ( name -> ^( AST_ENUMREF name ) | -> UK_ENUM ) | ep_class_name ( name -> ^( AST_OBJECTREF ep_class_name name ) | -> ep_class_name ) | simpleCast | ep_primary_expression );
    [GrammarRule("ep_root_expression")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> ep_root_expression()
    {
    	// Entry bookkeeping runs in this order and the finally block below undoes it in reverse,
    	// so every entry is paired with a leave even when a failure return or an exception leaves
    	// the rule early.
    	EnterRule_ep_root_expression();
    	EnterRule("ep_root_expression", 5);
    	TraceIn("ep_root_expression", 5);

    	// retval carries the rule's result: Start is the first lookahead token, captured before
    	// anything is consumed, and Stop and Tree are filled in at the end.
    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	retval.Start = (CommonToken)input.LT(1);

    	// Stays null until an alternative runs; both the rewrite alternatives and the plain ones
    	// replace it with a nil node before adding children.
    	CommonTree root_0 = null;

    	// Matched tokens are kept only so they can be pushed into the rewrite streams below; their
    	// numeric suffixes just keep the names distinct.
    	CommonToken UK_CLASS100 = null;
    	CommonToken LT102 = null;
    	CommonToken GT104 = null;
    	CommonToken LPAREN105 = null;
    	CommonToken RPAREN107 = null;
    	CommonToken UK_ENUM108 = null;
    	AstParserRuleReturnScope<CommonTree, CommonToken> name101 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> qid103 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression106 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> name109 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> ep_class_name110 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> name111 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> simpleCast112 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> ep_primary_expression113 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

    	// Each rewrite stream collects the elements matched for one token type or subrule, and the
    	// rewrite blocks take them back out with NextNode or NextTree in the order they were
    	// added. LT, GT, LPAREN and RPAREN are collected too, but no rewrite below reads them, so
    	// those tokens never reach the tree.
    	RewriteRuleTokenStream stream_UK_CLASS = new RewriteRuleTokenStream(adaptor,"token UK_CLASS");
    	RewriteRuleTokenStream stream_LT = new RewriteRuleTokenStream(adaptor,"token LT");
    	RewriteRuleTokenStream stream_GT = new RewriteRuleTokenStream(adaptor,"token GT");
    	RewriteRuleTokenStream stream_LPAREN = new RewriteRuleTokenStream(adaptor,"token LPAREN");
    	RewriteRuleTokenStream stream_RPAREN = new RewriteRuleTokenStream(adaptor,"token RPAREN");
    	RewriteRuleTokenStream stream_UK_ENUM = new RewriteRuleTokenStream(adaptor,"token UK_ENUM");
    	RewriteRuleSubtreeStream stream_name = new RewriteRuleSubtreeStream(adaptor,"rule name");
    	RewriteRuleSubtreeStream stream_qid = new RewriteRuleSubtreeStream(adaptor,"rule qid");
    	RewriteRuleSubtreeStream stream_ep_expression = new RewriteRuleSubtreeStream(adaptor,"rule ep_expression");
    	RewriteRuleSubtreeStream stream_ep_class_name = new RewriteRuleSubtreeStream(adaptor,"rule ep_class_name");
    	try { DebugEnterRule(GrammarFileName, "ep_root_expression");
    	DebugLocation(434, 1);
    	try
    	{
    	    // The default of 5 is always overwritten or abandoned: every branch of the decision
    	    // below either assigns an alternative, returns on failure, or throws.
    	    int alt125 = 5;
    	    try { DebugEnterDecision(125, decisionCanBacktrack[125]);
    	    // LA peeks at token types without consuming anything; the decision looks ahead only,
    	    // and the chosen alternative then matches from the same position.
    	    int LA125_0 = input.LA(1);

    	    // A leading UK_CLASS may start alternative 1, 3 or 5, so syntactic predicates decide.
    	    // Each EvaluatePredicate trial-parses a grammar fragment in backtracking mode and
    	    // rewinds the input. Predicates are tried in order, so 41 (alternative 1) wins over 46
    	    // (alternative 3) when both would succeed, and alternative 5 is taken when neither
    	    // does.
    	    if ((LA125_0 == UK_CLASS))
    	    {
    	        int LA125_1 = input.LA(2);

    	        if ((EvaluatePredicate(synpred41_UcGrammar_fragment)))
    	        {
    	            alt125 = 1;
    	        }
    	        else if ((EvaluatePredicate(synpred46_UcGrammar_fragment)))
    	        {
    	            alt125 = 3;
    	        }
    	        else
    	        {
    	            alt125 = 5;
    	        }
    	    }
    	    else if ((LA125_0 == UK_ENUM) && (EvaluatePredicate(synpred44_UcGrammar_fragment)))
    	    {
    	        alt125 = 2;
    	    }
    	    else if ((LA125_0 == UK_NAME || LA125_0 == UK_STRING))
    	    {
    	        int LA125_3 = input.LA(2);

    	        if ((LA125_3 == LPAREN))
    	        {
    	            alt125 = 4;
    	        }
    	        else if ((EvaluatePredicate(synpred46_UcGrammar_fragment)))
    	        {
    	            alt125 = 3;
    	        }
    	        else
    	        {
    	            alt125 = 5;
    	        }
    	    }
    	    else if ((LA125_0 == IDENTIFIER || (LA125_0 >= UK_CONST && LA125_0 <= UK_DEFAULT) || LA125_0 == 135 || LA125_0 == 137 || LA125_0 == 140 || LA125_0 == 143 || (LA125_0 >= UK_FUNCTION && LA125_0 <= UK_GOTO) || LA125_0 == 152 || LA125_0 == 161 || (LA125_0 >= UK_STATE && LA125_0 <= UK_STATIC) || LA125_0 == UK_SWITCH))
    	    {
    	        int LA125_4 = input.LA(2);

    	        if ((EvaluatePredicate(synpred46_UcGrammar_fragment)))
    	        {
    	            alt125 = 3;
    	        }
    	        else
    	        {
    	            alt125 = 5;
    	        }
    	    }
    	    else if (((LA125_0 >= UK_BOOL && LA125_0 <= UK_BYTE) || LA125_0 == UK_FLOAT || LA125_0 == UK_INT))
    	    {
    	        alt125 = 4;
    	    }
    	    else if ((LA125_0 == DIRECTIVE || LA125_0 == 85 || LA125_0 == LPAREN || LA125_0 == 112 || (LA125_0 >= SQUOTE && LA125_0 <= STRING) || LA125_0 == 142 || LA125_0 == 157 || LA125_0 == UK_TRUE))
    	    {
    	        alt125 = 5;
    	    }
    	    else
    	    {
    	        // Inside a predicate's trial parse no exception is thrown; the rule marks
    	        // state.failed and returns so the predicate simply reports failure. On the real
    	        // pass the NoViableAltException goes to the catch at the end of the rule, which
    	        // reports it, recovers and returns an error node.
    	        if (state.backtracking > 0) {state.failed = true; return retval;}
    	        NoViableAltException nvae_d125s0 =
    	            new NoViableAltException("", 125, 0, input, 1);

    	        DebugRecognitionException(nvae_d125s0);
    	        throw nvae_d125s0;
    	    }
    	    } finally { DebugExitDecision(125); }
    	    // Runs the chosen alternative; each case sets root_0 itself, either through a rewrite
    	    // or by starting a nil node.
    	    switch (alt125) 
    	    {
    	        case 1:
    	            DebugEnterAlt(1);
    	            // UK_CLASS ( name -> ^( AST_CLASSREF name ) | LT qid GT LPAREN ep_expression RPAREN -> ^( AST_CAST qid ep_expression ) | -> UK_CLASS )
    	            {
    	            	DebugLocation(434, 7);
    	            	// In backtracking mode Match signals a mismatch through state.failed
    	            	// instead of throwing. That is why every Match and subrule call is
    	            	// followed by a failed check that unwinds at once.
    	            	UK_CLASS100=(CommonToken)Match(input,UK_CLASS,Follow._UK_CLASS_in_ep_root_expression6162); if (state.failed) return retval; 
    	            	// Elements are recorded, and trees built, only on the real pass, because a
    	            	// predicate's trial parse is rewound and anything it built would be thrown
    	            	// away.
    	            	if (state.backtracking == 0) 
    	            	stream_UK_CLASS.Add(UK_CLASS100);

    	            	// Decides what follows the class keyword: a name (1), a cast of the form
    	            	// LT qid GT LPAREN expression RPAREN (2), or nothing further (3).
    	            	int alt122 = 3;
    	            	try { DebugEnterSubRule(122);
    	            	try { DebugEnterDecision(122, decisionCanBacktrack[122]);
    	            	switch (input.LA(1))
    	            	{
    	            	// After UK_CLASS only SQUOTE leads to the name alternative, and predicate
    	            	// 42 must confirm it; otherwise the keyword stands alone and the quote is
    	            	// left for whatever rule called this one.
    	            	case SQUOTE:
    	            		{
    	            		int LA122_1 = input.LA(2);

    	            		if ((EvaluatePredicate(synpred42_UcGrammar_fragment)))
    	            		{
    	            			alt122 = 1;
    	            		}
    	            		else
    	            		{
    	            			alt122 = 3;
    	            		}
    	            		}
    	            		break;
    	            	// LT is the cast form only if predicate 43 can parse the whole cast
    	            	// fragment; otherwise the bare keyword is returned and LT is left
    	            	// unconsumed for the caller.
    	            	case LT:
    	            		{
    	            		int LA122_2 = input.LA(2);

    	            		if ((EvaluatePredicate(synpred43_UcGrammar_fragment)))
    	            		{
    	            			alt122 = 2;
    	            		}
    	            		else
    	            		{
    	            			alt122 = 3;
    	            		}
    	            		}
    	            		break;
    	            	// -1 is the end-of-input token type. All of these tokens are accepted as
    	            	// following a bare class keyword, so alternative 3 consumes nothing more.
    	            	case -1:
    	            	case 4:
    	            	case 5:
    	            	case 7:
    	            	case 54:
    	            	case 56:
    	            	case 57:
    	            	case 58:
    	            	case 59:
    	            	case 60:
    	            	case 61:
    	            	case COMMA:
    	            	case 65:
    	            	case 66:
    	            	case DIRECTIVE:
    	            	case 70:
    	            	case 71:
    	            	case 73:
    	            	case 74:
    	            	case 75:
    	            	case 76:
    	            	case 79:
    	            	case GT:
    	            	case IDENTIFIER:
    	            	case 83:
    	            	case 85:
    	            	case 86:
    	            	case 87:
    	            	case 88:
    	            	case LPAREN:
    	            	case 93:
    	            	case 94:
    	            	case 96:
    	            	case 97:
    	            	case 98:
    	            	case 99:
    	            	case 100:
    	            	case 102:
    	            	case 104:
    	            	case 105:
    	            	case 106:
    	            	case 107:
    	            	case 108:
    	            	case 109:
    	            	case 110:
    	            	case 111:
    	            	case 112:
    	            	case RPAREN:
    	            	case 114:
    	            	case 115:
    	            	case 116:
    	            	case 117:
    	            	case STRING:
    	            	case 121:
    	            	case TIMES:
    	            	case 123:
    	            	case UK_BOOL:
    	            	case UK_BYTE:
    	            	case UK_CLASS:
    	            	case 129:
    	            	case UK_CONST:
    	            	case 132:
    	            	case UK_DEFAULT:
    	            	case 135:
    	            	case 136:
    	            	case 137:
    	            	case UK_ENUM:
    	            	case 140:
    	            	case 142:
    	            	case 143:
    	            	case UK_FLOAT:
    	            	case 145:
    	            	case 146:
    	            	case UK_FUNCTION:
    	            	case UK_GOTO:
    	            	case 149:
    	            	case UK_INT:
    	            	case 152:
    	            	case 153:
    	            	case UK_NAME:
    	            	case 156:
    	            	case 157:
    	            	case 161:
    	            	case 163:
    	            	case UK_STATE:
    	            	case UK_STATIC:
    	            	case UK_STRING:
    	            	case UK_SWITCH:
    	            	case UK_TRUE:
    	            	case 173:
    	            	case 177:
    	            		{
    	            		alt122 = 3;
    	            		}
    	            		break;
    	            	// Any token outside these lists cannot follow UK_CLASS here; the rule
    	            	// fails or throws exactly as in the outer decision.
    	            	default:
    	            		if (state.backtracking > 0) {state.failed = true; return retval;}
    	            		NoViableAltException nvae_d122s0 =
    	            		    new NoViableAltException("", 122, 0, input, 1);

    	            		DebugRecognitionException(nvae_d122s0);
    	            		throw nvae_d122s0;
    	            	}

    	            	} finally { DebugExitDecision(122); }
    	            	switch (alt122) 
    	            	{
    	            		case 1:
    	            		    DebugEnterAlt(1);
    	            		    // name -> ^( AST_CLASSREF name )
    	            		    {
    	            		    	DebugLocation(434, 16);
    	            		    	// PushFollow stacks the tokens that may follow the name so
    	            		    	// that error recovery inside name() knows where to
    	            		    	// resynchronise; PopFollow removes them once the call returns.
    	            		    	PushFollow(Follow._name_in_ep_root_expression6174);
    	            		    	name101 = name();
    	            		    	PopFollow();

    	            		    	// A failure inside the subrule during backtracking is passed
    	            		    	// straight up, before anything is recorded.
    	            		    	if (state.failed) return retval;
    	            		    	if (state.backtracking == 0) stream_name.Add(name101.Tree);


    	            		    	// AST REWRITE
    	            		    	// elements:          name
    	            		    	if (state.backtracking == 0) {
    	            		    	// The rewrite discards whatever root_0 held and starts from a
    	            		    	// fresh nil node, so the output tree is made only from the
    	            		    	// stream elements named in the rewrite.
    	            		    	retval.Tree = root_0;
    	            		    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null?retval.Tree:null);

    	            		    	root_0 = (CommonTree)adaptor.Nil();
    	            		    	// -> ^( AST_CLASSREF name )
    	            		    	{
    	            		    	    // BecomeRoot makes a new AST_CLASSREF node the root of the
    	            		    	    // empty root_1. The single name tree becomes its only
    	            		    	    // child, so the UK_CLASS token itself does not appear in
    	            		    	    // the result.
    	            		    	    CommonTree root_1 = (CommonTree)adaptor.Nil();
    	            		    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_CLASSREF, "AST_CLASSREF")
    	            		    	    , root_1);

    	            		    	    // NextTree returns the one name tree added just above; the
    	            		    	    // stream holds exactly one element on this path.
    	            		    	    adaptor.AddChild(root_1, stream_name.NextTree());

    	            		    	    adaptor.AddChild(root_0, root_1);
    	            		    	}

    	            		    	retval.Tree = root_0;}
    	            		    }
    	            		    break;
    	            		case 2:
    	            		    DebugEnterAlt(2);
    	            		    // LT qid GT LPAREN ep_expression RPAREN -> ^( AST_CAST qid ep_expression )
    	            		    {
    	            		    	DebugLocation(436, 13);
    	            		    	// All four punctuation tokens of the cast must match in order;
    	            		    	// any mismatch during backtracking returns at once with
    	            		    	// state.failed set.
    	            		    	LT102=(CommonToken)Match(input,LT,Follow._LT_in_ep_root_expression6197); if (state.failed) return retval; 
    	            		    	if (state.backtracking == 0) 
    	            		    	stream_LT.Add(LT102);

    	            		    	DebugLocation(436, 16);
    	            		    	PushFollow(Follow._qid_in_ep_root_expression6199);
    	            		    	qid103 = qid();
    	            		    	PopFollow();

    	            		    	if (state.failed) return retval;
    	            		    	if (state.backtracking == 0) stream_qid.Add(qid103.Tree);
    	            		    	DebugLocation(436, 20);
    	            		    	GT104=(CommonToken)Match(input,GT,Follow._GT_in_ep_root_expression6201); if (state.failed) return retval; 
    	            		    	if (state.backtracking == 0) 
    	            		    	stream_GT.Add(GT104);

    	            		    	DebugLocation(436, 23);
    	            		    	LPAREN105=(CommonToken)Match(input,LPAREN,Follow._LPAREN_in_ep_root_expression6203); if (state.failed) return retval; 
    	            		    	if (state.backtracking == 0) 
    	            		    	stream_LPAREN.Add(LPAREN105);

    	            		    	DebugLocation(436, 26);
    	            		    	PushFollow(Follow._ep_expression_in_ep_root_expression6205);
    	            		    	// The expression between the parentheses is parsed by
    	            		    	// ep_expression, whose tree becomes the second child of the
    	            		    	// cast node.
    	            		    	ep_expression106 = ep_expression();
    	            		    	PopFollow();

    	            		    	if (state.failed) return retval;
    	            		    	if (state.backtracking == 0) stream_ep_expression.Add(ep_expression106.Tree);
    	            		    	DebugLocation(436, 40);
    	            		    	RPAREN107=(CommonToken)Match(input,RPAREN,Follow._RPAREN_in_ep_root_expression6207); if (state.failed) return retval; 
    	            		    	if (state.backtracking == 0) 
    	            		    	stream_RPAREN.Add(RPAREN107);


    	            		    	// AST REWRITE
    	            		    	// elements:          ep_expression, qid
    	            		    	if (state.backtracking == 0) {
    	            		    	retval.Tree = root_0;
    	            		    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null?retval.Tree:null);

    	            		    	root_0 = (CommonTree)adaptor.Nil();
    	            		    	// -> ^( AST_CAST qid ep_expression )
    	            		    	{
    	            		    	    CommonTree root_1 = (CommonTree)adaptor.Nil();
    	            		    	    // Builds AST_CAST with qid as the first child and the
    	            		    	    // inner expression as the second. For example, the tokens
    	            		    	    // class LT Foo GT LPAREN x RPAREN give AST_CAST(Foo, x),
    	            		    	    // with the keyword and all punctuation dropped.
    	            		    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_CAST, "AST_CAST")
    	            		    	    , root_1);

    	            		    	    adaptor.AddChild(root_1, stream_qid.NextTree());
    	            		    	    adaptor.AddChild(root_1, stream_ep_expression.NextTree());

    	            		    	    adaptor.AddChild(root_0, root_1);
    	            		    	}

    	            		    	retval.Tree = root_0;}
    	            		    }
    	            		    break;
    	            		// No further tokens are consumed; the result is just the class
    	            		// keyword.
    	            		case 3:
    	            		    DebugEnterAlt(3);
    	            		    // -> UK_CLASS
    	            		    {

    	            		    	// AST REWRITE
    	            		    	// elements:          UK_CLASS
    	            		    	if (state.backtracking == 0) {
    	            		    	retval.Tree = root_0;
    	            		    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null?retval.Tree:null);

    	            		    	root_0 = (CommonTree)adaptor.Nil();
    	            		    	// -> UK_CLASS
    	            		    	{
    	            		    	    // NextNode turns the UK_CLASS token recorded after the
    	            		    	    // first Match into a single tree node, so the result is
    	            		    	    // that token alone.
    	            		    	    adaptor.AddChild(root_0, stream_UK_CLASS.NextNode());
    	            		    	}

    	            		    	retval.Tree = root_0;}
    	            		    }
    	            		    break;

    	            	}
    	            	} finally { DebugExitSubRule(122); }
    	            }
    	            break;
    	        case 2:
    	            DebugEnterAlt(2);
    	            // UK_ENUM ( name -> ^( AST_ENUMREF name ) | -> UK_ENUM )
    	            {
    	            	DebugLocation(440, 5);
    	            	UK_ENUM108=(CommonToken)Match(input,UK_ENUM,Follow._UK_ENUM_in_ep_root_expression6246); if (state.failed) return retval; 
    	            	if (state.backtracking == 0) 
    	            	stream_UK_ENUM.Add(UK_ENUM108);

    	            	// This choice uses a prediction table object instead of inline token
    	            	// tests. A failed prediction is passed to the debug listener and rethrown
    	            	// unchanged, so the outer catch reports and recovers from it.
    	            	int alt123 = 2;
    	            	try { DebugEnterSubRule(123);
    	            	try { DebugEnterDecision(123, decisionCanBacktrack[123]);
    	            	try
    	            	{
    	            		alt123 = dfa123.Predict(input);
    	            	}
    	            	catch (NoViableAltException nvae)
    	            	{
    	            		DebugRecognitionException(nvae);
    	            		throw;
    	            	}
    	            	} finally { DebugExitDecision(123); }
    	            	switch (alt123) 
    	            	{
    	            		case 1:
    	            		    DebugEnterAlt(1);
    	            		    // name -> ^( AST_ENUMREF name )
    	            		    {
    	            		    	// An enum keyword followed by a name becomes AST_ENUMREF with
    	            		    	// the name as its only child; the UK_ENUM token is dropped.
    	            		    	DebugLocation(440, 14);
    	            		    	PushFollow(Follow._name_in_ep_root_expression6258);
    	            		    	name109 = name();
    	            		    	PopFollow();

    	            		    	if (state.failed) return retval;
    	            		    	if (state.backtracking == 0) stream_name.Add(name109.Tree);


    	            		    	// AST REWRITE
    	            		    	// elements:          name
    	            		    	if (state.backtracking == 0) {
    	            		    	retval.Tree = root_0;
    	            		    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null?retval.Tree:null);

    	            		    	root_0 = (CommonTree)adaptor.Nil();
    	            		    	// -> ^( AST_ENUMREF name )
    	            		    	{
    	            		    	    CommonTree root_1 = (CommonTree)adaptor.Nil();
    	            		    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_ENUMREF, "AST_ENUMREF")
    	            		    	    , root_1);

    	            		    	    adaptor.AddChild(root_1, stream_name.NextTree());

    	            		    	    adaptor.AddChild(root_0, root_1);
    	            		    	}

    	            		    	retval.Tree = root_0;}
    	            		    }
    	            		    break;
    	            		// Without a following name, the result is the UK_ENUM token alone as a
    	            		// single node.
    	            		case 2:
    	            		    DebugEnterAlt(2);
    	            		    // -> UK_ENUM
    	            		    {

    	            		    	// AST REWRITE
    	            		    	// elements:          UK_ENUM
    	            		    	if (state.backtracking == 0) {
    	            		    	retval.Tree = root_0;
    	            		    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null?retval.Tree:null);

    	            		    	root_0 = (CommonTree)adaptor.Nil();
    	            		    	// -> UK_ENUM
    	            		    	{
    	            		    	    adaptor.AddChild(root_0, stream_UK_ENUM.NextNode());
    	            		    	}

    	            		    	retval.Tree = root_0;}
    	            		    }
    	            		    break;

    	            	}
    	            	} finally { DebugExitSubRule(123); }
    	            }
    	            break;
    	        case 3:
    	            DebugEnterAlt(3);
    	            // ep_class_name ( name -> ^( AST_OBJECTREF ep_class_name name ) | -> ep_class_name )
    	            {
    	            	// The class name is parsed first and kept in its stream; only then does
    	            	// the dfa124 prediction decide whether a name follows it.
    	            	DebugLocation(438, 5);
    	            	PushFollow(Follow._ep_class_name_in_ep_root_expression6295);
    	            	ep_class_name110 = ep_class_name();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) stream_ep_class_name.Add(ep_class_name110.Tree);

    	            	int alt124 = 2;
    	            	try { DebugEnterSubRule(124);
    	            	try { DebugEnterDecision(124, decisionCanBacktrack[124]);
    	            	try
    	            	{
    	            		// Same pattern as the enum choice above: the prediction table picks
    	            		// between "name follows" and "nothing follows", and any failure is
    	            		// rethrown to the outer catch.
    	            		alt124 = dfa124.Predict(input);
    	            	}
    	            	catch (NoViableAltException nvae)
    	            	{
    	            		DebugRecognitionException(nvae);
    	            		throw;
    	            	}
    	            	} finally { DebugExitDecision(124); }
    	            	switch (alt124) 
    	            	{
    	            		case 1:
    	            		    DebugEnterAlt(1);
    	            		    // name -> ^( AST_OBJECTREF ep_class_name name )
    	            		    {
    	            		    	DebugLocation(438, 20);
    	            		    	PushFollow(Follow._name_in_ep_root_expression6307);
    	            		    	name111 = name();
    	            		    	PopFollow();

    	            		    	if (state.failed) return retval;
    	            		    	if (state.backtracking == 0) stream_name.Add(name111.Tree);


    	            		    	// AST REWRITE
    	            		    	// elements:          ep_class_name, name
    	            		    	if (state.backtracking == 0) {
    	            		    	retval.Tree = root_0;
    	            		    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null?retval.Tree:null);

    	            		    	root_0 = (CommonTree)adaptor.Nil();
    	            		    	// -> ^( AST_OBJECTREF ep_class_name name )
    	            		    	{
    	            		    	    CommonTree root_1 = (CommonTree)adaptor.Nil();
    	            		    	    // Builds AST_OBJECTREF with two children in fixed order:
    	            		    	    // the class-name tree first, then the name tree.
    	            		    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_OBJECTREF, "AST_OBJECTREF")
    	            		    	    , root_1);

    	            		    	    adaptor.AddChild(root_1, stream_ep_class_name.NextTree());
    	            		    	    adaptor.AddChild(root_1, stream_name.NextTree());

    	            		    	    adaptor.AddChild(root_0, root_1);
    	            		    	}

    	            		    	retval.Tree = root_0;}
    	            		    }
    	            		    break;
    	            		case 2:
    	            		    DebugEnterAlt(2);
    	            		    // -> ep_class_name
    	            		    {

    	            		    	// AST REWRITE
    	            		    	// elements:          ep_class_name
    	            		    	if (state.backtracking == 0) {
    	            		    	retval.Tree = root_0;
    	            		    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null?retval.Tree:null);

    	            		    	root_0 = (CommonTree)adaptor.Nil();
    	            		    	// -> ep_class_name
    	            		    	{
    	            		    	    // Without a following name, the class-name tree passes
    	            		    	    // through unchanged as the rule's result.
    	            		    	    adaptor.AddChild(root_0, stream_ep_class_name.NextTree());
    	            		    	}

    	            		    	retval.Tree = root_0;}
    	            		    }
    	            		    break;

    	            	}
    	            	} finally { DebugExitSubRule(124); }
    	            }
    	            break;
    	        case 4:
    	            DebugEnterAlt(4);
    	            // simpleCast
    	            {
    	            	// The last two alternatives have no rewrite. The subrule's tree is added
    	            	// under a nil root, and RulePostProcessing at the end reduces a nil root
    	            	// with a single child to that child.
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(444, 5);
    	            	PushFollow(Follow._simpleCast_in_ep_root_expression6340);
    	            	simpleCast112 = simpleCast();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) adaptor.AddChild(root_0, simpleCast112.Tree);

    	            }
    	            break;
    	        case 5:
    	            DebugEnterAlt(5);
    	            // ep_primary_expression
    	            {
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(445, 5);
    	            	PushFollow(Follow._ep_primary_expression_in_ep_root_expression6345);
    	            	ep_primary_expression113 = ep_primary_expression();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) adaptor.AddChild(root_0, ep_primary_expression113.Tree);

    	            }
    	            break;

    	    }
    	    // LT(-1) is the last token consumed, so Start and Stop together span every token this
    	    // rule used.
    	    retval.Stop = (CommonToken)input.LT(-1);

    		// The tree is finished only on the real pass. RulePostProcessing removes the nil
    		// wrapper, and SetTokenBoundaries stores the token range on the tree so it can be
    		// mapped back to the source.
    		if (state.backtracking == 0)
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);}
    	}
    	catch (RecognitionException re)
    	{
    		// ReportError records the problem, and Recover skips input to resynchronise. The tree
    		// is then replaced by an error node covering the tokens from Start to the last one
    		// consumed, so callers always receive a tree.
    		ReportError(re);
    		Recover(input,re);
    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
    	}
    	finally { DebugLocation(446, 78);
        TraceOut("ep_root_expression", 5);
        LeaveRule("ep_root_expression", 5);
        LeaveRule_ep_root_expression();
         }
    	DebugLocation(446, 78);
    	} finally { DebugExitRule(GrammarFileName, "ep_root_expression"); }
    	return retval;

    }
     // $ANTLR end "ep_root_expression"

    partial void EnterRule_ep_primary_expression();
    partial void LeaveRule_ep_primary_expression();

    // $ANTLR start "ep_primary_expression"
    // ep_primary_expression : ( literal | varName | LPAREN ! ep_expression ( COMMA ! ep_expression ! )* RPAREN ! | DIRECTIVE );
    [GrammarRule("ep_primary_expression")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> ep_primary_expression()
    {
    	// Same entry and exit pairing as the rule above. Tokens are dropped with the grammar's !
    	// suffix rather than through rewrites, so this rule needs no rewrite streams.
    	EnterRule_ep_primary_expression();
    	EnterRule("ep_primary_expression", 6);
    	TraceIn("ep_primary_expression", 6);

    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	retval.Start = (CommonToken)input.LT(1);

    	CommonTree root_0 = null;

    	CommonToken LPAREN118 = null;
    	CommonToken COMMA120 = null;
    	CommonToken RPAREN122 = null;
    	CommonToken DIRECTIVE123 = null;
    	AstParserRuleReturnScope<CommonTree, CommonToken> literal116 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> varName117 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression119 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression121 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);


    	// Holds the node made from a matched DIRECTIVE token; this is the only alternative here
    	// that creates a node from a token instead of calling a subrule.
    	CommonTree DIRECTIVE123_tree=null;

    	try { DebugEnterRule(GrammarFileName, "ep_primary_expression");
    	DebugLocation(448, 1);
    	try
    	{
    	    // One token of lookahead is enough for every choice here, so no predicates run. For
    	    // example, a UK_CLASS that ep_root_expression passed down after both of its predicates
    	    // failed lands on the varName branch.
    	    int alt127 = 4;
    	    try { DebugEnterDecision(127, decisionCanBacktrack[127]);
    	    switch (input.LA(1))
    	    {
    	    // Tokens that start a literal; they go to literal() without further checks.
    	    case 85:
    	    case 112:
    	    case SQUOTE:
    	    case STRING:
    	    case 142:
    	    case 157:
    	    case UK_TRUE:
    	    	{
    	        alt127 = 1;
    	        }
    	        break;
    	    // Tokens that start a variable name, including UK_CLASS, UK_NAME and UK_STRING, which
    	    // ep_root_expression sends here when its predicates fail.
    	    case IDENTIFIER:
    	    case UK_CLASS:
    	    case UK_CONST:
    	    case 132:
    	    case UK_DEFAULT:
    	    case 135:
    	    case 137:
    	    case 140:
    	    case 143:
    	    case UK_FUNCTION:
    	    case UK_GOTO:
    	    case 152:
    	    case UK_NAME:
    	    case 161:
    	    case UK_STATE:
    	    case UK_STATIC:
    	    case UK_STRING:
    	    case UK_SWITCH:
    	    	{
    	        alt127 = 2;
    	        }
    	        break;
    	    case LPAREN:
    	    	{
    	        alt127 = 3;
    	        }
    	        break;
    	    case DIRECTIVE:
    	    	{
    	        alt127 = 4;
    	        }
    	        break;
    	    	// Any other token fails during backtracking or throws NoViableAltException on the
    	    	// real pass, which the catch below turns into an error node.
    	    	default:
    	    	    if (state.backtracking > 0) {state.failed = true; return retval;}
    	    	    NoViableAltException nvae_d127s0 =
    	    	        new NoViableAltException("", 127, 0, input, 1);

    	    	    DebugRecognitionException(nvae_d127s0);
    	    	    throw nvae_d127s0;
    	    }

    	    } finally { DebugExitDecision(127); }
    	    switch (alt127) 
    	    {
    	        case 1:
    	            DebugEnterAlt(1);
    	            // literal
    	            {
    	            	// Single-subrule alternative: a nil root with one child, which
    	            	// RulePostProcessing later reduces to the child itself.
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(448, 5);
    	            	PushFollow(Follow._literal_in_ep_primary_expression6356);
    	            	literal116 = literal();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) adaptor.AddChild(root_0, literal116.Tree);

    	            }
    	            break;
    	        case 2:
    	            DebugEnterAlt(2);
    	            // varName
    	            {
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(449, 5);
    	            	PushFollow(Follow._varName_in_ep_primary_expression6361);
    	            	varName117 = varName();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if (state.backtracking == 0) adaptor.AddChild(root_0, varName117.Tree);

    	            }
    	            break;
    	        case 3:
    	            DebugEnterAlt(3);
    	            // LPAREN ! ep_expression ( COMMA ! ep_expression ! )* RPAREN !
    	            {
    	            	// Only the first expression inside the parentheses reaches the tree; the
    	            	// parentheses, the commas and every later expression are matched but not
    	            	// added. For example, LPAREN a COMMA b COMMA c RPAREN yields just the tree
    	            	// for a.
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(450, 5);
    	            	LPAREN118=(CommonToken)Match(input,LPAREN,Follow._LPAREN_in_ep_primary_expression6366); if (state.failed) return retval;
    	            	DebugLocation(450, 12);
    	            	PushFollow(Follow._ep_expression_in_ep_primary_expression6369);
    	            	ep_expression119 = ep_expression();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	// This is the only place in this alternative that adds a child to root_0,
    	            	// so the first expression is the whole result.
    	            	if (state.backtracking == 0) adaptor.AddChild(root_0, ep_expression119.Tree);
    	            	DebugLocation(451, 8);
    	            	// ( COMMA ! ep_expression ! )*
    	            	try { DebugEnterSubRule(126);
    	            	// Repeats while the next token is COMMA. With no comma, as in LPAREN a
    	            	// RPAREN, the first check breaks out at once and RPAREN is matched next.
    	            	while (true)
    	            	{
    	            	    int alt126 = 2;
    	            	    try { DebugEnterDecision(126, decisionCanBacktrack[126]);
    	            	    int LA126_0 = input.LA(1);

    	            	    if ((LA126_0 == COMMA))
    	            	    {
    	            	        alt126 = 1;
    	            	    }


    	            	    } finally { DebugExitDecision(126); }
    	            	    if (alt126 != 1)
    	            	        break;

    	            	    DebugEnterAlt(1);
    	            	    // COMMA ! ep_expression !
    	            	    {
    	            	    	DebugLocation(452, 7);
    	            	    	COMMA120=(CommonToken)Match(input,COMMA,Follow._COMMA_in_ep_primary_expression6372); if (state.failed) return retval;
    	            	    	DebugLocation(453, 17);
    	            	    	PushFollow(Follow._ep_expression_in_ep_primary_expression6375);
    	            	    	// Each later expression is parsed for syntax only; its result
    	            	    	// overwrites ep_expression121 on every pass and is never added to
    	            	    	// the tree.
    	            	    	ep_expression121 = ep_expression();
    	            	    	PopFollow();

    	            	    	if (state.failed) return retval;

    	            	    }
    	            	}

    	            	} finally { DebugExitSubRule(126); }

    	            	DebugLocation(454, 12);
    	            	// The closing parenthesis is required. During backtracking its absence
    	            	// fails the rule; otherwise it goes through the library's mismatch
    	            	// handling and, if that throws, the catch below.
    	            	RPAREN122=(CommonToken)Match(input,RPAREN,Follow._RPAREN_in_ep_primary_expression6380); if (state.failed) return retval;

    	            }
    	            break;
    	        case 4:
    	            DebugEnterAlt(4);
    	            // DIRECTIVE
    	            {
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(456, 5);
    	            	// The directive token becomes a tree node directly through the adaptor,
    	            	// and only on the real pass.
    	            	DIRECTIVE123=(CommonToken)Match(input,DIRECTIVE,Follow._DIRECTIVE_in_ep_primary_expression6391); if (state.failed) return retval;
    	            	if (state.backtracking == 0)
    	            	{DIRECTIVE123_tree = (CommonTree)adaptor.Create(DIRECTIVE123);
    	            		adaptor.AddChild(root_0, DIRECTIVE123_tree);
    	            	}

    	            }
    	            break;

    	    }
    	    // Same finishing steps as in ep_root_expression: Stop is the last consumed token, and
    	    // the nil wrapper is removed only outside backtracking.
    	    retval.Stop = (CommonToken)input.LT(-1);

    		if (state.backtracking == 0)
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);}
    	}
    	catch (RecognitionException re)
    	{
    		// On a recognition error the rule reports it, resynchronises, and returns an error
    		// node spanning the consumed tokens in place of the tree.
    		ReportError(re);
    		Recover(input,re);
    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
    	}
    	finally { DebugLocation(456, 81);
        TraceOut("ep_primary_expression", 6);
        LeaveRule("ep_primary_expression", 6);
        LeaveRule_ep_primary_expression();
         }
    	DebugLocation(456, 81);
    	} finally { DebugExitRule(GrammarFileName, "ep_primary_expression"); }
    	return retval;

    }
     // $ANTLR end "ep_primary_expression"
}
 // end class UcGrammarParser
}

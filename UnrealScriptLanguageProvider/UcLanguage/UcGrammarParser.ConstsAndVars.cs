/*
 * Parses UnrealScript constant and variable declarations into ANTLR syntax trees and registers
 * each declared name through AddMember so it shows up as a member with an icon. constDefinition
 * and varDefinition each match a fixed token sequence with one token of lookahead, record matched
 * pieces into rewrite streams, then rebuild a tree rooted at the declaring keyword that carries
 * the doc-comment summary as a child. varDefinition pushes a per-call scope whose name and type
 * lists it fills while parsing and reads back afterwards, and varNameAndDim supplies each extra
 * comma-separated name. While state.backtracking is above zero, no members are added and no trees
 * are built; a failure sets state.failed and returns instead of throwing.
 */
using Pimp.VisualStudio.Utility;
namespace	VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
#pragma warning disable 168, 219
	#pragma warning disable 162
	#pragma warning disable 219

using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using System.Windows.Forms;
using Antlr.VisualStudio.Package;
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;



using Antlr.Runtime.Tree;
using RewriteRuleITokenStream = Antlr.Runtime.Tree.RewriteRuleTokenStream;

public partial class UcGrammarParser : Antlr.VisualStudio.Package.AntlrParser
{
	// $ANTLR start "constDefinition"
	// UcGrammar.g:309:1: constDefinition : K_CONST IDENTIFIER docText EQ (literal |m= MINUS number ) SEMI -> ^( K_CONST IDENTIFIER docText ( literal )? ( number )? ) ;
	[GrammarRule("constDefinition")]
	
	private AstParserRuleReturnScope<CommonTree, CommonToken> constDefinition()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		// Start is the first token of the rule, so after the SetTokenBoundaries call below the
		// finished tree covers the span from the const keyword through the last token consumed.
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken k=null;
		CommonToken IDENTIFIER261=null;
		CommonToken EQ264=null;
		CommonToken m=null;
		CommonToken SEMI267=null;
		AstParserRuleReturnScope<CommonTree, CommonToken> literal262 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> number263 = null;

		RewriteRuleITokenStream stream_UK_CONST = new RewriteRuleITokenStream(adaptor,"token UK_CONST");
		RewriteRuleITokenStream stream_IDENTIFIER = new RewriteRuleITokenStream(adaptor,"token IDENTIFIER");
		RewriteRuleITokenStream stream_EQ = new RewriteRuleITokenStream(adaptor,"token EQ");
		RewriteRuleITokenStream stream_MINUS = new RewriteRuleITokenStream(adaptor,"token MINUS");
		RewriteRuleITokenStream stream_SEMI = new RewriteRuleITokenStream(adaptor,"token SEMI");
		RewriteRuleSubtreeStream stream_literal = new RewriteRuleSubtreeStream(adaptor,"rule literal");
		RewriteRuleSubtreeStream stream_number = new RewriteRuleSubtreeStream(adaptor,"rule number");
		 // Holds the doc-comment summary tree, which becomes the third child of the const node; it
		 // stays null while backtracking because the summary is only fetched on a real parse.
		 ITree i   = null;

		try 
    	{
    	    // UcGrammar.g:311:4: K_CONST IDENTIFIER docText EQ (literal |m= MINUS number ) SEMI
    	    {
    	    	// Each Match below follows the same pattern: on a mismatch during backtracking it
    	    	// sets state.failed and the rule returns its partial retval at once, and matched
    	    	// tokens enter their rewrite streams only on a real parse.
    	    	k = (CommonToken)Match(input,UK_CONST,Follow._UK_CONST_in_constDefinition2408); if (state.failed) return retval; 
    	    	if ( (state.backtracking == 0) ) stream_UK_CONST.Add(k);

    	    	IDENTIFIER261 = (CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_constDefinition2410); if (state.failed) return retval; 
    	    	if ( (state.backtracking == 0) ) stream_IDENTIFIER.Add(IDENTIFIER261);

    	    	{
    	    		if ( (state.backtracking == 0) )
    	    		{
    	    		   // The summary is taken right after the name and before EQ, so the doc
    	    		   // comment is tied to this constant's position in the token stream rather
    	    		   // than to anything after the value.
    	    		   i = GetDocCommentSummary();  
    	    		}

    	    	}

    	    	EQ264 = (CommonToken)Match(input,EQ,Follow._EQ_in_constDefinition2418); if (state.failed) return retval; 
    	    	if ( (state.backtracking == 0) ) stream_EQ.Add(EQ264);

    	    	// UcGrammar.g:317:14: (literal |m= MINUS number )
    	    	int alt39 = 2;
    	    	// One token of lookahead picks the value form: any token that can start a literal
    	    	// selects alternative 1, and MINUS selects alternative 2, so `const A = -3;` goes
    	    	// through MINUS and then number.
    	    	int LA39_0 = input.LA(1);

    	    	if ( (LA39_0 == 85 || LA39_0 == 112 || (LA39_0 >= SQUOTE && LA39_0 <= STRING) || LA39_0 == 142 || LA39_0 == 157 || LA39_0 == UK_TRUE) )
    	    	{
    	    	    alt39 = 1;
    	    	}
    	    	else if ( (LA39_0 == MINUS) )
    	    	{
    	    	    alt39 = 2;
    	    	}
    	    	else 
    	    	{
    	    	    // Inside a speculative parse an unexpected token only marks failure; on a real
    	    	    // parse it throws and is handled by the catch block at the end of the rule.
    	    	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	    	    NoViableAltException nvae_d39s0 =
    	    	        new NoViableAltException("", 39, 0, input, 1);

    	    	    throw nvae_d39s0;
    	    	}
    	    	
    	    	switch (alt39) 
    	    	{
    	    	    case 1 :
    	    	        // UcGrammar.g:318:15: literal
    	    	        {
    	    	        	PushFollow(Follow._literal_in_constDefinition2421);
    	    	        	literal262 = literal();
    	    	        	PopFollow();
    	    	        	if (state.failed) return retval;
    	    	        	if ( state.backtracking == 0 ) stream_literal.Add(literal262.Tree);

    	    	        }
    	    	        break;
    	    	    case 2 :
    	    	        // UcGrammar.g:318:26: m= MINUS number
    	    	        {
    	    	        	// The minus token is matched and stored in its stream but is not named
    	    	        	// in the rewrite below, so the tree for `-3` holds only the number
    	    	        	// child after the name and doc summary.
    	    	        	m = (CommonToken)Match(input,MINUS,Follow._MINUS_in_constDefinition2425); if (state.failed) return retval; 
    	    	        	if ( (state.backtracking == 0) ) stream_MINUS.Add(m);

    	    	        	PushFollow(Follow._number_in_constDefinition2427);
    	    	        	number263 = number();
    	    	        	PopFollow();
    	    	        	if (state.failed) return retval;
    	    	        	if ( state.backtracking == 0 ) stream_number.Add(number263.Tree);

    	    	        }
    	    	        break;

    	    	}

    	    	// The semicolon token is kept because it marks the end of the member span passed
    	    	// to AddMember.
    	    	SEMI267 = (CommonToken)Match(input,SEMI,Follow._SEMI_in_constDefinition2432); if (state.failed) return retval; 
    	    	if ( (state.backtracking == 0) ) stream_SEMI.Add(SEMI267);

    	    	if ( (state.backtracking == 0) )
    	    	{
    	    	   // The constant is registered with its name text, the const keyword as the start
    	    	   // token and the semicolon as the end token; a null identifier passes a null
    	    	   // name.
    	    	   AddMember((IDENTIFIER261!=null?IDENTIFIER261.Text:null), k, SEMI267, IconImageIndex.TAG_PURPLE );   
    	    	}
    	    	// AST REWRITE
    	    	// elements:          UK_CONST, IDENTIFIER, literal, number
    	    	// rule labels:       retval
    	    	if ( (state.backtracking == 0) ) {
    	    	retval.Tree = root_0;
    	    	// The rewrite rebuilds the tree from scratch: root_0 is reset to a nil node and
    	    	// the streams supply the matched nodes in the order the rewrite template lists
    	    	// them.
    	    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	    	root_0 = (CommonTree)adaptor.Nil();
    	    	// -> ^( K_CONST IDENTIFIER docText ( literal )? ( number )? )
    	    	{
    	    	    {
    	    	    CommonTree root_1 = (CommonTree)adaptor.Nil();
    	    	    // The const keyword node becomes the root, so the result is a tree headed by
    	    	    // the keyword rather than a flat token list.
    	    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)stream_UK_CONST.NextNode(), root_1);

    	    	    adaptor.AddChild(root_1, stream_IDENTIFIER.NextNode());
    	    	    // The adaptor skips a null child, so when no doc summary exists the tree goes
    	    	    // straight from name to value.
    	    	    adaptor.AddChild(root_1, i);
    	    	    // ( literal )?
    	    	    if ( stream_literal.HasNext )
    	    	    {
    	    	        adaptor.AddChild(root_1, stream_literal.NextTree());

    	    	    }
    	    	    // Exactly one of literal or number was added, so exactly one of these two
    	    	    // optional blocks adds a child; Reset rewinds each stream after use.
    	    	    stream_literal.Reset();
    	    	    // ( number )?
    	    	    if ( stream_number.HasNext )
    	    	    {
    	    	        adaptor.AddChild(root_1, stream_number.NextTree());

    	    	    }
    	    	    stream_number.Reset();

    	    	    // root_0 is a nil list holding the single const tree; RulePostProcessing below
    	    	    // unwraps a nil root that has one child.
    	    	    adaptor.AddChild(root_0, root_1);
    	    	    }

    	    	}

    	    	retval.Tree = root_0;}
    	    }

    		// LT(-1) is the last token consumed, which is the semicolon on a successful parse.
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ((state.backtracking == 0 ))
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);}

        }
        catch (RecognitionException e)
    	{
    	    // After reporting, Recover skips input so parsing can resume, and the result becomes
    	    // an error node spanning from the rule's first token to the last one consumed, so
    	    // callers always receive a tree.
    	    ReportError(e);
    	    Recover(input, e);
    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
        }
        return retval;
    }
	// $ANTLR end "constDefinition"

	// $ANTLR start "varDefinition"
	// UcGrammar.g:350:1: varDefinition : UK_VAR ( LPAREN ( varName ( COMMA varName )* )? RPAREN )? docText varTypeAndNameAndDim ( nativeTypeSpec )? ( attributeSpec )? ( COMMA names+= varNameAndDim ( nativeTypeSpec )? ( attributeSpec )? )* SEMI -> ^( UK_VAR docText varTypeAndNameAndDim ( $names )* ) ;
	[GrammarRule("varDefinition")]
	
	private AstParserRuleReturnScope<CommonTree, CommonToken> varDefinition()
	{
	    // A fresh scope is pushed before any token is matched, so rules invoked below that Peek
	    // this stack see this declaration's own lists; the finally block pops it on every exit
	    // path, including early returns.
	    varDefinition_stack.Push(new varDefinition_scope(this));
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken o=null;
		CommonToken LPAREN274=null;
		CommonToken COMMA276=null;
		CommonToken RPAREN278=null;
		CommonToken COMMA282=null;
		CommonToken SEMI287=null;
		// Created only when the first comma-separated extra name is parsed, so it stays null for a
		// single-name declaration.
		List<CommonTree> list_names = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> varTypeAndNameAndDim284 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> varName275 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> varName277 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> nativeTypeSpec285 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> attributeSpec286 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> nativeTypeSpec280 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> attributeSpec281 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> names = null;

		RewriteRuleITokenStream stream_UK_VAR = new RewriteRuleITokenStream(adaptor,"token UK_VAR");
		RewriteRuleITokenStream stream_LPAREN = new RewriteRuleITokenStream(adaptor,"token LPAREN");
		RewriteRuleITokenStream stream_COMMA = new RewriteRuleITokenStream(adaptor,"token COMMA");
		RewriteRuleITokenStream stream_RPAREN = new RewriteRuleITokenStream(adaptor,"token RPAREN");
		RewriteRuleITokenStream stream_SEMI = new RewriteRuleITokenStream(adaptor,"token SEMI");
		RewriteRuleSubtreeStream stream_varName = new RewriteRuleSubtreeStream(adaptor,"rule varName");
		RewriteRuleSubtreeStream stream_varTypeAndNameAndDim = new RewriteRuleSubtreeStream(adaptor,"rule varTypeAndNameAndDim");
		RewriteRuleSubtreeStream stream_nativeTypeSpec = new RewriteRuleSubtreeStream(adaptor,"rule nativeTypeSpec");
		RewriteRuleSubtreeStream stream_attributeSpec = new RewriteRuleSubtreeStream(adaptor,"rule attributeSpec");
		RewriteRuleSubtreeStream stream_varNameAndDim = new RewriteRuleSubtreeStream(adaptor,"rule varNameAndDim");
				// Both lists start empty for each declaration; varnames is filled after the
				// semicolon with the tokens whose names AddMember registers, and types is passed
				// to RewriteVarTypeDefinitions after the tree rewrite.
				varDefinition_stack.Peek().varnames = new List<IToken>();
				varDefinition_stack.Peek().types = new List<CommonTree>();
				 ITree i = null;

		try 
    	{
    	    {
    	    	o = (CommonToken)Match(input,UK_VAR,Follow._UK_VAR_in_varDefinition2476); if (state.failed) return retval; 
    	    	if ( (state.backtracking == 0) ) stream_UK_VAR.Add(o);

    	    	// ( LPAREN ( varName ( COMMA varName )* )? RPAREN )?
    	    	int alt15 = 2;
    	    	int LA15_0 = input.LA(1);

    	    	// The parenthesised group is optional and is tried only when the very next token
    	    	// is LPAREN; otherwise alt15 stays 2 and the switch does nothing.
    	    	if ( (LA15_0 == LPAREN) )
    	    	{
    	    	    alt15 = 1;
    	    	}
    	    	switch (alt15) 
    	    	{
    	    	    case 1 :
    	    	        // LPAREN ( varName ( COMMA varName )* )? RPAREN
    	    	        {
    	    	        	LPAREN274 = (CommonToken)Match(input,LPAREN,Follow._LPAREN_in_varDefinition2479); if (state.failed) return retval; 
    	    	        	if ( (state.backtracking == 0) ) stream_LPAREN.Add(LPAREN274);

    	    	        	// ( varName ( COMMA varName )* )?
    	    	        	int alt14 = 2;
    	    	        	int LA14_0 = input.LA(1);

    	    	        	// Inside the parentheses, names are optional: a token that can start a
    	    	        	// varName enters the list, and anything else goes straight to RPAREN,
    	    	        	// so `var() int A;` is accepted with an empty group.
    	    	        	if ( (LA14_0 == IDENTIFIER || LA14_0 == 128 || (LA14_0 >= UK_CONST && LA14_0 <= UK_DEFAULT) || LA14_0 == 135 || LA14_0 == 137 || LA14_0 == 140 || LA14_0 == 143 || (LA14_0 >= UK_FUNCTION && LA14_0 <= UK_GOTO) || LA14_0 == 152 || LA14_0 == 154 || LA14_0 == 161 || (LA14_0 >= UK_STATE && LA14_0 <= UK_STRING) || LA14_0 == UK_SWITCH) )
    	    	        	{
    	    	        	    alt14 = 1;
    	    	        	}
    	    	        	switch (alt14) 
    	    	        	{
    	    	        	    case 1 :
    	    	        	        // varName ( COMMA varName )*
    	    	        	        {
    	    	        	        	PushFollow(Follow._varName_in_varDefinition2482);
    	    	        	        	varName275 = varName();
    	    	        	        	PopFollow();
    	    	        	        	if (state.failed) return retval;
    	    	        	        	if ( state.backtracking == 0 ) stream_varName.Add(varName275.Tree);
    	    	        	        	// ( COMMA varName )*
    	    	        	        	while (true)
    	    	        	        	{
    	    	        	        	    int alt13 = 2;
    	    	        	        	    int LA13_0 = input.LA(1);

    	    	        	        	    if ( (LA13_0 == COMMA) )
    	    	        	        	    {
    	    	        	        	        alt13 = 1;
    	    	        	        	    }
    	    	        	        	    if (alt13 != 1)
    	    	        	        	        break;

    	    	        	        	    // COMMA varName
    	    	        	        	    COMMA276 = (CommonToken)Match(input,COMMA,Follow._COMMA_in_varDefinition2485); if (state.failed) return retval; 
    	    	        	        	    if ( (state.backtracking == 0) ) stream_COMMA.Add(COMMA276);

    	    	        	        	    PushFollow(Follow._varName_in_varDefinition2487);
    	    	        	        	    varName277 = varName();
    	    	        	        	    PopFollow();
    	    	        	        	    if (state.failed) return retval;
    	    	        	        	    if ( state.backtracking == 0 ) stream_varName.Add(varName277.Tree);
    	    	        	        	}

    	    	        	        }
    	    	        	        break;

    	    	        	}

    	    	        	RPAREN278 = (CommonToken)Match(input,RPAREN,Follow._RPAREN_in_varDefinition2493); if (state.failed) return retval; 
    	    	        	if ( (state.backtracking == 0) ) stream_RPAREN.Add(RPAREN278);

    	    	        	if ( (state.backtracking == 0) )
    	    	        	{
    	    	        	   // Called with both parenthesis tokens after each has been matched,
    	    	        	   // and only on a real parse.
    	    	        	   Match(LPAREN274, RPAREN278);   
    	    	        	}

    	    	        }
    	    	        break;

    	    	}

    	    	if ( (state.backtracking == 0) )
    	    	{
    	    	   // The doc summary is fetched after the optional parenthesised group and before
    	    	   // the type, so it is taken at the same point whether or not the group is
    	    	   // present.
    	    	   i = GetDocCommentSummary();    
    	    	}
    	    	PushFollow(Follow._varTypeAndNameAndDim_in_varDefinition2508);
    	    	// Parses the type and the first name with its optional dimension; its tree becomes
    	    	// the type child of the rewrite, and its modifiers are passed to AddMember below.
    	    	varTypeAndNameAndDim284 = varTypeAndNameAndDim();
    	    	PopFollow();
    	    	if (state.failed) return retval;
    	    	if ( state.backtracking == 0 ) stream_varTypeAndNameAndDim.Add(varTypeAndNameAndDim284.Tree);
    	    	// ( nativeTypeSpec )?
    	    	int alt16 = 2;
    	    	int LA16_0 = input.LA(1);

    	    	// An opening brace after the first name starts an optional native type spec, and a
    	    	// following LT token starts an optional attribute spec; both are parsed but left
    	    	// out of the rewritten tree.
    	    	if ( (LA16_0 == LBRACE) )
    	    	{
    	    	    alt16 = 1;
    	    	}
    	    	switch (alt16) 
    	    	{
    	    	    case 1 :
    	    	        // nativeTypeSpec
    	    	        {
    	    	        	PushFollow(Follow._nativeTypeSpec_in_varDefinition2510);
    	    	        	nativeTypeSpec285 = nativeTypeSpec();
    	    	        	PopFollow();
    	    	        	if (state.failed) return retval;
    	    	        	if ( state.backtracking == 0 ) stream_nativeTypeSpec.Add(nativeTypeSpec285.Tree);

    	    	        }
    	    	        break;

    	    	}

    	    	// ( attributeSpec )?
    	    	int alt17 = 2;
    	    	int LA17_0 = input.LA(1);

    	    	if ( (LA17_0 == LT) )
    	    	{
    	    	    alt17 = 1;
    	    	}
    	    	switch (alt17) 
    	    	{
    	    	    case 1 :
    	    	        // attributeSpec
    	    	        {
    	    	        	PushFollow(Follow._attributeSpec_in_varDefinition2513);
    	    	        	attributeSpec286 = attributeSpec();
    	    	        	PopFollow();
    	    	        	if (state.failed) return retval;
    	    	        	if ( state.backtracking == 0 ) stream_attributeSpec.Add(attributeSpec286.Tree);

    	    	        }
    	    	        break;

    	    	}

    	    	// ( COMMA names+= varNameAndDim ( nativeTypeSpec )? ( attributeSpec )? )*
    	    	while (true)
    	    	{
    	    	    int alt20 = 2;
    	    	    int LA20_0 = input.LA(1);

    	    	    // Each further COMMA introduces another name that shares the declaration's
    	    	    // type, such as the `, B[2]` in `var int A, B[2];`.
    	    	    if ( (LA20_0 == COMMA) )
    	    	    {
    	    	        alt20 = 1;
    	    	    }
    	    	    if (alt20 != 1)
    	    	        break;

    	    	    // COMMA names+= varNameAndDim ( nativeTypeSpec )? ( attributeSpec )?
    	    	    COMMA282 = (CommonToken)Match(input,COMMA,Follow._COMMA_in_varDefinition2517); if (state.failed) return retval; 
    	    	    if ( (state.backtracking == 0) ) stream_COMMA.Add(COMMA282);

    	    	    PushFollow(Follow._varNameAndDim_in_varDefinition2521);
    	    	    // The names label collects every extra name's tree into list_names, which both
    	    	    // registers the names and supplies the repeated children of the rewrite.
    	    	    names = varNameAndDim();
    	    	    PopFollow();
    	    	    if (state.failed) return retval;
    	    	    if ( state.backtracking == 0 ) stream_varNameAndDim.Add(names.Tree);
    	    	    if (list_names == null) list_names = new List<CommonTree>();
    	    	    list_names.Add(names.Tree);

    	    	    // ( nativeTypeSpec )?
    	    	    int alt18 = 2;
    	    	    int LA18_0 = input.LA(1);

    	    	    // Every extra name may carry its own native type spec and attribute spec,
    	    	    // checked with the same one-token lookahead as for the first name.
    	    	    if ( (LA18_0 == LBRACE) )
    	    	    {
    	    	        alt18 = 1;
    	    	    }
    	    	    switch (alt18) 
    	    	    {
    	    	        case 1 :
    	    	            // nativeTypeSpec
    	    	            {
    	    	            	PushFollow(Follow._nativeTypeSpec_in_varDefinition2523);
    	    	            	nativeTypeSpec280 = nativeTypeSpec();
    	    	            	PopFollow();
    	    	            	if (state.failed) return retval;
    	    	            	if ( state.backtracking == 0 ) stream_nativeTypeSpec.Add(nativeTypeSpec280.Tree);

    	    	            }
    	    	            break;

    	    	    }

    	    	    // ( attributeSpec )?
    	    	    int alt19 = 2;
    	    	    int LA19_0 = input.LA(1);

    	    	    if ( (LA19_0 == LT) )
    	    	    {
    	    	        alt19 = 1;
    	    	    }
    	    	    switch (alt19) 
    	    	    {
    	    	        case 1 :
    	    	            // attributeSpec
    	    	            {
    	    	            	PushFollow(Follow._attributeSpec_in_varDefinition2526);
    	    	            	attributeSpec281 = attributeSpec();
    	    	            	PopFollow();
    	    	            	if (state.failed) return retval;
    	    	            	if ( state.backtracking == 0 ) stream_attributeSpec.Add(attributeSpec281.Tree);

    	    	            }
    	    	            break;

    	    	    }
    	    	}

    	    	// The semicolon ends the declaration; a missing one raises a recognition error on
    	    	// a real parse.
    	    	SEMI287 = (CommonToken)Match(input,SEMI,Follow._SEMI_in_varDefinition2533); if (state.failed) return retval; 
    	    	if ( (state.backtracking == 0) ) stream_SEMI.Add(SEMI287);

    	    	if ( (state.backtracking == 0) )
    	    	{
    	    	  // For `var int A, B[2];` list_names holds one tree whose root is the B name node
    	    	  // built by varNameAndDim, so varnames gains that root's token.
    	    	  if( list_names!=null ) 
    	    	  {
    	    		 foreach(CommonTree t in list_names)
    	    			varDefinition_stack.Peek().varnames.Add(t.Token);
    	    	  }
    	    	  // Every token in varnames is registered with itself as both start and end token,
    	    	  // so each member's span is just its name.
    	    	  foreach (IToken t in varDefinition_stack.Peek().varnames) 
    	    	  {
    	    	     // Each name is registered with the modifiers from the first name's
    	    	     // varTypeAndNameAndDim result, so all comma-separated names share them; if
    	    	     // that result is null, null modifiers are passed.
    	    	     AddMember( t.Text, t, t, IconImageIndex.VARIABLE_PREDEC, varTypeAndNameAndDim284!=null ? ((UcGrammarParser.varTypeAndNameAndDim_return)varTypeAndNameAndDim284).modifiers : null );	     
    	    	  }
    	    	}
    	    	// AST REWRITE
    	    	// elements:          UK_VAR, type, names
    	    	// rule labels:       retval, type
    	    	// rule list labels:  names
    	    	if ( (state.backtracking == 0) ) {
    	    	retval.Tree = root_0;
    	    	// The type stream wraps the first name's full tree, and the names stream wraps
    	    	// list_names, which adds nothing to the loop below when it is null.
    	    	RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor, "rule type", varTypeAndNameAndDim284!=null ? varTypeAndNameAndDim284.Tree : null);
    	    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
    	    	RewriteRuleSubtreeStream stream_names = new RewriteRuleSubtreeStream(adaptor, "token names", list_names);

    	    	root_0 = (CommonTree)adaptor.Nil();
    	    	// -> ^( UK_VAR docText varTypeAndNameAndDim ( $names )* )
    	    	{
    	    	    CommonTree root_1 = (CommonTree)adaptor.Nil();
    	    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)stream_UK_VAR.NextNode(), root_1);

    	    	    // The doc summary goes first, ahead of the type tree; a null summary is
    	    	    // skipped by the adaptor.
    	    	    adaptor.AddChild(root_1, i);
    	    	    adaptor.AddChild(root_1, stream_type.NextTree());
    	    	    // ( $names )*
    	    	    while ( stream_names.HasNext )
    	    	    {
    	    	        // Appends each extra name's tree in source order, giving, for the example
    	    	        // above, a var root with the doc summary, the `int A` tree and the B tree
    	    	        // as children.
    	    	        adaptor.AddChild(root_1, stream_names.NextTree());

    	    	    }
    	    	    stream_names.Reset();

    	    	    adaptor.AddChild(root_0, root_1);
    	    	}
    	    	// The result of RewriteVarTypeDefinitions is added as a sibling of the var tree
    	    	// under the nil root, so root_0 can hold more than one top-level node.
    	    	adaptor.AddChild(root_0, RewriteVarTypeDefinitions(varDefinition_stack.Peek().types));

    	    	retval.Tree = root_0;}
    	    }

    		retval.Stop = (CommonToken)input.LT(-1);

    		if ((state.backtracking == 0 ))
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);}

        }
        catch (RecognitionException e) 
    	{
    	    ReportError(e);
    	    Recover(input,e);
    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
        }
        finally 
    	{
            // Popping here keeps varDefinition_stack balanced whether the rule succeeds, fails
            // while backtracking or recovers from an error.
            varDefinition_stack.Pop();

        }
        return retval;
    }
	// $ANTLR end "varDefinition"

	// $ANTLR start "varNameAndDim"
	// UcGrammar.g:405:1: varNameAndDim : varName^ (varDim= varDimension )? ;
	[GrammarRule("varNameAndDim")]
	
	private AstParserRuleReturnScope<CommonTree, CommonToken> varNameAndDim()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> varName288 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> varDim = null;

		 // Fetched before parsing; the name token is added to it only after the name and optional
		 // dimension have been parsed on a real parse.
		 var objectnames = GetVariableNameScope();

		try 
    	{
    	    // UcGrammar.g:407:4: varName^ (varDim= varDimension )?
    	    {
    	    	root_0 = (CommonTree)adaptor.Nil();

    	    	PushFollow(Follow._varName_in_varNameAndDim2572);
    	    	varName288 = varName();
    	    	PopFollow();
    	    	if (state.failed) return retval;
    	    	// The varName tree becomes the root (the ^ in the rule), so a dimension parsed
    	    	// next hangs beneath the name instead of beside it; for `B[2]` the result is a B
    	    	// node with the dimension tree as its child.
    	    	if ( state.backtracking == 0 ) root_0 = (CommonTree)adaptor.BecomeRoot(varName288.Tree, root_0);
    	    	// UcGrammar.g:407:11: (varDim= varDimension )?
    	    	int alt21 = 2;
    	    	int LA21_0 = input.LA(1);

    	    	// The dimension is optional and is tried only when the next token is LBRACKET.
    	    	if ( (LA21_0 == LBRACKET) )
    	    	{
    	    	    alt21 = 1;
    	    	}
    	    	switch (alt21) 
    	    	{
    	    	    case 1 :
    	    	        // UcGrammar.g:407:12: varDim= varDimension
    	    	        {
    	    	        	PushFollow(Follow._varDimension_in_varNameAndDim2575);
    	    	        	varDim = varDimension();
    	    	        	PopFollow();
    	    	        	if (state.failed) return retval;
    	    	        	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, varDim.Tree);

    	    	        }
    	    	        break;

    	    	}

    	    	if ( (state.backtracking == 0) )
    	    	{
    	    	   // The name's first token is added; a null result adds null.
    	    	   objectnames.Add(varName288 != null ? varName288.Start : null);
    	    	}

    	    }

    		retval.Stop = (CommonToken)input.LT(-1);

    		if ((state.backtracking == 0 ))
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			// The token boundaries span the name and any dimension, from the rule's first
    			// token to the last one consumed.
    			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);}

        }
        catch (RecognitionException e) 
    	{
    	    ReportError(e);
    	    Recover(input,e);
    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
        }
        // On error, the caller still receives an error-node tree, and the varDefinition loop adds
        // it to list_names like any other name tree.
        return retval;
    }
	// $ANTLR end "varNameAndDim"
}
}

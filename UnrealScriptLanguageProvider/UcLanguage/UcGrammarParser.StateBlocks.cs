/*
 * Parses three block-level rules of the UnrealScript grammar with the ANTLR runtime, and each
 * builds a CommonTree through the shared tree adaptor. stateModifier reads either a native keyword
 * or a variable name, with an optional parenthesised comma list of primary expressions, or else a
 * native type spec. stateBlock reads a brace-delimited body of functions, state locals, ignores
 * lists and empty statements, then an optional labelled statement section; statementBlock reads an
 * optional editor-only marker and a braced statement list. All three share the input stream,
 * recognizer state and adaptor with the rest of the partial parser, and while backtracking they
 * return early with state.failed set instead of throwing. Outside backtracking they also pass each
 * matching bracket pair to the two-token Match overload.
 */
namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage 
{
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


using System.Collections.Generic;
using Antlr.Runtime.Tree;
using Antlr.VisualStudio.Package;


public partial class UcGrammarParser : AntlrParser
{
	/// <summary>
	/// Returns a tree rooted at the modifier keyword or name, with each parenthesised argument as a
	/// child; for example, the tokens UK_NATIVE ( x , y ) yield a native node with the trees for x
	/// and y as its two children, and the punctuation is dropped.
	/// </summary>
	[GrammarRule("stateModifier")]
	private AstParserRuleReturnScope<CommonTree,CommonToken> stateModifier()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		// Start is captured before any token is consumed, so the tree's boundaries and any error
		// node begin at the modifier's first token.
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_NATIVE53 = null;
		CommonToken LPAREN56 = null;
		CommonToken COMMA57 = null;
		CommonToken RPAREN59 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> varName52 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_primary_expression55 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_primary_expression58 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		CommonTree UK_NATIVE53_tree=null;

		try 
    	{
    		// ( UK_NATIVE^ | varName^ ) ( LPAREN ep_primary_expression ( COMMA ep_primary_expression )* RPAREN )? | nativeTypeSpec
    		int alt18 = 2;
    		// One token of lookahead picks the alternative: identifiers and the listed
    		// keyword-like tokens start the name form, and a left brace starts the native type
    		// spec. Numeric case labels are token types with no named constant here.
    		switch ( input.LA(1) ) 
    		{
    		case IDENTIFIER:
    		case UK_CLASS:
    		case UK_CONST:
    		case 132:
    		case UK_DEFAULT:
    		case UK_DELEGATE:
    		case UK_DOT:
    		case UK_EVENT:
    		case UK_FILTEREDITORONLY:
    		case UK_FUNCTION:
    		case UK_GOTO:
    		case UK_INTERFACE:
    		case UK_NAME:
    		case UK_NATIVE:
    		case UK_PRIVATE:
    		case UK_STATE:
    		case 165:
    		case UK_STRING:
    		case UK_SWITCH:
    			{
    			alt18 = 1;
    			}
    			break;
    		case LBRACE:
    			{
    			alt18 = 2;
    			}
    			break;
    			default:
    				// While backtracking no exception is raised, and the failed flag tells the
    				// calling predicate to rewind; otherwise NoViableAltException is thrown and
    				// handled by the catch block below.
    				if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    				NoViableAltException nvae_d18s0 =
    					new NoViableAltException("", 95, 0, input, 1);

    				throw nvae_d18s0;
    		}

    		switch (alt18) 
    		{
    		    case 1:
    		        // ( UK_NATIVE^ | varName^ ) ( LPAREN ep_primary_expression ( COMMA ep_primary_expression )* RPAREN )?
    		        {
    		        	// root_0 starts as a nil node so that BecomeRoot can promote whichever
    		        	// token or subtree is matched next.
    		        	root_0 = (CommonTree)adaptor.Nil();

    		        	// UK_NATIVE^ | varName^
    		        	int alt92 = 2;
    		        	int LA92_0 = input.LA(1);

    		        	// native takes its own branch, and the else-if tests the outer set without
    		        	// native. Its range tests depend on the numeric order of the token
    		        	// constants, so renumbering tokens changes what they admit.
    		        	if ( (LA92_0 == UK_NATIVE) )
    		        	{
    		        		alt92 = 1;
    		        	}
    		        	else if ( (LA92_0 == IDENTIFIER || LA92_0 == UK_CLASS || (LA92_0 >= UK_CONST && LA92_0 <= UK_DEFAULT) || LA92_0 == UK_DELEGATE || LA92_0 == UK_DOT || LA92_0 == UK_EVENT || LA92_0 == UK_FILTEREDITORONLY || (LA92_0 >= UK_FUNCTION && LA92_0 <= UK_GOTO) || LA92_0 == UK_INTERFACE || LA92_0 == UK_NAME || LA92_0 == UK_PRIVATE || (LA92_0 >= UK_STATE && LA92_0 <= UK_STRING) || LA92_0 == UK_SWITCH) )
    		        	{
    		        		alt92 = 2;
    		        	}
    		        	else
    		        	{
    		        		if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    		        		NoViableAltException nvae_d92s0 =
    		        			new NoViableAltException("", 92, 0, input, 1);

    		        		throw nvae_d92s0;
    		        	}

    		        	switch (alt92)
    		        	{
    		        	    case 1:
    		        	        // UK_NATIVE^
    		        	        {
    		        	        	UK_NATIVE53=(CommonToken)Match(input,UK_NATIVE,Follow._UK_NATIVE_in_stateModifier4561); if (state.failed) return retval;
    		        	        	// Tree nodes are built only when not backtracking; a
    		        	        	// speculative parse only checks that the tokens match.
    		        	        	if ( state.backtracking == 0 )
    		        	        	{UK_NATIVE53_tree = (CommonTree)adaptor.Create(UK_NATIVE53);
    		        	        		root_0 = (CommonTree)adaptor.BecomeRoot(UK_NATIVE53_tree, root_0); }

    		        	        }
    		        	        break;
    		        	    case 2:
    		        	        // varName^
    		        	        {
    		        	        	PushFollow(Follow._varName_in_stateModifier4566);
    		        	        	varName52 = varName();
    		        	        	PopFollow();
    		        	        	if (state.failed) return retval;
    		        	        	// The name's subtree becomes the root, so the argument trees
    		        	        	// added below hang under it.
    		        	        	if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot(varName52.Tree, root_0);

    		        	        }
    		        	        break;

    		        	}

    		        	// ( LPAREN ep_primary_expression ( COMMA ep_primary_expression )* RPAREN )?
    		        	int alt17 = 2;
    		        	int LA17_0 = input.LA(1);

    		        	// The argument list is optional and is entered only when the next token is
    		        	// a left parenthesis; any other token leaves a bare modifier.
    		        	if ( (LA17_0 == LPAREN) )
    		        	{
    		        		alt17 = 1;
    		        	}
    		        	switch (alt17) 
    		        	{
    		        	    case 1:
    		        	        // LPAREN ep_primary_expression ( COMMA ep_primary_expression )* RPAREN
    		        	        {
    		        	        	LPAREN56=(CommonToken)Match(input,LPAREN,Follow._LPAREN_in_stateModifier4571); if (state.failed) return retval;
    		        	        	PushFollow(Follow._ep_primary_expression_in_stateModifier4574);
    		        	        	ep_primary_expression55 = ep_primary_expression();
    		        	        	PopFollow();
    		        	        	if (state.failed) return retval;
    		        	        	// Only the expression trees are attached, never the
    		        	        	// parentheses or commas, so the children are the arguments in
    		        	        	// source order.
    		        	        	if (state.backtracking == 0) adaptor.AddChild(root_0, ep_primary_expression55.Tree);
    		        	        	// ( COMMA ep_primary_expression )*
    		        	        	do 
    		        	        	{
    		        	        	    int alt16 = 2;
    		        	        	    int LA16_0 = input.LA(1);

    		        	        	    // Each comma commits to another expression, so a comma
    		        	        	    // with no expression after it fails inside the called rule
    		        	        	    // and does not simply end the loop.
    		        	        	    if ( (LA16_0 == COMMA) )
    		        	        	    {
    		        	        	        alt16 = 1;
    		        	        	    }


    		        	        	    switch (alt16) 
    		        	        		{
    		        	        			case 1:
    		        	        			    // COMMA ep_primary_expression
    		        	        			    {
    		        	        			    	COMMA57=(CommonToken)Match(input,COMMA,Follow._COMMA_in_stateModifier4577); if (state.failed) return retval;
    		        	        			    	PushFollow(Follow._ep_primary_expression_in_stateModifier4580);
    		        	        			    	ep_primary_expression58 = ep_primary_expression();
    		        	        			    	PopFollow();
    		        	        			    	if (state.failed) return retval;
    		        	        			    	if (state.backtracking == 0) adaptor.AddChild(root_0, ep_primary_expression58.Tree);

    		        	        			    }
    		        	        			    break;

    		        	        			default:
    		        	        			    goto loop16;
    		        	        	    }
    		        	        	} while (true);

    		        	        	loop16:
    		        	        		;	// Stops C# compiler whinging that label 'loop16' has no statements

    		        	        	// A right parenthesis must follow the last argument; any other
    		        	        	// token throws a mismatch, which the catch block handles.
    		        	        	RPAREN59=(CommonToken)Match(input,RPAREN,Follow._RPAREN_in_stateModifier4584); if (state.failed) return retval;
    		        	        	if ( state.backtracking == 0 ) 
    		        	        	{
    		        	        	   // The opening and closing parentheses go together to the
    		        	        	   // two-token Match overload, and only on a real parse.
    		        	        	   Match(LPAREN56, RPAREN59); 
    		        	        	}

    		        	        }
    		        	        break;

    		        	}


    		        }
    		        break;
    		    case 2:
    		        // nativeTypeSpec
    		        {
    		        	root_0 = (CommonTree)adaptor.Nil();

    		        	PushFollow(Follow._nativeTypeSpec_in_stateModifier4599);
    		        	// The native type spec is parsed, but its result is not attached, so this
    		        	// alternative leaves root_0 as the childless nil node created just above.
    		        	nativeTypeSpec();
    		        	PopFollow();
    		        	if (state.failed) return retval;

    		        }
    		        break;

    		}
    		// Stop is the last consumed token, read with LT(-1) after all matching, so the
    		// recorded range covers the whole modifier.
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( state.backtracking == 0 )
    		{
    			// RulePostProcessing finalises the nil-rooted tree, and SetTokenBoundaries records
    			// the start and stop tokens on it; both steps are skipped while backtracking, and
    			// retval.Tree then stays unset.
    			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
    		}
    	}

    	catch (RecognitionException re) 
    	{
    		// The error is reported, then Recover skips input to resynchronise, and the result
    		// carries an error node that spans from the start token to the last consumed one.
    		ReportError(re);
    		Recover(input,re);
    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), re);
    	}

    	finally 
    	{
        }
        return retval;
    }

	/// <summary>
	/// Builds an AST_MEMBERS node from the opening brace whose children are the function
	/// definitions and state locals, in source order. Empty statements, ignores lists, attributes,
	/// the label and the statements after it are consumed but add no children.
	/// </summary>
	[GrammarRule("stateBlock")]
	private AstParserRuleReturnScope<CommonTree,CommonToken> stateBlock()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken LBRACE78 = null;
		CommonToken UK_IGNORES85 = null;
		CommonToken IDENTIFIER86 = null;
		CommonToken COMMA87 = null;
		CommonToken IDENTIFIER88 = null;
		CommonToken SEMI89 = null;
		CommonToken RBRACE92 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> fullFunctionDefinition80 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> stateLocal82 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		CommonTree LBRACE78_tree=null;

		try 
    	{
    		// LBRACE^ ( ( attribute_spec_new )? fullFunctionDefinition | emptyStatement | stateLocal | UK_IGNORES IDENTIFIER ( COMMA IDENTIFIER )* SEMI )* ( labelStatement ( statementOrBlock )* )? RBRACE
    		{
    			root_0 = (CommonTree)adaptor.Nil();

    			LBRACE78=(CommonToken)Match(input,LBRACE,Follow._LBRACE_in_stateBlock4611); if (state.failed) return retval;
    			if ( state.backtracking == 0 )
    			{LBRACE78_tree = (CommonTree)adaptor.Create(AST_MEMBERS, LBRACE78);
    				// The node gets the AST_MEMBERS type but is built from the brace token, so its
    				// text and position come from the brace.
    				root_0 = (CommonTree)adaptor.BecomeRoot(LBRACE78_tree, root_0); }
    			// ( ( attribute_spec_new )? fullFunctionDefinition | emptyStatement | stateLocal | UK_IGNORES IDENTIFIER ( COMMA IDENTIFIER )* SEMI )*
    			do 
    			{
    			    // The value 5 means that none of the four alternatives applies, and it ends
    			    // the member loop; any token type not listed in the switch leaves it at 5.
    			    int alt20 = 5;
    			    switch ( input.LA(1) ) 
    			    {
    			    	case IDENTIFIER:
    			    		{
    			    		// An identifier on its own is ambiguous, so a second token of
    			    		// lookahead decides. If that token is in the listed set, the
    			    		// identifier starts a function definition; otherwise the loop ends and
    			    		// the identifier is left for the label check below.
    			    		int LA20_2 = input.LA(2);

    			    		if ( (LA20_2 == IDENTIFIER || LA20_2 == LBRACE || LA20_2 == LPAREN || LA20_2 == UK_CLASS || (LA20_2 >= UK_CONST && LA20_2 <= UK_DEFAULT) || LA20_2 == UK_DELEGATE || LA20_2 == UK_DOT || LA20_2 == UK_EVENT || LA20_2 == UK_FILTEREDITORONLY || (LA20_2 >= UK_FUNCTION && LA20_2 <= UK_GOTO) || LA20_2 == UK_INTERFACE || (LA20_2 >= UK_NAME && LA20_2 <= UK_NATIVE) || (LA20_2 >= UK_OPERATOR && LA20_2 <= UK_PRIVATE) || (LA20_2 >= UK_STATE && LA20_2 <= UK_STRING) || LA20_2 == UK_SWITCH) )
    			    		{
    			    			alt20 = 1;
    			    		}
    			    	    }
    			    	    break;
    			    	// These tokens, including a left bracket for an attribute, always start a
    			    	// function definition.
    			    	case LBRACE:
    			    	case LBRACKET:
    			    	case UK_CLASS:
    			    	case UK_CONST:
    			    	case 132:
    			    	case UK_DEFAULT:
    			    	case UK_DELEGATE:
    			    	case UK_DOT:
    			    	case UK_EVENT:
    			    	case UK_FILTEREDITORONLY:
    			    	case UK_FUNCTION:
    			    	case UK_GOTO:
    			    	case UK_INTERFACE:
    			    	case UK_NAME:
    			    	case UK_NATIVE:
    			    	case UK_OPERATOR:
    			    	case 159:
    			    	case 160:
    			    	case UK_PRIVATE:
    			    	case UK_STATE:
    			    	case 165:
    			    	case UK_STRING:
    			    	case UK_SWITCH:
    			    		{
    			    	    alt20 = 1;
    			    	    }
    			    	    break;
    			    	case SEMI:
    			    		{
    			    	    alt20 = 2;
    			    	    }
    			    	    break;
    			    	// This numeric token type selects a state local; it has no named constant
    			    	// here.
    			    	case 153:
    			    		{
    			    	    alt20 = 3;
    			    	    }
    			    	    break;
    			    	case UK_IGNORES:
    			    		{
    			    	    alt20 = 4;
    			    	    }
    			    	    break;

    			    }

    			    switch (alt20) 
    				{
    				    case 1:
    				        // ( attribute_spec_new )? fullFunctionDefinition
    				        {
    				        	int alt23 = 2;
    				        	int LA23_0 = input.LA(1);

    				        	// The attribute is optional and parsed only when a left bracket
    				        	// leads; its tree is not attached to the members node.
    				        	if ( (LA23_0 == LBRACKET) )
    				        	{
    				        		alt23 = 1;
    				        	}
    				        	switch (alt23) 
    				        	{
    				        	    case 1:
    				        	        // attribute_spec_new
    				        	        {
    				        	        	PushFollow(Follow._attribute_spec_new_in_stateBlock4621);
    				        	        	attribute_spec_new();
    				        	        	PopFollow();
    				        	        	if (state.failed) return retval;

    				        	        }
    				        	        break;

    				        	}

    				        	PushFollow(Follow._fullFunctionDefinition_in_stateBlock4628);
    				        	fullFunctionDefinition80 = fullFunctionDefinition();
    				        	PopFollow();
    				        	if (state.failed) return retval;
    				        	// Each function definition becomes a child of the AST_MEMBERS
    				        	// root, in the order met.
    				        	if (state.backtracking == 0) adaptor.AddChild(root_0, fullFunctionDefinition80.Tree);

    				        }
    				        break;
    				    case 2:
    				        // emptyStatement
    				        {
    				        	PushFollow(Follow._emptyStatement_in_stateBlock4634);
    				        	emptyStatement();
    				        	PopFollow();
    				        	if (state.failed) return retval;

    				        }
    				        break;
    				    case 3:
    				        // stateLocal
    				        {
    				        	PushFollow(Follow._stateLocal_in_stateBlock4641);
    				        	stateLocal82 = stateLocal();
    				        	PopFollow();
    				        	if (state.failed) return retval;
    				        	if (state.backtracking == 0) adaptor.AddChild(root_0, stateLocal82.Tree);

    				        }
    				        break;
    				    case 4:
    				        // UK_IGNORES IDENTIFIER ( COMMA IDENTIFIER )* SEMI
    				        {
    				        	// An ignores list needs at least one identifier, takes more after
    				        	// commas, and must end with a semicolon. For example, UK_IGNORES A
    				        	// , B ; consumes six tokens and adds nothing to the tree.
    				        	UK_IGNORES85=(CommonToken)Match(input,UK_IGNORES,Follow._UK_IGNORES_in_stateBlock4647); if (state.failed) return retval;
    				        	IDENTIFIER86=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_stateBlock4650); if (state.failed) return retval;
    				        	// ( COMMA IDENTIFIER )*
    				        	do 
    				        	{
    				        	    int alt19 = 2;
    				        	    int LA19_0 = input.LA(1);

    				        	    if ( (LA19_0 == COMMA) )
    				        	    {
    				        	        alt19 = 1;
    				        	    }


    				        	    switch (alt19) 
    				        		{
    				        			case 1:
    				        			    // COMMA IDENTIFIER
    				        			    {
    				        			    	COMMA87=(CommonToken)Match(input,COMMA,Follow._COMMA_in_stateBlock4654); if (state.failed) return retval;
    				        			    	IDENTIFIER88=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_stateBlock4657); if (state.failed) return retval;

    				        			    }
    				        			    break;

    				        			default:
    				        			    goto loop19;
    				        	    }
    				        	} while (true);

    				        	loop19:
    				        		;	// Stops C# compiler whinging that label 'loop19' has no statements

    				        	SEMI89=(CommonToken)Match(input,SEMI,Follow._SEMI_in_stateBlock4662); if (state.failed) return retval;

    				        }
    				        break;

    				    default:
    				        goto loop20;
    			    }
    			} while (true);

    			loop20:
    				;	// Stops C# compiler whinging that label 'loop20' has no statements

    			// ( labelStatement ( statementOrBlock )* )?
    			int alt22 = 2;
    			int LA22_0 = input.LA(1);

    			// After the member loop, an identifier can only start a label, because identifiers
    			// that begin functions were already taken by the loop; the label section is
    			// optional.
    			if ( (LA22_0 == IDENTIFIER) )
    			{
    				alt22 = 1;
    			}
    			switch (alt22) 
    			{
    			    case 1:
    			        // labelStatement ( statementOrBlock )*
    			        {
    			        	PushFollow(Follow._labelStatement_in_stateBlock4677);
    			        	labelStatement();
    			        	PopFollow();
    			        	if (state.failed) return retval;
    			        	// ( statementOrBlock )*
    			        	do 
    			        	{
    			        	    int alt21 = 2;
    			        	    int LA21_0 = input.LA(1);

    			        	    // This is the same lookahead set that statementBlock uses for its
    			        	    // statements, so the two must change together. The loop stops at
    			        	    // the first token outside the set, normally the closing brace.
    			        	    if ( (LA21_0 == 66 || LA21_0 == 69 || (LA21_0 >= IDENTIFIER && LA21_0 <= INC) || (LA21_0 >= INTEGER && LA21_0 <= LBRACE) || LA21_0 == LPAREN || LA21_0 == 96 || LA21_0 == 102 || LA21_0 == 106 || LA21_0 == 112 || LA21_0 == SEMI || (LA21_0 >= SQUOTE && LA21_0 <= TILDE) || (LA21_0 >= UK_BOOL && LA21_0 <= UK_BYTE) || LA21_0 == UK_CLASS || (LA21_0 >= UK_CONST && LA21_0 <= UK_DEFAULT) || (LA21_0 >= UK_DELEGATE && LA21_0 <= UK_DOT) || (LA21_0 >= UK_ENUM && LA21_0 <= UK_EVENT) || (LA21_0 >= UK_FALSE && LA21_0 <= UK_IF) || (LA21_0 >= UK_INT && LA21_0 <= UK_NAME) || (LA21_0 >= UK_NEW && LA21_0 <= UK_NONE) || LA21_0 == UK_PRIVATE || (LA21_0 >= UK_RETURN && LA21_0 <= UK_STRING) || (LA21_0 >= UK_SWITCH && LA21_0 <= UK_TRUE) || LA21_0 == UK_WHILE) )
    			        	    {
    			        	        alt21 = 1;
    			        	    }


    			        	    switch (alt21) 
    			        		{
    			        			case 1:
    			        			    // statementOrBlock
    			        			    {
    			        			    	PushFollow(Follow._statementOrBlock_in_stateBlock4683);
    			        			    	statementOrBlock();
    			        			    	PopFollow();
    			        			    	if (state.failed) return retval;

    			        			    }
    			        			    break;

    			        			default:
    			        			    goto loop21;
    			        	    }
    			        	} while (true);

    			        	loop21:
    			        		;	// Stops C# compiler whinging that label 'loop21' has no statements


    			        }
    			        break;

    			}

    			// The closing brace is required even when the state has no members and no label.
    			RBRACE92=(CommonToken)Match(input,RBRACE,Follow._RBRACE_in_stateBlock4694); if (state.failed) return retval;
    			if ( state.backtracking == 0 ) 
    			{
    			   // On a real parse, the brace pair goes to the two-token Match overload and also
    			   // to Region.
    			   Match(LBRACE78, RBRACE92); Region(LBRACE78, RBRACE92); 
    			}

    		}

    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( state.backtracking == 0 )
    		{
    			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
    		}
    	}

    	catch (RecognitionException re) 
    	{
    		ReportError(re);
    		Recover(input,re);
    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), re);
    	}

    	finally 
    	{
        }
        return retval;
    }

	/// <summary>
	/// Public rule that parses a braced statement list into an AST_BLOCK node with each
	/// statementOrBlock tree as a child, in order. For example, UK_FILTEREDITORONLY { } consumes
	/// the marker and yields an AST_BLOCK with no children.
	/// </summary>
	[GrammarRule("statementBlock")]
	public AstParserRuleReturnScope<CommonTree,CommonToken> statementBlock()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_FILTEREDITORONLY145 = null;
		CommonToken LBRACE146 = null;
		CommonToken RBRACE148 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> statementOrBlock147 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		CommonTree LBRACE146_tree=null;

		try 
    	{
    		// ( UK_FILTEREDITORONLY )? LBRACE^ ( statementOrBlock )* RBRACE
    		{
    			root_0 = (CommonTree)adaptor.Nil();

    			// ( UK_FILTEREDITORONLY )?
    			int alt40 = 2;
    			int LA40_0 = input.LA(1);

    			// The marker is optional and consumed only when it leads; it is matched but never
    			// added to the tree.
    			if ( (LA40_0 == UK_FILTEREDITORONLY) )
    			{
    				alt40 = 1;
    			}
    			switch (alt40) 
    			{
    			    case 1:
    			        // UK_FILTEREDITORONLY
    			        {
    			        	UK_FILTEREDITORONLY145=(CommonToken)Match(input,UK_FILTEREDITORONLY,Follow._UK_FILTEREDITORONLY_in_statementBlock4723); if (state.failed) return retval;

    			        }
    			        break;

    			}

    			LBRACE146=(CommonToken)Match(input,LBRACE,Follow._LBRACE_in_statementBlock4727); if (state.failed) return retval;
    			if ( state.backtracking == 0 )
    			{LBRACE146_tree = (CommonTree)adaptor.Create(AST_BLOCK, LBRACE146);
    				root_0 = (CommonTree)adaptor.BecomeRoot(LBRACE146_tree, root_0); }
    			// ( statementOrBlock )*
    			do 
    			{
    			    int alt41 = 2;
    			    int LA41_0 = input.LA(1);

    			    // The loop continues while the next token can begin a statement. LBRACE is in
    			    // the set, so a nested brace goes to statementOrBlock rather than ending this
    			    // block.
    			    if ( (LA41_0 == 66 || LA41_0 == 69 || (LA41_0 >= IDENTIFIER && LA41_0 <= INC) || (LA41_0 >= INTEGER && LA41_0 <= LBRACE) || LA41_0 == LPAREN || LA41_0 == 96 || LA41_0 == 102 || LA41_0 == 106 || LA41_0 == 112 || LA41_0 == SEMI || (LA41_0 >= SQUOTE && LA41_0 <= TILDE) || (LA41_0 >= UK_BOOL && LA41_0 <= UK_BYTE) || LA41_0 == UK_CLASS || (LA41_0 >= UK_CONST && LA41_0 <= UK_DEFAULT) || (LA41_0 >= UK_DELEGATE && LA41_0 <= UK_DOT) || (LA41_0 >= UK_ENUM && LA41_0 <= UK_EVENT) || (LA41_0 >= UK_FALSE && LA41_0 <= UK_IF) || (LA41_0 >= UK_INT && LA41_0 <= UK_NAME) || (LA41_0 >= UK_NEW && LA41_0 <= UK_NONE) || LA41_0 == UK_PRIVATE || (LA41_0 >= UK_RETURN && LA41_0 <= UK_STRING) || (LA41_0 >= UK_SWITCH && LA41_0 <= UK_TRUE) || LA41_0 == UK_WHILE) )
    			    {
    			        alt41 = 1;
    			    }


    			    switch (alt41) 
    				{
    				    case 1:
    				        // statementOrBlock
    				        {
    				        	PushFollow(Follow._statementOrBlock_in_statementBlock4733);
    				        	statementOrBlock147 = statementOrBlock();
    				        	PopFollow();
    				        	if (state.failed) return retval;
    				        	if (state.backtracking == 0) adaptor.AddChild(root_0, statementOrBlock147.Tree);

    				        }
    				        break;

    				    default:
    				        goto loop41;
    			    }
    			} while (true);

    			loop41:
    				;	// Stops C# compiler whinging that label 'loop41' has no statements

    			// Any token outside the statement set that is not a right brace fails here, and
    			// the catch block handles it.
    			RBRACE148=(CommonToken)Match(input,RBRACE,Follow._RBRACE_in_statementBlock4736); if (state.failed) return retval;
    			if ( state.backtracking == 0 ) 
    			{
    			   // Only the two-token Match is called here; unlike stateBlock, this rule does
    			   // not call Region.
    			   Match(LBRACE146, RBRACE148); 
    			}

    		}

    		// Stop is read after the closing brace is consumed, so the block's range includes both
    		// braces.
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( state.backtracking == 0 )
    		{
    			// The tree and its boundaries are set only on a real parse; a backtracking caller
    			// gets a scope with no tree.
    			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
    		}
    	}

    	catch (RecognitionException re) 
    	{
    		// This is the same recovery path as the other rules, so after a recognition error the
    		// scope holds an error node instead of a block.
    		ReportError(re);
    		Recover(input,re);
    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), re);
    	}

    	finally 
    	{
        }
        return retval;
    }
}
}

// $ANTLR 3.5.0.2 UnrealScriptLanguageProvider/UcLanguage/UcGrammar.g

// The variable 'variable' is assigned but its value is never used.
#pragma warning disable 168, 219
// Unreachable code detected.
#pragma warning disable 162
// Missing XML comment for publicly visible type or member 'Type_or_Member'
#pragma warning disable 1591

using System;
using Antlr.Runtime;
using IList = System.Collections.IList;
using ArrayList = System.Collections.ArrayList;

using IDictionary   = System.Collections.IDictionary;
using Hashtable     = System.Collections.Hashtable;

using Antlr.Runtime.Tree;
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
	using Antlr.Runtime;
	using AntlrParser = Antlr.VisualStudio.Package.AntlrParser;

	public partial class UcGrammarParser : AntlrParser
	{
		// $ANTLR start "defaultPropertiesBlock"
		// defaultPropertiesBlock : UK_DEFAULTPROPERTIES LBRACE ( defaultPropertyItem )* RBRACE ;
		[GrammarRule("defaultPropertiesBlock")]
		private AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertiesBlock()
		{
			// Each rule returns a scope that records its first and last tokens and, when not
			// backtracking, the tree it built; callers read only the Tree and the token bounds.
			AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
			// Start is the first unconsumed token, taken before anything is matched, so the token
			// bounds and error node cover the whole block even when matching fails early.
			retval.Start = (CommonToken) input.LT(1);

			CommonTree root_0 = null;

			CommonToken UK_DEFAULTPROPERTIES207 = null;
			CommonToken LBRACE208 = null;
			CommonToken RBRACE210 = null;
			AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyItem209 = null;

			CommonTree UK_DEFAULTPROPERTIES207_tree=null;
			try 
			{
			    	{
			    		// The rule begins with an empty list node, so that BecomeRoot below can
			    		// turn the keyword into the real root and every property item becomes its
			    		// child.
			    		root_0 = (CommonTree)adaptor.Nil();

			    		// Outside backtracking, a mismatch here raises a RecognitionException that
			    		// the catch at the end handles; the state.failed test only matters during
			    		// speculative parsing, where Match sets the flag and returns instead.
			    		UK_DEFAULTPROPERTIES207=(CommonToken)Match(input,UK_DEFAULTPROPERTIES,Follow._UK_DEFAULTPROPERTIES_in_defaultPropertiesBlock6791); if (state.failed) return retval; 
			    		// Trees are built only when not backtracking, because speculative parses
			    		// are discarded and their nodes would be wasted work.
			    		if ( (state.backtracking==0) )
			    		{UK_DEFAULTPROPERTIES207_tree = (CommonTree)adaptor.Create(AST_DEFAULTPROPERTIES, UK_DEFAULTPROPERTIES207);
			    			// The keyword token becomes an AST_DEFAULTPROPERTIES node; the braces
			    			// are matched but never added to the tree.
			    			root_0 = (CommonTree)adaptor.BecomeRoot(UK_DEFAULTPROPERTIES207_tree, root_0);
			    		}

			    		// The opening brace is kept in a local so that, once the closing brace is
			    		// also matched, both can be passed to Match and Region as a pair.
			    		LBRACE208=(CommonToken)Match(input,LBRACE,Follow._LBRACE_in_defaultPropertiesBlock6799); if (state.failed) return retval; 

			    		// ( defaultPropertyItem )*
			    		try 
			    		{
			    			while ( true )
			    			{
			    				int alt48 = 2;
			    				try 
			    				{
			    					int LA48_0 = input.LA( 1 );

			    					// This token set is every token that can begin a
			    					// defaultPropertyItem, and it is the same set that
			    					// defaultPropertyItem tests, plus IDENTIFIER; RBRACE, EOF or
			    					// any other token ends the loop, so an empty body such as
			    					// "defaultproperties {}" gives a root with no children.
			    					if ( (LA48_0 == IDENTIFIER || LA48_0 == UK_CLASS || (LA48_0 >= UK_CONST && LA48_0 <= UK_DEFAULT) || LA48_0 == 135 || LA48_0 == UK_DOT || LA48_0 == UK_EVENT || LA48_0 == 143 || (LA48_0 >= UK_FUNCTION && LA48_0 <= UK_GOTO) || LA48_0 == 152 || LA48_0 == 154 || LA48_0 == 161 || (LA48_0 >= UK_STATE && LA48_0 <= UK_STRING) || LA48_0 == UK_SWITCH) )
			    					{
			    						alt48 = 1;
			    					}


			    				}
			    				finally 
			    				{
			    				}
			    				// alt48 stays 2 unless the lookahead token is in the start set, so
			    				// breaking here is the only exit from the loop other than a failed
			    				// item.
			    				if ( alt48 != 1 )
			    					break;

			    				// defaultPropertyItem
			    				PushFollow(Follow._defaultPropertyItem_in_defaultPropertiesBlock6804);
			    				// PushFollow and PopFollow bracket the nested call so that error
			    				// recovery inside defaultPropertyItem knows which tokens may
			    				// legally follow it in this block.
			    				defaultPropertyItem209 = defaultPropertyItem();
			    				PopFollow();
			    				if (state.failed) return retval;
			    				// Each item's tree is attached in source order under the keyword
			    				// root, so the children keep the order of the assignments in the
			    				// text.
			    				if ( state.backtracking == 0 ) adaptor.AddChild(root_0, defaultPropertyItem209.Tree);
			    			}

			    		}
			    		finally 
			    		{
			    		}
			    		// The closing brace is required; if the item loop stops on some other
			    		// token, this Match fails and the whole block goes to the error path.
			    		RBRACE210=(CommonToken)Match(input,RBRACE,Follow._RBRACE_in_defaultPropertiesBlock6809); if (state.failed) return retval; 
			    	}

			    	// Both brace tokens are known to be non-null here, because reaching this line
			    	// means both Match calls succeeded, or were recovered, outside backtracking.
			    	if ( (state.backtracking==0) )
			    	{	Match(LBRACE208, RBRACE210);		Region(LBRACE208, RBRACE210);
			    	}

			    	// LT(-1) is the last token consumed, here the closing brace, and it marks the
			    	// end of the rule's span.
			    	retval.Stop = (CommonToken) input.LT(-1);

			    	if ( (state.backtracking==0) )
			    	{
			    		// RulePostProcessing turns the root into the finished tree, and
			    		// SetTokenBoundaries then records the Start to Stop token range on it.
			    		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			    		adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);}
			    }

			        catch (RecognitionException e)
			        {
			            // Errors are reported and recovered from here instead of being rethrown,
			            // so one malformed block does not stop the caller's parse.
			            this.ReportError(e);
			            this.Recover(input, e);
			    	// The error node covers the tokens from Start to the last one consumed before
			    	// the failure, and it takes the place of any partial tree; Stop is left unset
			    	// on this path.
			    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), e);
			        }
			    finally 
			    {
			    }
			    // During backtracking a failure returns early with state.failed set and Tree still
			    // null; callers must test state.failed before they use the result.
			    return retval;
		}
		// $ANTLR end "defaultPropertiesBlock"

		// $ANTLR start "structDefaultPropertiesBlock"
		// structDefaultPropertiesBlock : UK_STRUCTDEFAULTPROPERTIES LBRACE ( defaultPropertyItem )* RBRACE ;
		[GrammarRule("structDefaultPropertiesBlock")]
		private AstParserRuleReturnScope<CommonTree, CommonToken> structDefaultPropertiesBlock()
		{
			AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
			retval.Start = (CommonToken) input.LT(1);

			CommonTree root_0 = null;

			CommonToken UK_STRUCTDEFAULTPROPERTIES211 = null;
			CommonToken LBRACE212 = null;
			CommonToken RBRACE214 = null;
			AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyItem213 = null;

			CommonTree UK_STRUCTDEFAULTPROPERTIES211_tree=null;
			try 
			{
			    	{
			    		root_0 = (CommonTree)adaptor.Nil();

			    		UK_STRUCTDEFAULTPROPERTIES211=(CommonToken)Match(input,UK_STRUCTDEFAULTPROPERTIES,Follow._UK_STRUCTDEFAULTPROPERTIES_in_structDefaultPropertiesBlock6825); if (state.failed) return retval; 
			    		if ( (state.backtracking==0) )
			    		{UK_STRUCTDEFAULTPROPERTIES211_tree = (CommonTree)adaptor.Create(AST_DEFAULTPROPERTIES, UK_STRUCTDEFAULTPROPERTIES211);
			    			root_0 = (CommonTree)adaptor.BecomeRoot(UK_STRUCTDEFAULTPROPERTIES211_tree, root_0);
			    		}

			    		LBRACE212=(CommonToken)Match(input,LBRACE,Follow._LBRACE_in_structDefaultPropertiesBlock6833); if (state.failed) return retval; 

			    		// ( defaultPropertyItem )*
			    		try 
			    		{
			    			while ( true )
			    			{
			    				int alt49 = 2;
			    				try 
			    				{
			    					int LA49_0 = input.LA( 1 );

			    					// This is the same start set as in defaultPropertiesBlock; if
			    					// defaultPropertyItem gains a new leading token, all three
			    					// loops must be changed together or that item will end the
			    					// loop early.
			    					if ( (LA49_0 == IDENTIFIER || LA49_0 == UK_CLASS || (LA49_0 >= UK_CONST && LA49_0 <= UK_DEFAULT) || LA49_0 == 135 || LA49_0 == UK_DOT || LA49_0 == UK_EVENT || LA49_0 == 143 || (LA49_0 >= UK_FUNCTION && LA49_0 <= UK_GOTO) || LA49_0 == 152 || LA49_0 == 154 || LA49_0 == 161 || (LA49_0 >= UK_STATE && LA49_0 <= UK_STRING) || LA49_0 == UK_SWITCH) )
			    					{
			    						alt49 = 1;
			    					}


			    				}
			    				finally 
			    				{
			    				}
			    				if ( alt49 != 1 )
			    					break;

			    				// defaultPropertyItem
			    				PushFollow(Follow._defaultPropertyItem_in_structDefaultPropertiesBlock6838);
			    				defaultPropertyItem213 = defaultPropertyItem();
			    				PopFollow();
			    				if (state.failed) return retval;
			    				if ( state.backtracking == 0 ) adaptor.AddChild(root_0, defaultPropertyItem213.Tree);
			    			}

			    		}
			    		finally 
			    		{
			    		}
			    		RBRACE214=(CommonToken)Match(input,RBRACE,Follow._RBRACE_in_structDefaultPropertiesBlock6843); if (state.failed) return retval; 
			    	}

			    	// As in defaultPropertiesBlock, the brace pair is passed on only after RBRACE
			    	// has matched, outside backtracking.
			    	if ( (state.backtracking==0) )
			    	{	Match(LBRACE212, RBRACE214);		Region(LBRACE212, RBRACE214);
			    	}

			    	retval.Stop = (CommonToken) input.LT(-1);

			    	if ( (state.backtracking==0) )
			    	{
			    		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			    		adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);}
			    }

			        catch (RecognitionException e)
			        {
			            this.ReportError(e);
			            this.Recover(input, e);
			    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), e);
			        }
			    finally 
			    {
			    }
			    return retval;
		}
		// $ANTLR end "structDefaultPropertiesBlock"

		// $ANTLR start "standaloneDefaultPropertiesBlock"
		// standaloneDefaultPropertiesBlock : ( UK_DEFAULTPROPERTIES | UK_STRUCTDEFAULTPROPERTIES ) LBRACE ( defaultPropertyItem )* ( RBRACE )? EOF ;
		[GrammarRule("standaloneDefaultPropertiesBlock")]
		public AstParserRuleReturnScope<CommonTree, CommonToken> standaloneDefaultPropertiesBlock()
		{
			// This is the public entry point for parsing one block on its own; unlike the two
			// private rules, it accepts either keyword, lets the closing brace be missing and
			// requires end of input afterwards.
			AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
			retval.Start = (CommonToken) input.LT(1);

			CommonTree root_0 = null;

			CommonToken UK_DEFAULTPROPERTIES215 = null;
			CommonToken UK_STRUCTDEFAULTPROPERTIES217 = null;
			CommonToken LBRACE218 = null;
			CommonToken RBRACE220 = null;
			CommonToken EOF223 = null;
			AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyItem219 = null;

			CommonTree UK_DEFAULTPROPERTIES215_tree=null;
			CommonTree UK_STRUCTDEFAULTPROPERTIES217_tree=null;
			try 
			{
			    	{
			    		root_0 = (CommonTree)adaptor.Nil();

			    		// ( UK_DEFAULTPROPERTIES | UK_STRUCTDEFAULTPROPERTIES )
			    		int alt50 = 2;
			    		try 
			    		{
			    			// A single token of lookahead picks the keyword alternative; both
			    			// branches build the same kind of root node.
			    			int LA50_0 = input.LA( 1 );

			    			if ( (LA50_0 == UK_DEFAULTPROPERTIES) )
			    			{
			    				alt50 = 1;
			    			}
			    			else if ( (LA50_0 == UK_STRUCTDEFAULTPROPERTIES) )
			    			{
			    				alt50 = 2;
			    			}
			    			else if ( state.backtracking > 0 ) {state.failed = true; return retval;}
			    			else
			    			{
			    				// No other token may start the block; when not backtracking, this
			    				// exception is caught at the end of the rule and becomes an error
			    				// node.
			    				NoViableAltException nvae_d50s0 =
			    					new NoViableAltException("", 137, 0, input, 1);

			    				throw nvae_d50s0;
			    			}
			    		}
			    		finally 
			    		{
			    		}
			    		switch (alt50) 
			    		{
			    		    case 1 :
			    		        // UK_DEFAULTPROPERTIES
			    		        {
			    		        	UK_DEFAULTPROPERTIES215=(CommonToken)Match(input,UK_DEFAULTPROPERTIES,Follow._UK_DEFAULTPROPERTIES_in_standaloneDefaultPropertiesBlock6862); if (state.failed) return retval; 
			    		        	if ( (state.backtracking==0) )
			    		        	{UK_DEFAULTPROPERTIES215_tree = (CommonTree)adaptor.Create(AST_DEFAULTPROPERTIES, UK_DEFAULTPROPERTIES215);
			    		        		root_0 = (CommonTree)adaptor.BecomeRoot(UK_DEFAULTPROPERTIES215_tree, root_0);
			    		        	}

			    		        }
			    		        break;
			    		    case 2 :
			    		        // UK_STRUCTDEFAULTPROPERTIES
			    		        {
			    		        	UK_STRUCTDEFAULTPROPERTIES217=(CommonToken)Match(input,UK_STRUCTDEFAULTPROPERTIES,Follow._UK_STRUCTDEFAULTPROPERTIES_in_standaloneDefaultPropertiesBlock6870); if (state.failed) return retval; 
			    		        	if ( (state.backtracking==0) )
			    		        	{UK_STRUCTDEFAULTPROPERTIES217_tree = (CommonTree)adaptor.Create(AST_DEFAULTPROPERTIES, UK_STRUCTDEFAULTPROPERTIES217);
			    		        		root_0 = (CommonTree)adaptor.BecomeRoot(UK_STRUCTDEFAULTPROPERTIES217_tree, root_0);
			    		        	}

			    		        }
			    		        break;

			    		}

			    		// The opening brace is matched but not kept for Match or Region, since
			    		// this rule never pairs its braces.
			    		LBRACE218=(CommonToken)Match(input,LBRACE,Follow._LBRACE_in_standaloneDefaultPropertiesBlock6879); if (state.failed) return retval; 
			    		// ( defaultPropertyItem )*
			    		try 
			    		{
			    			while ( true )
			    			{
			    				int alt51 = 2;
			    				try 
			    				{
			    					int LA51_0 = input.LA( 1 );

			    					// This is the same start set as the other two loops, so items
			    					// are consumed until a token that cannot start one, usually
			    					// RBRACE or EOF.
			    					if ( (LA51_0 == IDENTIFIER || LA51_0 == UK_CLASS || (LA51_0 >= UK_CONST && LA51_0 <= UK_DEFAULT) || LA51_0 == 135 || LA51_0 == UK_DOT || LA51_0 == UK_EVENT || LA51_0 == 143 || (LA51_0 >= UK_FUNCTION && LA51_0 <= UK_GOTO) || LA51_0 == 152 || LA51_0 == 154 || LA51_0 == 161 || (LA51_0 >= UK_STATE && LA51_0 <= UK_STRING) || LA51_0 == UK_SWITCH) )
			    					{
			    						alt51 = 1;
			    					}


			    				}
			    				finally 
			    				{
			    				}
			    				if ( alt51 != 1 )
			    					break;

			    				// defaultPropertyItem
			    				PushFollow(Follow._defaultPropertyItem_in_standaloneDefaultPropertiesBlock6884);
			    				defaultPropertyItem219 = defaultPropertyItem();
			    				PopFollow();
			    				if (state.failed) return retval;
			    				if ( state.backtracking == 0 ) adaptor.AddChild(root_0, defaultPropertyItem219.Tree);
			    			}

			    		}
			    		finally 
			    		{
			    		}
			    		// ( RBRACE )?
			    		int alt52 = 2;
			    		try 
			    		{
			    			// alt52 stays 2 when the next token is not RBRACE, so a text that ends
			    			// right after its last item, such as "defaultproperties { A=1"
			    			// followed by EOF, skips the brace and still parses.
			    			int LA52_0 = input.LA( 1 );

			    			if ( (LA52_0 == RBRACE) )
			    			{
			    				alt52 = 1;
			    			}
			    		}
			    		finally 
			    		{
			    		}
			    		switch (alt52) 
			    		{
			    		    case 1 :
			    		        // RBRACE
			    		        {
			    		        	// RBRACE220 stays null when the brace is absent, so no later
			    		        	// step relies on it.
			    		        	RBRACE220=(CommonToken)Match(input,RBRACE,Follow._RBRACE_in_standaloneDefaultPropertiesBlock6889); if (state.failed) return retval; 

			    		        }
			    		        break;

			    		}

			    		// EOF must follow, so any token after the closing brace, such as a second
			    		// block, makes the parse fail instead of being ignored.
			    		EOF223=(CommonToken)Match(input,EOF,Follow._EOF_in_standaloneDefaultPropertiesBlock6895); if (state.failed) return retval;

			    	}

			    	// Stop here is the last real token, the brace or the last item, because LT(-1)
			    	// gives the token consumed before EOF.
			    	retval.Stop = (CommonToken) input.LT(-1);

			    	if ( (state.backtracking==0) )
			    	{
			    		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			    		adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);}
			    }

			        catch (RecognitionException e)
			        {
			            this.ReportError(e);
			            this.Recover(input, e);
			    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), e);
			        }
			    finally 
			    {
			    }
			    return retval;
		}
		// $ANTLR end "standaloneDefaultPropertiesBlock"

		// $ANTLR start "defaultPropertyItem"
		// defaultPropertyItem : ( defaultProperty | namedObject );
		[GrammarRule("defaultPropertyItem")]
		private AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyItem()
		{
			AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
			retval.Start = (CommonToken) input.LT(1);

			CommonTree root_0 = null;

			AstParserRuleReturnScope<CommonTree, CommonToken> defaultProperty224 = null;
			AstParserRuleReturnScope<CommonTree, CommonToken> namedObject225 = null;


			try 
			{
			    	// ( defaultProperty | namedObject )
			    	int alt53 = 2;
			    	try 
			    	{
			    		// The choice between a plain property and a named object needs up to two
			    		// tokens of lookahead, because both can start with an IDENTIFIER.
			    		int LA53_0 = input.LA( 1 );

			    		// A leading token other than IDENTIFIER from the item start set can only
			    		// begin a defaultProperty, so one token decides here.
			    		if ( (LA53_0 == UK_CLASS || (LA53_0 >= UK_CONST && LA53_0 <= UK_DEFAULT) || LA53_0 == 135 || LA53_0 == UK_DOT || LA53_0 == UK_EVENT || LA53_0 == 143 || (LA53_0 >= UK_FUNCTION && LA53_0 <= UK_GOTO) || LA53_0 == 152 || LA53_0 == 154 || LA53_0 == 161 || (LA53_0 >= UK_STATE && LA53_0 <= UK_STRING) || LA53_0 == UK_SWITCH) )
			    		{
			    			alt53 = 1;
			    		}
			    		else if ( (LA53_0 == IDENTIFIER) )
			    		{
			    			int LA53_2 = input.LA( 2 );

			    			// A named object is chosen only for two identifiers whose texts are
			    			// "begin" and "object" in any case; for example, "Begin Object
			    			// Class=X" takes alternative 2, while "Speed=5" has EQ as its second
			    			// token and falls to the next test.
			    			if ( (LA53_2 == IDENTIFIER && input.LT(1).Text.Equals("begin", StringComparison.OrdinalIgnoreCase) && input.LT(2).Text.Equals("object", StringComparison.OrdinalIgnoreCase)) )
			    			{
			    				alt53 = 2;
			    			}
			    			else if ( ((LA53_2 >= DOT && LA53_2 <= EQ) || (LA53_2 >= LBRACE && LA53_2 <= LBRACKET) || LA53_2 == LPAREN) )
			    			{
			    				// An IDENTIFIER followed by a token in these ranges, or by LPAREN,
			    				// is a property; for example, "Foo(0)=1" has LPAREN second and
			    				// takes alternative 1.
			    				alt53 = 1;
			    			}
			    			else if ( state.backtracking > 0 ) {state.failed = true; return retval;}
			    			else
			    			{
			    				// An IDENTIFIER followed by anything else fails here, including
			    				// two identifiers that are not "begin object" such as "Foo Bar".
			    				NoViableAltException nvae_d53s1 =
			    					new NoViableAltException("", 140, 1, input, 2);

			    				throw nvae_d53s1;
			    			}
			    		}
			    		else if ( state.backtracking > 0 ) {state.failed = true; return retval;}
			    		else
			    		{
			    			// This branch is reached only when the first token is outside the item
			    			// start set; the loops in the callers test that set first, so from
			    			// them it is not expected.
			    			NoViableAltException nvae_d53s0 =
			    				new NoViableAltException("", 140, 0, input, 1);

			    			throw nvae_d53s0;
			    		}
			    	}
			    	finally 
			    	{
			    	}
			    	// Either branch wraps one sub-rule's tree under an empty list root, which
			    	// RulePostProcessing reduces so that the item adds no node of its own.
			    	switch (alt53) 
			    	{
			    	    case 1 :
			    	        // defaultProperty
			    	        {
			    	        	root_0 = (CommonTree)adaptor.Nil();

			    	        	PushFollow(Follow._defaultProperty_in_defaultPropertyItem6907);
			    	        	defaultProperty224 = defaultProperty();
			    	        	PopFollow();
			    	        	if (state.failed) return retval;
			    	        	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, defaultProperty224.Tree);

			    	        }
			    	        break;
			    	    case 2 :
			    	        // namedObject
			    	        {
			    	        	root_0 = (CommonTree)adaptor.Nil();

			    	        	PushFollow(Follow._namedObject_in_defaultPropertyItem6912);
			    	        	namedObject225 = namedObject();
			    	        	PopFollow();
			    	        	if (state.failed) return retval;
			    	        	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, namedObject225.Tree);

			    	        }
			    	        break;

			    	}
			    	// Stop is taken after the chosen sub-rule returns, so the item's span is
			    	// exactly that sub-rule's tokens.
			    	retval.Stop = (CommonToken) input.LT(-1);

			    	if ( (state.backtracking==0) )
			    	{
			    		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			    		adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);}
			    }

			        catch (RecognitionException e)
			        {
			            // A failed item yields an error node as its Tree without setting
			            // state.failed, so the caller's loop adds that node and carries on from
			            // where Recover left the input.
			            this.ReportError(e);
			            this.Recover(input, e);
			    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), e);
			        }
			    finally 
			    {
			    }
			    return retval;
		}
		// $ANTLR end "defaultPropertyItem"
	}
}

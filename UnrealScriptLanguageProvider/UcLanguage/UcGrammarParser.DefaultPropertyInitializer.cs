/*
 * Parses one bracketed default-property initializer. It reads an opening parenthesis, then a
 * comma-separated list of property settings, a comma-separated list of plain values, or nothing,
 * and then a closing parenthesis. A DFA prediction picks one of the three forms up front. Each
 * list loop uses two tokens of lookahead, so a single trailing comma before the closing
 * parenthesis is accepted rather than read as a separator. Parsed subtrees are gathered in rewrite
 * streams and then rebuilt under one list node made from the opening parenthesis token, but only
 * when not backtracking.
 */
namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage 
{
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;

using Antlr.Runtime.Tree;

using System.CodeDom.Compiler;



public partial class UcGrammarParser : Antlr.VisualStudio.Package.AntlrParser 
{
    /// <summary>
    /// The returned scope carries Start and Stop tokens and the rebuilt Tree. An early return on
    /// state.failed can leave Tree unset, so callers must check state.failed before using the tree.
    /// </summary>
    [GrammarRule("defaultPropertyInitializer")]
    private Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> defaultPropertyInitializer()
    {   
        var retval = new Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken>();
        // Start is captured before anything is consumed. The token-boundary call and the error
        // node at the end both depend on it.
        retval.Start = (Antlr.Runtime.CommonToken)input.LT(1);
        
        // root_0 stays null until one of the rewrite blocks replaces it with a nil holder node.
        Antlr.Runtime.Tree.CommonTree root_0 = null;
    
        // Of these token variables, only LPAREN145 is read after matching: it supplies the token
        // type position and text source for every list root built below.
        Antlr.Runtime.CommonToken LPAREN145 = null;
        Antlr.Runtime.CommonToken COMMA147 = null;
        Antlr.Runtime.CommonToken COMMA149 = null;
        Antlr.Runtime.CommonToken RPAREN150 = null;
        Antlr.Runtime.CommonToken COMMA151 = null;
        Antlr.Runtime.CommonToken COMMA153 = null;
        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> defaultProperty146 = null;
        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> defaultProperty148 = null;
        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> defaultPropertyValue152 = null;
        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> defaultPropertyValue154 = null;
        
        // The streams are filled only when backtracking is zero, so a speculative pass consumes
        // tokens but builds no tree. The rewrites read back only the two subtree streams.
        var stream_LPAREN = new Antlr.Runtime.Tree.RewriteRuleTokenStream(adaptor,"token LPAREN");
        var stream_COMMA = new Antlr.Runtime.Tree.RewriteRuleTokenStream(adaptor,"token COMMA");
        var stream_RPAREN = new Antlr.Runtime.Tree.RewriteRuleTokenStream(adaptor,"token RPAREN");
        var stream_defaultProperty = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule defaultProperty");
        var stream_defaultPropertyValue = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule defaultPropertyValue");
         
        try 
    	{
            {
            	// A missing opening parenthesis ends the rule here. While backtracking, the method
            	// returns at once; otherwise a RecognitionException goes to the catch at the end.
            	LPAREN145=(Antlr.Runtime.CommonToken)Match(input,LPAREN,Follow._LPAREN_in_defaultPropertyInitializer7365); 
            	if (state.failed) return retval;
            	if ( (state.backtracking==0) ) stream_LPAREN.Add(LPAREN145);

            	// Predict returns 1 for a list of defaultProperty items, 2 for a list of
            	// defaultPropertyValue items, and 3 for nothing between the brackets. The initial
            	// 3 is always overwritten.
            	int alt160 = 3;
            	try 
            	{
            	    alt160 = dfa160.Predict(input);
            	}
            	catch (NoViableAltException) 
            	{
            	
            		// The exception is rethrown unchanged, so the outer RecognitionException
            		// handler reports it and builds an error node.
            		throw;
            	
            	}

            	switch (alt160) 
            	{
            	    case 1 :
            	        {
            	        	// PushFollow records what may follow the sub-rule so error recovery
            	        	// inside it can resynchronise; PopFollow removes that entry once the
            	        	// call returns.
            	        	PushFollow(Follow._defaultProperty_in_defaultPropertyInitializer7390);
            	        	defaultProperty146 = defaultProperty();
            	        	PopFollow();
            	        	if (state.failed) return retval;
            	        	if ( (state.backtracking==0) ) stream_defaultProperty.Add(defaultProperty146.Tree);
            	        	// Another item is parsed only when the current token is COMMA and the
            	        	// token after it is one of the listed types. For example, with
            	        	// lookahead COMMA RPAREN the loop stops and leaves the comma to the
            	        	// optional trailing-comma check below.
            	        	do 
            	        	{
            	        	    int alt154 = 2;
            	        	    try 
            	        	    {
            	        	        int LA154_0 = input.LA(1);

            	        	        if ( (LA154_0 == COMMA) )
            	        	        {
            	        	            switch ( input.LA(2) ) 
            	        	            {
            	        	            case 82:
            	        	            case UK_CLASS:
            	        	            case UK_CONST:
            	        	            case 132:
            	        	            case UK_DEFAULT:
            	        	            case 135:
            	        	            case 137:
            	        	            case UK_EVENT:
            	        	            case 143:
            	        	            case UK_FUNCTION:
            	        	            case UK_GOTO:
            	        	            case UK_INTERFACE:
            	        	            case 154:
            	        	            case 161:
            	        	            case UK_STATE:
            	        	            case 165:
            	        	            case UK_STRING:
            	        	            case UK_SWITCH:
            	        	            	{
            	        	                alt154 = 1;
            	        	                }
            	        	                break;
            	        	            
            	        	            }
            	        	            
            	        	        }
            	        	        
            	        	        
            	        	    }
            	        	    finally 
            	        	    {
            	        	    }
            	        	    // Leaving the do-while here is the only way out of the loop apart
            	        	    // from a failed match.
            	        	    if (alt154 != 1)
            	        	        break;

            	        	    // The comma is consumed only after the two-token check above has
            	        	    // confirmed that another property follows it.
            	        	    COMMA147=(Antlr.Runtime.CommonToken)Match(input,COMMA,Follow._COMMA_in_defaultPropertyInitializer7393); 
            	        	    if (state.failed) return retval;
            	        	    if ( (state.backtracking==0) ) stream_COMMA.Add(COMMA147);

            	        	    PushFollow(Follow._defaultProperty_in_defaultPropertyInitializer7395);
            	        	    defaultProperty148 = defaultProperty();
            	        	    PopFollow();
            	        	    if (state.failed) return retval;
            	        	    if ( (state.backtracking==0) ) stream_defaultProperty.Add(defaultProperty148.Tree);
            	        	} while (true);

            	        	// At most one trailing comma is taken. A second comma would then be
            	        	// met by the RPAREN match and fail there.
            	        	int alt155 = 2;
            	        	try 
            	        	{
            	        	    int LA155_0 = input.LA(1);

            	        	    if ( (LA155_0 == COMMA) )
            	        	    {
            	        	        alt155 = 1;
            	        	    }
            	        	    
            	        	        }
            	        	finally 
            	        	{
            	        	}
            	        	switch (alt155) 
            	        	{
            	        	    case 1 :
            	        	        {
            	        	        	COMMA149=(Antlr.Runtime.CommonToken)Match(input,COMMA,Follow._COMMA_in_defaultPropertyInitializer7399); 
            	        	        	if (state.failed) return retval;
            	        	        	if ( (state.backtracking==0) ) stream_COMMA.Add(COMMA149);


            	        	        }
            	        	        break;

            	        	}


            	        				
            	        	// AST REWRITE
            	        	if ( (state.backtracking==0) ) {
            	        	retval.Tree = root_0;
            	        	Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_retval = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

            	        	// The nil holder lets the rule result be a list of top-level nodes;
            	        	// RulePostProcessing at the end collapses it when it holds a single
            	        	// child.
            	        	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        	{
            	        	    {
            	        	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        	    // An AST_PROPERTYLIST node made from the opening parenthesis token
            	        	    // becomes the root. Every collected property subtree is added
            	        	    // beneath it in parse order.
            	        	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot(
            	        	    (Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_PROPERTYLIST, (Antlr.Runtime.IToken)LPAREN145)
            	        	    , root_1);

            	        	    // The rewrite demands one or more property subtrees. Case 1 always
            	        	    // adds at least one before looping, so this holds whenever parsing
            	        	    // succeeded without backtracking.
            	        	    if ( !(stream_defaultProperty.HasNext) ) {
            	        	        throw new Antlr.Runtime.Tree.RewriteEarlyExitException();
            	        	    }
            	        	    while ( stream_defaultProperty.HasNext )
            	        	    {
            	        	        adaptor.AddChild(root_1, stream_defaultProperty.NextTree());

            	        	    }
            	        	    // Reset rewinds the stream; nothing reads it again in this rule.
            	        	    stream_defaultProperty.Reset();

            	        	    adaptor.AddChild(root_0, root_1);
            	        	    }

            	        	}

            	        	// Tree now points at the new holder, replacing the null it held before
            	        	// the rewrite.
            	        	retval.Tree = root_0;}
            	        }
            	        break;
            	    // The value list mirrors case 1, but calls defaultPropertyValue and gathers
            	    // subtrees into the value stream.
            	    case 2 :
            	        {
            	        	PushFollow(Follow._defaultPropertyValue_in_defaultPropertyInitializer7419);
            	        	defaultPropertyValue152 = defaultPropertyValue();
            	        	PopFollow();
            	        	if (state.failed) return retval;
            	        	if ( (state.backtracking==0) ) stream_defaultPropertyValue.Add(defaultPropertyValue152.Tree);
            	        	do 
            	        	{
            	        	    int alt156 = 2;
            	        	    try 
            	        	    {
            	        	        int LA156_0 = input.LA(1);

            	        	        if ( (LA156_0 == COMMA) )
            	        	        {
            	        	            // The set of starting tokens is wider than in case 1,
            	        	            // including LPAREN, SQUOTE, STRING and the type and
            	        	            // literal keywords. So "(1, 'x', (2))" keeps looping where
            	        	            // the property loop would stop.
            	        	            switch ( input.LA(2) ) 
            	        	            {
            	        	            case 69:
            	        	            case 82:
            	        	            case 85:
            	        	            case LPAREN:
            	        	            case 96:
            	        	            case 106:
            	        	            case 112:
            	        	            case SQUOTE:
            	        	            case STRING:
            	        	            case UK_BOOL:
            	        	            case UK_BYTE:
            	        	            case UK_CLASS:
            	        	            case UK_CONST:
            	        	            case 132:
            	        	            case UK_DEFAULT:
            	        	            case 135:
            	        	            case 137:
            	        	            case UK_ENUM:
            	        	            case UK_EVENT:
            	        	            case UK_FALSE:
            	        	            case 143:
            	        	            case UK_FLOAT:
            	        	            case UK_FUNCTION:
            	        	            case UK_GOTO:
            	        	            case UK_INT:
            	        	            case UK_INTERFACE:
            	        	            case 154:
            	        	            case 157:
            	        	            case 161:
            	        	            case UK_STATE:
            	        	            case 165:
            	        	            case UK_STRING:
            	        	            case UK_SWITCH:
            	        	            case UK_TRUE:
            	        	            	{
            	        	                alt156 = 1;
            	        	                }
            	        	                break;
            	        	            
            	        	            }
            	        	            
            	        	        }
            	        	        
            	        	        
            	        	    }
            	        	    finally 
            	        	    {
            	        	    }
            	        	    // As in case 1, failing the lookahead test is the normal exit from
            	        	    // the loop.
            	        	    if (alt156 != 1)
            	        	        break;

            	        	    COMMA151=(Antlr.Runtime.CommonToken)Match(input,COMMA,Follow._COMMA_in_defaultPropertyInitializer7422); 
            	        	    if (state.failed) return retval;
            	        	    if ( (state.backtracking==0) ) stream_COMMA.Add(COMMA151);

            	        	    PushFollow(Follow._defaultPropertyValue_in_defaultPropertyInitializer7424);
            	        	    defaultPropertyValue154 = defaultPropertyValue();
            	        	    PopFollow();
            	        	    if (state.failed) return retval;
            	        	    if ( (state.backtracking==0) ) stream_defaultPropertyValue.Add(defaultPropertyValue154.Tree);
            	        	} while (true);

            	        	// The optional trailing comma is allowed here too, again at most once.
            	        	int alt157 = 2;
            	        	try 
            	        	{
            	        	    int LA157_0 = input.LA(1);

            	        	    if ( (LA157_0 == COMMA) )
            	        	    {
            	        	        alt157 = 1;
            	        	    }
            	        	    
            	        	        }
            	        	finally 
            	        	{
            	        	}
            	        	switch (alt157) 
            	        	{
            	        	    case 1 :
            	        	        {
            	        	        	COMMA153=(Antlr.Runtime.CommonToken)Match(input,COMMA,Follow._COMMA_in_defaultPropertyInitializer7428); 
            	        	        	if (state.failed) return retval;
            	        	        	if ( (state.backtracking==0) ) stream_COMMA.Add(COMMA153);


            	        	        }
            	        	        break;

            	        	}


            	        				
            	        	// AST REWRITE
            	        	if ( (state.backtracking==0) ) {
            	        	retval.Tree = root_0;
            	        	Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_retval = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

            	        	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        	{
            	        	    {
            	        	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        	    // AST_ARRAY is used here instead of AST_PROPERTYLIST, so
            	        	    // plain-value lists and named-setting lists get different roots.
            	        	    // Downstream code can tell the two apart by the root type.
            	        	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot(
            	        	    (Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_ARRAY, (Antlr.Runtime.IToken)LPAREN145)
            	        	    , root_1);

            	        	    // As in case 1, at least one value subtree must have been
            	        	    // collected, and the loop above always supplies one on success.
            	        	    if ( !(stream_defaultPropertyValue.HasNext) ) {
            	        	        throw new Antlr.Runtime.Tree.RewriteEarlyExitException();
            	        	    }
            	        	    while ( stream_defaultPropertyValue.HasNext )
            	        	    {
            	        	        adaptor.AddChild(root_1, stream_defaultPropertyValue.NextTree());

            	        	    }
            	        	    stream_defaultPropertyValue.Reset();

            	        	    adaptor.AddChild(root_0, root_1);
            	        	    }

            	        	}

            	        	retval.Tree = root_0;}
            	        }
            	        break;
            	    // In the empty form "()" nothing is read between the brackets. The result is a
            	    // single childless node of type AST_ARRAY, so an empty list looks like a plain-value
            	    // list with no children.
            	    case 3 :
            	        {
            	        	// AST REWRITE
            	        	if ( (state.backtracking==0) ) {
            	        	retval.Tree = root_0;
            	        	Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_retval = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

            	        	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        	{
            	        	    // No stream is checked here because nothing was parsed, and the
            	        	    // node is added straight under the holder with no BecomeRoot step.
            	        	    adaptor.AddChild(root_0, (Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_ARRAY, (Antlr.Runtime.IToken)LPAREN145));

            	        	}

            	        	retval.Tree = root_0;}
            	        }
            	        break;

            	}

            	// The closing parenthesis is matched after the tree has been rebuilt. A mismatch
            	// when not backtracking still throws, and the catch then replaces that tree with
            	// an error node.
            	RPAREN150=(Antlr.Runtime.CommonToken)Match(input,RPAREN,Follow._RPAREN_in_defaultPropertyInitializer7464); 
            	if (state.failed) return retval;
            	if ( (state.backtracking==0) ) stream_RPAREN.Add(RPAREN150);

            }

            // LT(-1) is the last consumed token, which on success is the closing parenthesis, so
            // Start through Stop spans the whole bracketed text.
            retval.Stop = (Antlr.Runtime.CommonToken)input.LT(-1);

            if ( (state.backtracking==0) )
            {
            	// RulePostProcessing turns a nil holder with one child into that child. On success
            	// the result is therefore the AST_PROPERTYLIST or AST_ARRAY node itself.
            	retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
            	// The node's token range is set from Start and Stop, so the list node covers both
            	// parentheses and everything between them.
            	adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);}
        }
        catch (RecognitionException e) 
    	{
            // ReportError records the problem, and Recover skips input to resynchronise so that
            // parsing can continue after this rule.
            ReportError(e);
            Recover(input,e);
    		// The error node spans from Start to whatever was consumed last, including tokens
    		// Recover skipped. It stands in the tree where the list would have been.
    		retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (Antlr.Runtime.IToken) retval.Start, input.LT(-1), e);
        }
        finally 
    	{
        }
        // The same scope is returned on success, on an early failed return, and after recovery;
        // only its Tree and state.failed tell these apart.
        return retval;
    }
}
}

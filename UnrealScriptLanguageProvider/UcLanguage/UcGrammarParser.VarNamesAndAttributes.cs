/*
 * Parses the pieces around a variable declaration: a bracketed array dimension, a variable name, a
 * brace-delimited native type block, a constant expression and an angle-bracket attribute list.
 * Each rule reads the shared token input with one-token lookahead, builds its tree under a nil
 * root through the shared adaptor, and returns a scope whose Start and Stop span the tokens it
 * consumed. attributeSpec calls attribute, which calls varName; varDimension calls literal or qid,
 * nativeTypeSpec calls itself for nested braces, and constant_expression calls ep_expression.
 * While state.backtracking is above zero the rules build no tree and signal a mismatch through
 * state.failed instead of throwing. Otherwise a RecognitionException reaches the rule's catch
 * block, which reports it, resyncs and returns an error node.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage {
    public partial class UcGrammarParser : global::Antlr.VisualStudio.Package.AntlrParser {
        /// <summary>
        /// Parses an array dimension of the form '[' literal ']' or '[' qid ']'. Only the literal
        /// or qid subtree goes into the result. The bracket tokens are matched and passed to the
        /// two-token Match overload, but they are never added as tree nodes, so for input [4] the
        /// tree is just the literal's tree.
        /// </summary>
        [global::Antlr.Runtime.GrammarRule("varDimension")]
        private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> varDimension() {
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
            ((global::Antlr.Runtime.ParserRuleReturnScope<global::Antlr.Runtime.CommonToken>)(retval)).Start = ((global::Antlr.Runtime.CommonToken)(input.LT(1)));
            global::Antlr.Runtime.Tree.CommonTree root_0 = null;
            global::Antlr.Runtime.CommonToken LBRACKET70 = null;
            global::Antlr.Runtime.CommonToken RBRACKET74 = null;
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> literal71 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> qid73 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);

            try {
                {
                    // The nil root only collects children. RulePostProcessing later collapses it,
                    // so a nil root with a single child yields that child as the rule's tree.
                    root_0 = ((global::Antlr.Runtime.Tree.CommonTree)(adaptor.Nil()));

                    LBRACKET70 = ((global::Antlr.Runtime.CommonToken)(this.Match(input, UcGrammarParser.LBRACKET, UcGrammarParser.Follow._LBRACKET_in_varDimension2596)));
                    // In backtracking mode Match records a mismatch in state.failed rather than
                    // throwing. That is why each match is followed by this check, which abandons
                    // the rule with no tree.
                    if (state.failed) return retval;
                    // alt26 starts at 2, but every path through the tests below either sets it or
                    // leaves the rule.
                    int alt26 = 2;
                    int LA26_0 = input.LA(1);

                    // One token of lookahead chooses the branch, and the first test that matches
                    // wins. INTEGER, the SQUOTE..STRING range, UK_TRUE and the three numerically
                    // listed token types start a literal. The identifier-like set in the next test
                    // starts a qid.
                    if ((LA26_0 == INTEGER || LA26_0 == 112 || (LA26_0 >= SQUOTE && LA26_0 <= STRING) || LA26_0 == 142 || LA26_0 == 157 || LA26_0 == UK_TRUE)) {
                        alt26 = 1;
                    }
                    else if ((LA26_0 == IDENTIFIER || LA26_0 == UK_CLASS || (LA26_0 >= UK_CONST && LA26_0 <= UK_DEFAULT) || LA26_0 == UK_DELEGATE || LA26_0 == UK_DOT || LA26_0 == UK_EVENT || LA26_0 == UK_FILTEREDITORONLY || (LA26_0 >= UK_FUNCTION && LA26_0 <= UK_GOTO) || LA26_0 == UK_INTERFACE || LA26_0 == UK_NAME || LA26_0 == UK_PRIVATE || (LA26_0 >= UK_STATE && LA26_0 <= UK_STRING) || LA26_0 == UK_SWITCH)) {
                        alt26 = 2;
                    }
                    else {
                        // No branch fits. While speculating, the rule fails quietly so the caller
                        // can try another path; otherwise it throws, and the catch block below
                        // turns the exception into an error node.
                        if (state.backtracking > 0) { state.failed = true; return retval; }
                        NoViableAltException nvae_d26s0 =
                            new NoViableAltException("", 49, 0, input, 1);

                        throw nvae_d26s0;
                    }
                    switch (alt26) {
                        case 1:
                            {
                                	// The follow set pushed around each sub-rule call tells error
                                	// recovery inside literal which tokens may come next here.
                                	PushFollow(Follow._literal_in_varDimension2620);
                                	literal71 = literal();
                                	PopFollow();

                                if (state.failed) return retval;
                                // Sub-rule trees are attached only outside speculation, matching
                                // the rule's own tree building.
                                if (state.backtracking == 0) 
                                	adaptor.AddChild(root_0, literal71.Tree);

                    }
                    break;
                        case 2:
                            {
                                	PushFollow(Follow._qid_in_varDimension2634);
                                	qid73 = qid();
                                	PopFollow();

                                if (state.failed) return retval;
                                if (state.backtracking == 0) 
                                	adaptor.AddChild(root_0, qid73.Tree);

                    }
                    break;

                    }
                    RBRACKET74 = ((global::Antlr.Runtime.CommonToken)(this.Match(input, UcGrammarParser.RBRACKET, UcGrammarParser.Follow._RBRACKET_in_varDimension2654)));
                    if (state.failed) return retval;
                    if (state.backtracking == 0) {
                        // Both bracket tokens go to the class's two-token Match overload. The call
                        // sits under the backtracking test, so it is skipped during speculative
                        // attempts.
                        Match(LBRACKET70, RBRACKET74);
                    }

                	// LT(-1) is the last consumed token, which here is the closing bracket.
                	retval.Stop = ((global::Antlr.Runtime.CommonToken)input.LT(-1));

                    if (state.backtracking == 0)
                    {
                    	// Tree building and token boundaries are skipped while backtracking, so a
                    	// speculative success returns a scope whose Tree is unset.
                    	retval.Tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0));
                    	adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
                    }

                }
            }
            catch( RecognitionException e ) {
            		// The rule does not propagate the exception. It reports the error, skips
            		// tokens using the pushed follow sets, and returns an error node spanning from
            		// Start to the last consumed token, so the enclosing rule keeps parsing.
            		ReportError(e);
            		Recover(input,e);
            	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
            }
            return retval;
        }
        /// <summary>
        /// Accepts exactly one token from a fixed set: IDENTIFIER plus keyword tokens such as
        /// UK_CLASS, UK_DEFAULT and UK_STATE. The same set is repeated as lookahead in varDimension
        /// and attributeSpec, so changing it here means changing those tests as well.
        /// </summary>
        [Antlr.Runtime.GrammarRuleAttribute("varName")]
        private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> varName() {
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
            ((global::Antlr.Runtime.ParserRuleReturnScope<global::Antlr.Runtime.CommonToken>)(retval)).Start = ((global::Antlr.Runtime.CommonToken)(input.LT(1)));
            global::Antlr.Runtime.Tree.CommonTree root_0 = null;
            global::Antlr.Runtime.CommonToken set75 = null;

            try {
                {
                    root_0 = ((global::Antlr.Runtime.Tree.CommonTree)(adaptor.Nil()));

                    // The token is read before the test, so on success the token just consumed is
                    // the one turned into a tree node.
                    set75 = (CommonToken)input.LT(1);
                    if (input.LA(1) == UcGrammarParser.IDENTIFIER || input.LA(1) == UcGrammarParser.UK_CLASS || (input.LA(1) >= UcGrammarParser.UK_CONST && input.LA(1) <= UcGrammarParser.UK_DEFAULT) || input.LA(1) == UcGrammarParser.UK_DELEGATE || input.LA(1) == UcGrammarParser.UK_DOT || input.LA(1) == UcGrammarParser.UK_EVENT || input.LA(1) == UcGrammarParser.UK_FILTEREDITORONLY || (input.LA(1) >= UcGrammarParser.UK_FUNCTION && input.LA(1) <= UcGrammarParser.UK_GOTO) || input.LA(1) == UcGrammarParser.UK_INTERFACE || input.LA(1) == UcGrammarParser.UK_NAME || input.LA(1) == UcGrammarParser.UK_PRIVATE || (input.LA(1) >= UcGrammarParser.UK_STATE && input.LA(1) <= UcGrammarParser.UK_STRING) || input.LA(1) == UcGrammarParser.UK_SWITCH) {
                        input.Consume();
                        if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set75));
                        // A successful set match clears errorRecovery, which ends the suppression
                        // of further reports after an earlier recovered error. It also clears
                        // failed.
                        state.errorRecovery = false;
                        state.failed = false;
                    }
                    else {
                        // During speculation the rule simply fails. Otherwise the
                        // MismatchedSetException is caught by this rule's own catch block.
                        if (state.backtracking > 0) {state.failed = true; return retval;}
                        MismatchedSetException mse = new MismatchedSetException(null,input);
                        throw mse;
                    }


                }

                // Stop is the single name token consumed above.
                retval.Stop = ((global::Antlr.Runtime.CommonToken)input.LT(-1));

                if (state.backtracking == 0)
                {
                	retval.Tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0));
                	adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
                }
            }
            catch( RecognitionException e ) {
            		ReportError(e);
            		Recover(input,e);
            	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
            }
            return retval;
        }
        /// <summary>
        /// Matches a brace-delimited block whose contents are taken without interpretation. Each
        /// token in the accepted ranges becomes a plain child, and a nested '{' recurses, so inner
        /// braces must balance. Unlike varDimension, this rule keeps the braces themselves as
        /// children. For { a { b } c } two calls run: the inner one stops at the first '}', and the
        /// outer one at the last.
        /// </summary>
        [Antlr.Runtime.GrammarRuleAttribute("nativeTypeSpec")]
        private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> nativeTypeSpec() {
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
            ((global::Antlr.Runtime.ParserRuleReturnScope<global::Antlr.Runtime.CommonToken>)(retval)).Start = ((global::Antlr.Runtime.CommonToken)(input.LT(1)));
            global::Antlr.Runtime.Tree.CommonTree root_0 = null;
            global::Antlr.Runtime.CommonToken LBRACE76 = null;
            global::Antlr.Runtime.CommonToken set77 = null;
            global::Antlr.Runtime.CommonToken RBRACE79 = null;
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> nativeTypeSpec78 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);

            global::Antlr.Runtime.Tree.CommonTree LBRACE76_tree = null;
            global::Antlr.Runtime.Tree.CommonTree RBRACE79_tree = null;

            try {
                {
                    root_0 = ((global::Antlr.Runtime.Tree.CommonTree)(adaptor.Nil()));

                    LBRACE76 = ((global::Antlr.Runtime.CommonToken)this.Match(input, UcGrammarParser.LBRACE, UcGrammarParser.Follow._LBRACE_in_nativeTypeSpec2779));
                    if (state.failed) return retval;
                    if (state.backtracking == 0) {
                    	LBRACE76_tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.Create(LBRACE76));
                    		adaptor.AddChild(root_0, LBRACE76_tree);
                    	}
                    // In each pass, alternative 1 consumes one token from the accepted ranges and
                    // alternative 2 recurses on '{'. Any other token ends the loop, and the
                    // closing '}' must then be the next token or Match fails.
                    bool loop27 = true;
                    while (loop27) {
                        int alt27 = 3;
                        int LA27_0 = input.LA(1);

                        // These are bounds on token type numbers, starting at 4. A token outside
                        // them is not plain content: '{' is caught by the next test, and any other
                        // token stops the loop.
                        if (((LA27_0 >= 4 && LA27_0 <= INTEGER) || (LA27_0 >= LBRACKET && LA27_0 <= QUES) || (LA27_0 >= RBRACKET && LA27_0 <= XOREQ))) {
                            alt27 = 1;
                        }
                        else if ((LA27_0 == LBRACE)) {
                            alt27 = 2;
                        }

                        switch ( alt27 ) {
                    	    case 1 :
                    	        {
                    	        	set77 = (CommonToken)input.LT(1);
                    	        	// This set test repeats the lookahead test on the same
                    	        	// unconsumed token, so inside this loop it always succeeds.
                    	        	if ( (input.LA(1) >= 4 && input.LA(1) <= INTEGER) || (input.LA(1) >= LBRACKET && input.LA(1) <= QUES) || (input.LA(1) >= RBRACKET && input.LA(1) <= XOREQ) ) {
                    	        	    input.Consume();
                    	        	    if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set77));
                    	        	    state.errorRecovery = false;
                    	        	    state.failed = false;
                    	        	}
                    	        	else {
                    	        	    if (state.backtracking > 0) {state.failed = true; return retval;}
                    	        	    MismatchedSetException mse = new MismatchedSetException(null,input);
                    	        	    throw mse;
                    	        	}


                    	        }
                    	        break;
                    	    case 2 :
                    	        {
                    	        	PushFollow(Follow._nativeTypeSpec_in_nativeTypeSpec2796);
                    	        	// Recursion tracks the nesting depth without a counter,
                    	        	// because each level consumes its own closing brace.
                    	        	nativeTypeSpec78 = nativeTypeSpec();
                    	        	PopFollow();

                    	        	if (state.failed) return retval;
                    	        	if (state.backtracking == 0) adaptor.AddChild(root_0, nativeTypeSpec78.Tree);

                    	        }
                    	        break;

                    	    default:
                    	    	loop27 = false;
                    	    	break;
                        }
                    }

                    // The loop leaves here on any token that is neither in the ranges nor '{'. If
                    // that token is not '}', Match throws, or sets failed while backtracking.
                    RBRACE79 = ((global::Antlr.Runtime.CommonToken)this.Match(input, UcGrammarParser.RBRACE, UcGrammarParser.Follow._RBRACE_in_nativeTypeSpec2805));
                    if (state.failed) return retval;
                    if (state.backtracking == 0) {
                    	RBRACE79_tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.Create(RBRACE79));
                    		adaptor.AddChild(root_0, RBRACE79_tree);
                    	}

                }

                retval.Stop = ((global::Antlr.Runtime.CommonToken)input.LT(-1));

                if (state.backtracking == 0)
                {
                	retval.Tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0));
                	adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
                }
            }
            catch( RecognitionException e ) {
            		// An unbalanced or truncated block ends up here, producing an error node from
            		// the opening brace to the last token consumed.
            		ReportError(e);
            		Recover(input,e);
            	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
            }
            return retval;
        }
        /// <summary>
        /// Wraps ep_expression: its tree becomes this rule's tree, because RulePostProcessing on a
        /// nil root with one child yields that child. A RecognitionException that escapes
        /// ep_expression is caught here and turned into an error node.
        /// </summary>
        [Antlr.Runtime.GrammarRuleAttribute("constant_expression")]
        private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> constant_expression() {
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
            ((global::Antlr.Runtime.ParserRuleReturnScope<global::Antlr.Runtime.CommonToken>)(retval)).Start = ((global::Antlr.Runtime.CommonToken)(input.LT(1)));
            global::Antlr.Runtime.Tree.CommonTree root_0 = null;
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> ep_expression80 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);


            try {
                {
                    root_0 = ((global::Antlr.Runtime.Tree.CommonTree)(adaptor.Nil()));

                    	PushFollow(Follow._ep_expression_in_constant_expression2816);
                    	ep_expression80 = ep_expression();
                    	PopFollow();

                    if (state.failed) return retval;
                    if (state.backtracking == 0) 
                    	adaptor.AddChild(root_0, ep_expression80.Tree);

                }

                retval.Stop = ((global::Antlr.Runtime.CommonToken)input.LT(-1));

                if (state.backtracking == 0)
                {
                	retval.Tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0));
                	adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
                }
            }
            catch( RecognitionException e ) {
            		ReportError(e);
            		Recover(input,e);
            	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
            }
            return retval;
        }
        /// <summary>
        /// Parses '&lt;' attribute ('|' attribute)* '&gt;' with the attribute list optional, so
        /// '&lt;&gt;' is accepted. Every token, including the angle brackets and the separators, is
        /// kept as a child. For &lt;a|b&gt; the children are '&lt;', the tree for a, '|', the tree
        /// for b, '&gt;'.
        /// </summary>
        [Antlr.Runtime.GrammarRuleAttribute("attributeSpec")]
        private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> attributeSpec() {
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
            ((global::Antlr.Runtime.ParserRuleReturnScope<global::Antlr.Runtime.CommonToken>)(retval)).Start = ((global::Antlr.Runtime.CommonToken)(input.LT(1)));
            global::Antlr.Runtime.Tree.CommonTree root_0 = null;
            global::Antlr.Runtime.CommonToken LT81 = null;
            global::Antlr.Runtime.CommonToken BITOR83 = null;
            global::Antlr.Runtime.CommonToken GT85 = null;
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> attribute82 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> attribute84 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);

            global::Antlr.Runtime.Tree.CommonTree LT81_tree = null;
            global::Antlr.Runtime.Tree.CommonTree BITOR83_tree = null;
            global::Antlr.Runtime.Tree.CommonTree GT85_tree = null;

            try {
                {
                    root_0 = ((global::Antlr.Runtime.Tree.CommonTree)(adaptor.Nil()));

                    // The opening '<' is matched without a lookahead check, so callers must
                    // already have chosen this rule.
                    LT81 = ((global::Antlr.Runtime.CommonToken)this.Match(input, UcGrammarParser.LT, UcGrammarParser.Follow._LT_in_attributeSpec2828));
                    if (state.failed) return retval;
                    if (state.backtracking == 0) {
                    	LT81_tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.Create(LT81));
                    		adaptor.AddChild(root_0, LT81_tree);
                    	}
                    int alt28 = 2;
                    int LA28_0 = input.LA(1);

                    // The list is entered only when the next token can start a varName, using the
                    // same token set varName accepts. Otherwise control falls through to the
                    // required '>'.
                    if ((LA28_0 == IDENTIFIER || LA28_0 == UK_CLASS || (LA28_0 >= UK_CONST && LA28_0 <= UK_DEFAULT) || LA28_0 == UK_DELEGATE || LA28_0 == UK_DOT || LA28_0 == UK_EVENT || LA28_0 == UK_FILTEREDITORONLY || (LA28_0 >= UK_FUNCTION && LA28_0 <= UK_GOTO) || LA28_0 == UK_INTERFACE || LA28_0 == UK_NAME || LA28_0 == UK_PRIVATE || (LA28_0 >= UK_STATE && LA28_0 <= UK_STRING) || LA28_0 == UK_SWITCH)) {
                        alt28 = 1;
                    }
                    switch (alt28) {
                    	case 1 :
                    	    {
                    	    	PushFollow(Follow._attribute_in_attributeSpec2832);
                    	    	attribute82 = attribute();
                    	    	PopFollow();

                    	    	if (state.failed) return retval;
                    	    	if (state.backtracking == 0) 
                    	    	adaptor.AddChild(root_0, attribute82.Tree);

                    	    	bool loop29 = true;
                    	    	while (loop29) {
                    	    	    int alt29 = 2;
                    	    	    int LA29_0 = input.LA(1);

                    	    	    // Each '|' commits to another attribute, so a trailing '|'
                    	    	    // before '>' makes the attribute call fail. The loop ends at
                    	    	    // the first token that is not '|'.
                    	    	    if ((LA29_0 == BITOR)) {
                    	    	        alt29 = 1;
                    	    	    }

                    	    	    switch ( alt29 ) {
                    	    		    case 1 :
                    	    		        {
                    	    		        	BITOR83 = ((global::Antlr.Runtime.CommonToken)this.Match(input, UcGrammarParser.BITOR, UcGrammarParser.Follow._BITOR_in_attributeSpec2835));
                    	    		        	if (state.failed) return retval;
                    	    		        	if (state.backtracking == 0) {
                    	    		        	BITOR83_tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.Create(BITOR83));
                    	    		        		adaptor.AddChild(root_0, BITOR83_tree);
                    	    		        	}
                    	    		        	PushFollow(Follow._attribute_in_attributeSpec2837);
                    	    		        	attribute84 = attribute();
                    	    		        	PopFollow();

                    	    		        	if (state.failed) return retval;
                    	    		        	if (state.backtracking == 0) 
                    	    		        	adaptor.AddChild(root_0, attribute84.Tree);

                    	    		        }
                    	    		        break;

                    	    		    default:
                    	    		    	loop29 = false;
                    	    		    	break;
                    	    	    }
                    	    	}

                    	    }
                    	    break;

                    }

                    // After the list, '>' is mandatory. A stray token here raises a mismatch,
                    // which the catch block turns into an error node covering the whole spec.
                    GT85 = ((global::Antlr.Runtime.CommonToken)this.Match(input, UcGrammarParser.GT, UcGrammarParser.Follow._GT_in_attributeSpec2844));
                    if (state.failed) return retval;
                    if (state.backtracking == 0) {
                    	GT85_tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.Create(GT85));
                    		adaptor.AddChild(root_0, GT85_tree);
                    	}

                }

                retval.Stop = ((global::Antlr.Runtime.CommonToken)input.LT(-1));

                if (state.backtracking == 0)
                {
                	retval.Tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0));
                	adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
                }
            }
            catch( RecognitionException e ) {
            		// The error node spans from '<' to the last consumed token, so a malformed
            		// spec still yields one node for the caller.
            		ReportError(e);
            		Recover(input,e);
            	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
            }
            return retval;
        }
        /// <summary>
        /// Parses a name optionally followed by '=' and a raw value. The value is not parsed as an
        /// expression: it is every following token whose type falls in the listed ranges, each
        /// taken as a plain child. An '=' with nothing accepted after it therefore also parses.
        /// </summary>
        [Antlr.Runtime.GrammarRuleAttribute("attribute")]
        private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> attribute() {
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
            ((global::Antlr.Runtime.ParserRuleReturnScope<global::Antlr.Runtime.CommonToken>)(retval)).Start = ((global::Antlr.Runtime.CommonToken)(input.LT(1)));
            global::Antlr.Runtime.Tree.CommonTree root_0 = null;
            global::Antlr.Runtime.CommonToken EQ87 = null;
            global::Antlr.Runtime.CommonToken set88 = null;
            global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> varName86 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);

            global::Antlr.Runtime.Tree.CommonTree EQ87_tree = null;

            try {
                {
                    root_0 = ((global::Antlr.Runtime.Tree.CommonTree)(adaptor.Nil()));

                    	PushFollow(Follow._varName_in_attribute2855);
                    	varName86 = varName();
                    	PopFollow();

                    if (state.failed) return retval;
                    if (state.backtracking == 0) 
                    	adaptor.AddChild(root_0, varName86.Tree);
                    int alt31 = 2;
                    // Only '=' starts a value. With any other next token, the rule ends after the
                    // name and leaves that token to attributeSpec.
                    if (input.LA(1) == EQ) {
                        alt31 = 1;
                    }
                    switch (alt31) {
                    	case 1 :
                    	    {
                    	    	EQ87 = ((global::Antlr.Runtime.CommonToken)this.Match(input, UcGrammarParser.EQ, UcGrammarParser.Follow._EQ_in_attribute2861));
                    	    	if (state.failed) return retval;
                    	    	if (state.backtracking == 0) {
                    	    	EQ87_tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.Create(EQ87));
                    	    		adaptor.AddChild(root_0, EQ87_tree);
                    	    	}
                    	    	bool loop30 = true;
                    	    	while (loop30) {
                    	    	    int alt30 = 2;
                    	    	    int LA30_0 = input.LA(1);

                    	    	    // The value loop stops at the first token outside these three
                    	    	    // ranges, and attributeSpec then expects that token to be '|'
                    	    	    // or '>'. Token types outside the ranges can never appear
                    	    	    // inside a value.
                    	    	    if (((LA30_0 >= 4 && LA30_0 <= BITAND) || (LA30_0 >= BITXOR && LA30_0 <= GE) || (LA30_0 >= HEXDIGIT && LA30_0 <= XOREQ))) {
                    	    	        alt30 = 1;
                    	    	    }

                    	    		switch ( alt30 ) {
                    	    				case 1 :
                    	    				    {
                    	    				    	set88 = (CommonToken)input.LT(1);
                    	    				    	// This is the same test as the lookahead on the same
                    	    				    	// token, so the mismatch branch below is not reached
                    	    				    	// from this loop.
                    	    				    	if ( (input.LA(1) >= 4 && input.LA(1) <= BITAND) || (input.LA(1) >= BITXOR && input.LA(1) <= GE) || (input.LA(1) >= HEXDIGIT && input.LA(1) <= XOREQ) ) {
                    	    				    	    input.Consume();
                    	    				    	    if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set88));
                    	    				    	    state.errorRecovery = false;
                    	    				    	    state.failed = false;
                    	    				    	}
                    	    				    	else {
                    	    				    	    if (state.backtracking > 0) {state.failed = true; return retval;}
                    	    				    	    MismatchedSetException mse = new MismatchedSetException(null,input);
                    	    				    	    throw mse;
                    	    				    	}


                    	    				    }
                    	    				    break;

                    	    				default:
                    	    				    loop30 = false;
                    	    				    break;
                    	    		}
                    	    	}


                    	    }
                    	    break;

                    }

                	// Stop is the last consumed token: either the name, '=', or the last value
                	// token.
                	retval.Stop = ((global::Antlr.Runtime.CommonToken)input.LT(-1));

                    if (state.backtracking == 0)
                    {
                    	retval.Tree = ((global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0));
                    	adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
                    }

                }
            }
            catch( RecognitionException e ) {
            		// A failure in varName or in matching '=' lands here. The resulting error node
            		// lets attributeSpec continue with its '|' loop or its closing '>'.
            		ReportError(e);
            		Recover(input,e);
            	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
            }
            return retval;
        }
    }
}

/*
 * Recognizes the members allowed inside a struct body and the full enum declaration syntax,
 * reading tokens from the shared input stream and building trees through the shared adaptor.
 * structMember inspects the next token, plus a struct-special-block check for identifiers, and
 * dispatches to the struct, variable, function, default-properties or special-block rule.
 * enumDefinition drives enumMembers, which loops over enumMember. All four rules share the parser
 * state: while backtracking is above zero, a mismatch sets state.failed and the rule returns
 * early, and tree building and the AddType and AddMember calls run only when backtracking is zero.
 * A RecognitionException is reported and recovered from, and the rule returns an error node
 * spanning from its start token.
 */
namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage 
{

using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Antlr.VisualStudio.Package;

using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;
using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;

public partial class UcGrammarParser : AntlrParser {
    /// <summary>
    /// Parses a single struct member and returns a tree whose root is a nil node, so the chosen
    /// sub-rule's tree ends up directly under the caller's node. The alternative is picked from the
    /// first token alone, except for identifiers, which need the struct-special-block check.
    /// </summary>
    [GrammarRule("structMember")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> structMember() {
        AstParserRuleReturnScope<CommonTree, CommonToken> retval = 
        	new AstParserRuleReturnScope<CommonTree, CommonToken>()
        	;
        // The start token is taken before anything is consumed, so both the token boundaries and
        // an error node cover the member from its first token.
        retval.Start = (CommonToken)input.LT(1);
        CommonTree root_0 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> structDefinition5 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> varDefinition6 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> fullFunctionDefinition7 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> structDefaultPropertiesBlock8 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> structSpecialBlock9 = null;


        try {
            // The initial value is always replaced by the switch below or left behind by an early
            // return or throw, so it never selects a branch by itself.
            int alt6 = 6;
            try {
                switch (input.LA(1)) 
                {
                // An opening bracket selects the attribute-only alternative. Case 1 below runs
                // attribute_spec_new but does not attach its returned tree, so that member's tree
                // stays an empty nil root.
                case LBRACKET:
                    {
                    alt6 = 1;
                    }
                    break;
                case UK_STRUCT:
                    {
                    alt6 = 2;
                    }
                    break;
                case UK_VAR:
                    {
                    alt6 = 3;
                    }
                    break;
                // Every token listed from here to the end of this case group, named or numeric,
                // leads to the function-definition alternative. A keyword that should start a
                // function-like member inside a struct has to appear in this list, or it falls to
                // the default branch and is rejected.
                case LBRACE:
                case UK_CLASS:
                case UK_CONST:
                case 132:
                case 133:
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
                case 161:
                case UK_STATE:
                case 165:
                case 166:
                case UK_SWITCH:
                    {
                    alt6 = 4;
                    }
                    break;
                case IDENTIFIER:
                    {
                    int LA6_5 = input.LA(2);
                    // The predicate looks at the current identifier token itself. When it reports
                    // a struct special block, alternative 6 is chosen; any other identifier is
                    // parsed as a function definition, for example a return type name followed by
                    // a function name.
                    if ( (IsStructSpecialBlock((CommonToken)input.LT(1))) ) 
                    {
                        alt6 = 6;
                    }
                    else if ( !(IsStructSpecialBlock((CommonToken)input.LT(1))) ) {
                        alt6 = 4;
                    }
                    else {
                        if ( state.backtracking > 0 ) {state.failed = true; return retval;}
                        NoViableAltException nvae = new NoViableAltException("", 30, 9, input, 2);

                        throw nvae;
                    }
                    }
                    break;
                case 168:
                    {
                    alt6 = 5;
                    }
                    break;
                // An unlisted token means no alternative fits. During backtracking this only marks
                // failure so the enclosing speculative parse can try something else; otherwise the
                // thrown exception is handled by the catch at the end of the method.
                default:
                    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
                    NoViableAltException nvae_d6s0 =
                        new NoViableAltException("", 30, 0, input, 1);

                    throw nvae_d6s0;
                }
            } finally {
            }
            switch (alt6) 
            {
            case 1 :
                {
                root_0 = (CommonTree)adaptor.Nil();

                // PushFollow and PopFollow bracket every sub-rule call so the follow sets used by
                // error recovery match the current call depth; they must stay paired even when new
                // alternatives are added.
                PushFollow(Follow._attribute_spec_new_in_structMember2157);
                attribute_spec_new();
                PopFollow();
                // A failed speculative sub-parse leaves retval without a tree, and the caller must
                // check state.failed before using it.
                if (state.failed) return retval;
                }
                break;
            case 2 :
                {
                root_0 = (CommonTree)adaptor.Nil();

                PushFollow(Follow._structDefinition_in_structMember2163);
                structDefinition5 = structDefinition(true);
                PopFollow();
                if (state.failed) return retval;
                // Sub-rule trees are attached only outside backtracking, because speculative
                // parses build no trees.
                if ( (state.backtracking==0) ) adaptor.AddChild(root_0, structDefinition5.Tree);

                }
                break;
            case 3 :
                {
                root_0 = (CommonTree)adaptor.Nil();

                PushFollow(Follow._varDefinition_in_structMember2169);
                varDefinition6 = varDefinition();
                PopFollow();
                if (state.failed) return retval;
                if ( (state.backtracking==0) ) adaptor.AddChild(root_0, varDefinition6.Tree);

                }
                break;
            case 4 :
                {
                root_0 = (CommonTree)adaptor.Nil();

                PushFollow(Follow._fullFunctionDefinition_in_structMember2174);
                fullFunctionDefinition7 = fullFunctionDefinition();
                PopFollow();
                if (state.failed) return retval;
                if ( (state.backtracking==0) ) adaptor.AddChild(root_0, fullFunctionDefinition7.Tree);

                }
                break;
            case 5 :
                {
                root_0 = (CommonTree)adaptor.Nil();

                PushFollow(Follow._structDefaultPropertiesBlock_in_structMember2179);
                structDefaultPropertiesBlock8 = structDefaultPropertiesBlock();
                PopFollow();
                if (state.failed) return retval;
                if ( (state.backtracking==0) ) adaptor.AddChild(root_0, structDefaultPropertiesBlock8.Tree);

                }
                break;
            case 6 :
                {
                root_0 = (CommonTree)adaptor.Nil();

                PushFollow(Follow._structSpecialBlock_in_structMember2184);
                structSpecialBlock9 = structSpecialBlock();
                PopFollow();
                if (state.failed) return retval;
                if ( (state.backtracking==0) ) adaptor.AddChild(root_0, structSpecialBlock9.Tree);

                }
                break;

            }
            // LT(-1) is the last token consumed by this rule, which becomes the end of the
            // member's token range.
            retval.Stop = (CommonToken)input.LT(-1);

            if ( (state.backtracking==0) ) {
            // RulePostProcessing reduces the nil root, so a member with exactly one child tree is
            // returned as that child itself.
            retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);}
        }

        catch (RecognitionException e) {
            // Recover skips input until a token that can follow this rule, so the enclosing struct
            // body can keep parsing after a malformed member.
            ReportError(e);
            Recover(input, e);
            retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
        }

        finally {
        }
        return retval;
    }

    /// <summary>
    /// Parses "enum Name &lt;attributes&gt; { members } ;" and rewrites it into a tree rooted at
    /// the enum keyword. reqSemi says whether the caller's context needs a trailing semicolon: a
    /// missing one is reported when reqSemi is true, and a present one is reported when it is
    /// false.
    /// </summary>
    [GrammarRule("enumDefinition")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> enumDefinition(bool reqSemi) {
        AstParserRuleReturnScope<CommonTree, CommonToken> retval = 
        	new AstParserRuleReturnScope<CommonTree, CommonToken>()
        	;
        retval.Start = (CommonToken)input.LT(1);
        CommonTree root_0 = null;
        CommonToken e = null;
        CommonToken d1 = null;
        CommonToken d2 = null;
        CommonToken d3 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> attributeSpec10 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> enumMembers11 = null;

        CommonTree e_tree=null;
        CommonTree d1_tree=null;
        CommonTree d2_tree=null;
        CommonTree d3_tree=null;
        // These streams collect the matched tokens and sub-trees so the rewrite section can
        // rebuild the result in a different shape from the order they were parsed.
        RewriteRuleTokenStream stream_UK_ENUM = new RewriteRuleTokenStream(adaptor,"token UK_ENUM");
        RewriteRuleTokenStream stream_IDENTIFIER = new RewriteRuleTokenStream(adaptor,"token IDENTIFIER");
        RewriteRuleTokenStream stream_LBRACE = new RewriteRuleTokenStream(adaptor,"token LBRACE");
        RewriteRuleTokenStream stream_RBRACE = new RewriteRuleTokenStream(adaptor,"token RBRACE");
        RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor,"token SEMI");
        RewriteRuleSubtreeStream stream_attributeSpec = new RewriteRuleSubtreeStream(adaptor,"rule attributeSpec");
        RewriteRuleSubtreeStream stream_enumMembers = new RewriteRuleSubtreeStream(adaptor,"rule enumMembers");
        // Holds the doc-comment summary tree for the enum. It stays null during backtracking,
        // because GetDocCommentSummary is only called outside it.
        ITree dte = null;

        try {
            // d2 keeps the enum keyword as the start token passed to AddType.
            d2 = (CommonToken)Match(input,UK_ENUM,Follow._UK_ENUM_in_enumDefinition2201); if (state.failed) return retval; if ( state.backtracking == 0 ) stream_UK_ENUM.Add(d2);

            e = (CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_enumDefinition2205); if (state.failed) return retval; if ( state.backtracking == 0 ) stream_IDENTIFIER.Add(e);

            if ( (state.backtracking==0) ) {
            	 // The summary is fetched right after the name is matched, before any attributes
            	 // or braces are consumed, so it belongs to this declaration's position in the
            	 // input.
            	 dte = GetDocCommentSummary(); 
            }
            int alt8 = 2;
            try {
                int LA8_0 = input.LA(1);

                // An attribute specification is tried only when the next token is LT. Its tree is
                // collected but left out of the rewritten tree.
                if ( (LA8_0 == LT) ) {
                    alt8 = 1;
                }
            } finally {
            }
            switch (alt8) 
            {
            case 1 :
                {
                PushFollow(Follow._attributeSpec_in_enumDefinition2213);
                attributeSpec10 = attributeSpec();
                PopFollow();
                if (state.failed) return retval;
                if ( (state.backtracking==0) ) stream_attributeSpec.Add(attributeSpec10.Tree);

                }
                break;

            }

            // d3 keeps the opening brace and is later paired with the enum's end token.
            d3 = (CommonToken)Match(input,LBRACE,Follow._LBRACE_in_enumDefinition2218); if (state.failed) return retval; if ( state.backtracking == 0 ) stream_LBRACE.Add(d3);

            int alt9 = 2;
            try {
                int LA9_0 = input.LA(1);

                // The member list is entered only if the next token can begin a member, an
                // identifier or the bracket of an attribute, so "enum E {}" goes straight to the
                // closing brace.
                if ( (LA9_0 == IDENTIFIER || LA9_0 == LBRACKET) ) {
                    alt9 = 1;
                }
            } finally {
            }
            switch (alt9) 
            {
            case 1 :
                {
                PushFollow(Follow._enumMembers_in_enumDefinition2222);
                enumMembers11 = enumMembers();
                PopFollow();
                if (state.failed) return retval;
                if ( (state.backtracking==0) ) stream_enumMembers.Add(enumMembers11.Tree);

                }
                break;

            }

            // d1 first holds the closing brace. It is overwritten below if a semicolon is
            // consumed, so it always ends up as the last token of the declaration.
            d1 = (CommonToken)Match(input,RBRACE,Follow._RBRACE_in_enumDefinition2229); if (state.failed) return retval; if ( state.backtracking == 0 ) stream_RBRACE.Add(d1);

            int alt11 = 2;
            try {
                int LA11_0 = input.LA(1);

                // When a semicolon follows the brace, the speculative predicate decides whether
                // this rule takes it. If the predicate fails, the semicolon is left for the
                // enclosing rule.
                if ( (LA11_0 == SEMI) ) {
                    int LA11_1 = input.LA(2);

                    if ( (EvaluatePredicate(synpred9_UcGrammar_fragment)) ) {
                        alt11 = 1;
                    }
                    else {
                        alt11 = 2;
                    }
                }
                else if ( (LA11_0 == EOF || LA11_0 == GT || LA11_0 == IDENTIFIER || (LA11_0 >= LBRACE && LA11_0 <= LBRACKET) || LA11_0 == UK_CLASS || (LA11_0 >= UK_CONST && LA11_0 <= UK_DELEGATE) || LA11_0 == UK_DOT || (LA11_0 >= UK_ENUM && LA11_0 <= UK_EVENT) || LA11_0 == UK_FILTEREDITORONLY || (LA11_0 >= UK_FUNCTION && LA11_0 <= UK_GOTO) || LA11_0 == UK_INTERFACE || (LA11_0 >= UK_NAME && LA11_0 <= UK_NATIVE) || (LA11_0 >= UK_OPERATOR && LA11_0 <= UK_REPLICATION) || (LA11_0 >= UK_STATE && LA11_0 <= UK_STRUCT) || LA11_0 == UK_SWITCH || LA11_0 == UK_VAR) ) {
                    alt11 = 2;
                }
                else {
                    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
                    NoViableAltException nvae = new NoViableAltException("", 33, 0, input, 1);

                    throw nvae;
                }
            } finally {
            }
            switch (alt11) 
            {
            case 1 :
                {
                // From here on d1 is the semicolon, so the enum's end position includes it.
                d1 = (CommonToken)Match(input,SEMI,Follow._SEMI_in_enumDefinition2243); if (state.failed) return retval; if ( state.backtracking == 0 ) stream_SEMI.Add(d1);

                if ( (state.backtracking==0) ) {

                // A semicolon in a context that does not require one is flagged at the semicolon
                // token.
                if ( reqSemi == false ) {
                  Unexpected(d1);
                }
                }

                }
                break;
            case 2 :
                {

                if ( (state.backtracking==0) ) {

                // When the semicolon is missing but required, d1 is still the closing brace, so
                // the message is anchored at the brace.
                if ( reqSemi ) {
                  Expected(d1, ";");
                }
                }

                }
                break;

            }

            if ( (state.backtracking==0) ) {
            	 // d3 and d1 are the opening brace and the final token, either the semicolon or
            	 // the closing brace. A foldable region is added only where reqSemi is true.
            	 Match(d3, d1);

              if ( reqSemi ) {
                  Region(d3, d1);
                }

              // The enum is registered by name with its range from the enum keyword to d1. For
              // "enum Color { Red };" with reqSemi true, the range runs from "enum" to ";".
              AddType(e != null ? e.Text : null, d2, d1, IconImageIndex.EnumReference); 
            }

            // AST REWRITE
            // elements:          enumMembers, attributeSpec, UK_ENUM, RBRACE, LBRACE, ename
            // token labels:      ename
            // rule labels:       retval
            // token list labels: 
            // rule list labels:  
            // wildcard labels: 
            if (state.backtracking == 0) {
            // From here the tree is rebuilt as an enum-keyword root with the name, the doc
            // summary, the optional members tree and the closing brace as children. The attributes
            // and the semicolon are left out.
            retval.Tree = root_0;
            RewriteRuleTokenStream stream_ename = new RewriteRuleTokenStream(adaptor, "token ename", e);
            RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

            root_0 = (CommonTree)adaptor.Nil();
            // 361:5: -> ^( UK_ENUM ename dte ( enumMembers )? RBRACE )
            {
                // UcGrammar.g:362:7: ^( UK_ENUM ename dte ( enumMembers )? RBRACE )
                {
                CommonTree root_1 = (CommonTree)adaptor.Nil();
                // The enum keyword token becomes the root node, so consumers find the enum by that
                // token type.
                root_1 = (CommonTree)adaptor.BecomeRoot(stream_UK_ENUM.NextNode(), root_1);

                adaptor.AddChild(root_1, stream_ename.NextNode());
                adaptor.AddChild(root_1, dte);
                // UcGrammar.g:362:26: ( enumMembers )?
                if ( stream_enumMembers.HasNext ) {
                    adaptor.AddChild(root_1, stream_enumMembers.NextTree());

                }
                // Reset lets the optional members stream be read again; at most one members tree
                // is collected, so one child is added at most.
                stream_enumMembers.Reset();
                adaptor.AddChild(root_1, stream_RBRACE.NextNode());

                adaptor.AddChild(root_0, root_1);
                }

            }

            // Assigned only outside backtracking, matching the guard on the whole rewrite block.
            retval.Tree = root_0;}

            retval.Stop = (CommonToken)input.LT(-1);

            if ( (state.backtracking==0) ) {
            retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);}
        }

        catch (RecognitionException e2) {
            ReportError(e2);
            Recover(input, e2);
            retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e2);
        }

        finally {
        }
        return retval;
    }

    /// <summary>
    /// Parses one or more comma-separated enum members, allowing one trailing comma. It returns the
    /// member trees as siblings under a nil root; no comma becomes a node.
    /// </summary>
    [GrammarRule("enumMembers")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> enumMembers() {
        AstParserRuleReturnScope<CommonTree, CommonToken> retval = 
        	new AstParserRuleReturnScope<CommonTree, CommonToken>()
        	;
        retval.Start = (CommonToken)input.LT(1);
        CommonTree root_0 = null;
        CommonToken d0 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> enumMember12 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> enumMember13 = null;

        CommonTree d0_tree=null;

        try {
            // The nil root collects each member tree as a sibling instead of nesting them.
            root_0 = (CommonTree)adaptor.Nil();

            PushFollow(Follow._enumMember_in_enumMembers2305);
            enumMember12 = enumMember();
            PopFollow();
            if (state.failed) return retval;
            if ( (state.backtracking==0) ) adaptor.AddChild(root_0, enumMember12.Tree);
            try 
            	{
            	while (true) 
            	{
            	int alt12 = 2;
            	try 
            	{
            	    int LA12_0 = input.LA(1);

            	    // A comma continues the loop only if the token after it can start another
            	    // member. In "A, B, }" the loop consumes ", B" and then stops, because the
            	    // second comma is followed by the brace.
            	    if ( (LA12_0 == COMMA) ) 
            	    {
            	        int LA12_1 = input.LA(2);

            	        if ( (LA12_1 == IDENTIFIER || LA12_1 == LBRACKET) ) 
            	        {
            	            alt12 = 1;
            	        }


            	    }


            	}
            	finally 
            		{
            		}
            	// Without a separator followed by a member, the list ends, leaving any trailing
            	// comma for the optional match below.
            	if ( alt12 != 1 ) 
            	    break;

            	// UcGrammar.g:251:6: d0= COMMA enumMember
            	{
            	// The separator is consumed but not added to the tree, so only the member trees
            	// remain.
            	d0 = (CommonToken)Match(input,COMMA,Follow._COMMA_in_enumMembers2310); if (state.failed) return retval;
            	PushFollow(Follow._enumMember_in_enumMembers2313);
            	enumMember13 = enumMember();
            	PopFollow();
            	if (state.failed) return retval;
            	if ( (state.backtracking==0) ) adaptor.AddChild(root_0, enumMember13.Tree);

            	}
            	}
            } finally {
            }

            int alt13 = 2;
            try 
            {
                int LA13_0 = input.LA(1);

                // One trailing comma is accepted and dropped. A second comma in a row is left
                // unconsumed, for the enclosing rule to handle.
                if ( (LA13_0 == COMMA) ) 
                {
                    alt13 = 1;
                }
            }
            finally 
                {
                }
            switch (alt13) 
            {
                case 1 :
                    // UcGrammar.g:252:5: d0= COMMA
                    {
                    d0 = (CommonToken)Match(input,COMMA,Follow._COMMA_in_enumMembers2319); if (state.failed) return retval;

                    }
                    break;

            }


            retval.Stop = (CommonToken)input.LT(-1);

            if ( (state.backtracking==0) ) {
            retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);}
        }

        catch (RecognitionException e) {
            ReportError(e);
            Recover(input, e);
            retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
        }

        finally {
        }
        return retval;
    }

    /// <summary>
    /// Parses one enum member: optional bracket attributes, the name, optional angle-bracket
    /// attributes and an optional "= literal" value. It registers the member through AddMember and
    /// rewrites it to an AST_ENUMMEMBER node.
    /// </summary>
    [GrammarRule("enumMember")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> enumMember() {
        AstParserRuleReturnScope<CommonTree, CommonToken> retval = 
        	new AstParserRuleReturnScope<CommonTree, CommonToken>()
        	;
        retval.Start = (CommonToken)input.LT(1);
        CommonTree root_0 = null;
        CommonToken d_ref = null;
        CommonToken d1 = null;
        CommonToken d2 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> attribute_spec_new14 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> attributeSpec15 = null;
        AstParserRuleReturnScope<CommonTree, CommonToken> literal16 = null;

        CommonTree d_ref_tree=null;
        CommonTree d1_tree=null;
        CommonTree d2_tree=null;
        RewriteRuleTokenStream stream_IDENTIFIER = new RewriteRuleTokenStream(adaptor,"token IDENTIFIER");
        RewriteRuleTokenStream stream_EQ = new RewriteRuleTokenStream(adaptor,"token EQ");
        RewriteRuleSubtreeStream stream_attribute_spec_new = new RewriteRuleSubtreeStream(adaptor,"rule attribute_spec_new");
        RewriteRuleSubtreeStream stream_attributeSpec = new RewriteRuleSubtreeStream(adaptor,"rule attributeSpec");
        RewriteRuleSubtreeStream stream_literal = new RewriteRuleSubtreeStream(adaptor,"rule literal");

        // end marks the last token of the member's range. It starts at the name and moves to the
        // value's last token when an initializer is present.
        IToken end = null;
        ITree eTree = null;

        try {
            int alt14 = 2;
            try {
                int LA14_0 = input.LA(1);

                // A leading bracket attribute is parsed when present. Its tree is collected but
                // left out of the rewritten member tree.
                if ( (LA14_0 == LBRACKET) ) {
                    alt14 = 1;
                }
            } finally {
            }
            switch (alt14) 
            {
            case 1 :
                {
                PushFollow(Follow._attribute_spec_new_in_enumMember2337);
                attribute_spec_new14 = attribute_spec_new();
                PopFollow();
                if (state.failed) return retval;
                if ( (state.backtracking==0) ) stream_attribute_spec_new.Add(attribute_spec_new14.Tree);

                }
                break;

            }

            d_ref = (CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_enumMember2344); if (state.failed) return retval; if ( state.backtracking == 0 ) stream_IDENTIFIER.Add(d_ref);

            if ( (state.backtracking==0) ) {
            // The doc summary is fetched right after the name, as in enumDefinition, so it
            // attaches to this member and not to a later one.
            eTree = GetDocCommentSummary(); end = d_ref;
            }
            int alt15 = 2;
            try {
                int LA15_0 = input.LA(1);

                if ( (LA15_0 == LT) ) {
                    alt15 = 1;
                }
            } finally {
            }
            switch (alt15) 
            {
            case 1 :
                {
                PushFollow(Follow._attributeSpec_in_enumMember2352);
                attributeSpec15 = attributeSpec();
                PopFollow();
                if (state.failed) return retval;
                if ( (state.backtracking==0) ) stream_attributeSpec.Add(attributeSpec15.Tree);

                }
                break;

            }

            int alt16 = 2;
            try {
                int LA16_0 = input.LA(1);

                // An initializer is parsed only when an equals sign follows the name and the
                // optional attributes.
                if ( (LA16_0 == EQ) ) {
                    alt16 = 1;
                }
            } finally {
            }
            switch (alt16) 
            {
            case 1 :
                {
                d2 = (CommonToken)Match(input,EQ,Follow._EQ_in_enumMember2362); if (state.failed) return retval; if ( state.backtracking == 0 ) stream_EQ.Add(d2);

                PushFollow(Follow._literal_in_enumMember2364);
                literal16 = literal();
                PopFollow();
                if (state.failed) return retval;
                if ( (state.backtracking==0) ) stream_literal.Add(literal16.Tree);

                if ( (state.backtracking==0) ) {
                // For "Red = 3" the range becomes the tokens "Red" through "3"; without an
                // initializer it is just "Red".
                end = literal16 != null ? ((IToken) literal16.Stop) : null;
                }

                }
                break;

            }

            if ( (state.backtracking==0) ) {
            	 // Members are registered outside backtracking only, so speculative parses never
            	 // add duplicate entries.
            	 AddMember(d_ref != null ? d_ref.Text : null, d_ref, end, IconImageIndex.EnumMemberReference); 
            }

            // AST REWRITE
            // elements:          literal, IDENTIFIER, attributeSpec, attribute_spec_new
            // token labels:      mname
            // rule labels:       retval
            // token list labels: 
            // rule list labels:  
            // wildcard labels: 
            if (state.backtracking == 0) {
            retval.Tree = root_0;
            RewriteRuleTokenStream stream_mname = new RewriteRuleTokenStream(adaptor, "token mname", d_ref);
            RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

            root_0 = (CommonTree)adaptor.Nil();
            // 273:5: -> ^( AST_ENUMMEMBER mname eTree ( literal )? )
            {
                // UcGrammar.g:274:7: ^( AST_ENUMMEMBER mname eTree ( literal )? )
                {
                CommonTree root_1 = (CommonTree)adaptor.Nil();
                // The imaginary AST_ENUMMEMBER root is created from the name token, so the node
                // takes that token's text and position.
                root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_ENUMMEMBER,d_ref), root_1);

                adaptor.AddChild(root_1, stream_mname.NextNode());
                // The doc summary sits between the name and the optional literal; code reading
                // these children positionally depends on this order.
                adaptor.AddChild(root_1, eTree);
                // UcGrammar.g:274:36: ( literal )?
                if ( stream_literal.HasNext ) {
                    adaptor.AddChild(root_1, stream_literal.NextTree());

                }
                // Reset allows the optional literal stream to be read again; at most one literal
                // is collected, so only one child can be added.
                stream_literal.Reset();

                adaptor.AddChild(root_0, root_1);
                }

            }

            retval.Tree = root_0;}

            retval.Stop = (CommonToken)input.LT(-1);

            if ( (state.backtracking==0) ) {
            retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
            adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);}
        }

        catch (RecognitionException e) {
            ReportError(e);
            Recover(input, e);
            retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
        }

        finally {
        }
        return retval;
    }
}
}

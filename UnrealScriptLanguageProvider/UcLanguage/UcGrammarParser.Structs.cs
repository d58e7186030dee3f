/*
 * Parses an UnrealScript struct declaration into an AST node. structDefinition matches, in order,
 * the struct keyword, a run of modifiers (each read by structModifier), an optional native type
 * spec, the name, an optional extends clause, a brace-delimited member list, an optional attribute
 * spec and an optional semicolon, whose presence is checked against reqSemi. Side effects such as
 * modifier processing, doc-comment capture, Match, Region and AddType run only when
 * state.backtracking is 0, so trial parses made by syntactic predicates change nothing. Matched
 * pieces are gathered in rewrite streams and reassembled into one UK_STRUCT tree, and recognition
 * errors become error nodes rather than escaping the rule.
 */
#pragma warning disable 168, 219
#pragma warning disable 162

using Antlr.Runtime;

using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;

using Antlr.Runtime.Tree;
using RewriteRuleITokenStream 	= Antlr.Runtime.Tree.RewriteRuleTokenStream;
using Antlr.VisualStudio.Package;

using System.Collections.Generic;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage {
public partial class UcGrammarParser : AntlrParser
{
    // $ANTLR start "structDefinition"
    // structDefinition[bool reqSemi] : UK_STRUCT (mods+=structModifier)* (nativeTypeSpec)? sname=IDENTIFIER (extends)? LBRACE (members+=structMember)* f=RBRACE (attributeSpec)? (f=SEMI |) ;
    [GrammarRule("structDefinition")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> structDefinition(bool reqSemi)
    {
    	// retval receives the start token now and the stop token and tree at the end; each early
    	// return on state.failed hands back this partly filled scope, and the caller learns of the
    	// failure through state.failed.
    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	retval.Start = (CommonToken)input.LT(1);

    	CommonTree root_0 = null;

    	CommonToken sname=null;
    	CommonToken f=null;
    	CommonToken UK_STRUCT44=null;
    	CommonToken LBRACE48=null;
    	// These lists stay null until the first modifier or member is parsed; list_mods is also
    	// what ProcessStructModifiers receives, so it gets null for a struct with no modifiers.
    	List<CommonTree> list_mods=null;
    	List<CommonTree> list_members=null;
    	AstParserRuleReturnScope<CommonTree, CommonToken> structModifier45 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> nativeTypeSpec46 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> extends49 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> structMember50 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> attributeSpec54 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	// Tokens and subtrees are added to these streams only outside backtracking; the rewrite
    	// near the end draws on the keyword, name, extends, mods and members, so the native type
    	// spec, attribute spec, braces and semicolon are consumed but never placed in the output
    	// tree.
    	RewriteRuleTokenStream stream_UK_STRUCT = new RewriteRuleTokenStream(adaptor,"token UK_STRUCT");
    	RewriteRuleTokenStream stream_IDENTIFIER = new RewriteRuleTokenStream(adaptor,"token IDENTIFIER");
    	RewriteRuleTokenStream stream_LBRACE = new RewriteRuleTokenStream(adaptor,"token LBRACE");
    	RewriteRuleTokenStream stream_RBRACE = new RewriteRuleTokenStream(adaptor,"token RBRACE");
    	RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor,"token SEMI");
    	RewriteRuleSubtreeStream stream_structModifier = new RewriteRuleSubtreeStream(adaptor,"rule structModifier");
    	RewriteRuleSubtreeStream stream_nativeTypeSpec = new RewriteRuleSubtreeStream(adaptor,"rule nativeTypeSpec");
    	RewriteRuleSubtreeStream stream_extends = new RewriteRuleSubtreeStream(adaptor,"rule extends");
    	RewriteRuleSubtreeStream stream_structMember = new RewriteRuleSubtreeStream(adaptor,"rule structMember");
    	RewriteRuleSubtreeStream stream_attributeSpec = new RewriteRuleSubtreeStream(adaptor,"rule attributeSpec");
    	// doc holds the doc-comment summary captured right after the name is matched, and the
    	// rewrite appends it as a child of the struct node.
    	ITree doc = null;
    	try
    	{
    		{
    		// During a trial parse a failed match sets state.failed instead of throwing, which is
    		// why each Match and sub-rule call is followed by a state.failed check.
    		UK_STRUCT44=(CommonToken)Match(input,UK_STRUCT,Follow._UK_STRUCT_in_structDefinition1908); if (state.failed) return retval; 
    		if ( (state.backtracking==0) ) stream_UK_STRUCT.Add(UK_STRUCT44);

    		// The modifier loop runs as long as decision 90 chooses alternative 1. IDENTIFIER
    		// could be a modifier name or the struct's own name, and LBRACE could open a native
    		// type spec, so those tokens, along with UK_NATIVE and the keyword set, are taken as
    		// modifiers only when synpred6 succeeds on a trial parse.
    		try { DebugEnterSubRule(90);
    		while (true)
    		{
    		    int alt90 = 2;
    		    try { DebugEnterDecision(90, false);
    		    int LA90_0 = input.LA(1);

    		    if ( (LA90_0 == UK_NATIVE) && (EvaluatePredicate(synpred6_UcGrammar_fragment)))
    		    {
    		        alt90 = 1;
    		    }
    		    else if ( (LA90_0 == LBRACE || LA90_0 == IDENTIFIER) )
    		    {
    		        int LA90_64 = input.LA(2);

    		        if ( (EvaluatePredicate(synpred6_UcGrammar_fragment)) )
    		        {
    		            alt90 = 1;
    		        }


    		    }
    		    else if ( (LA90_0 == UK_CLASS || (LA90_0 >= UK_CONST && LA90_0 <= UK_DEFAULT) || LA90_0 == UK_DELEGATE || LA90_0 == UK_DOT || LA90_0 == UK_EVENT || LA90_0 == UK_FILTEREDITORONLY || (LA90_0 >= UK_FUNCTION && LA90_0 <= UK_GOTO) || LA90_0 == UK_INTERFACE || LA90_0 == UK_NAME || LA90_0 == UK_PRIVATE || (LA90_0 >= UK_STATE && LA90_0 <= UK_STRING) || LA90_0 == UK_SWITCH) && (EvaluatePredicate(synpred6_UcGrammar_fragment)))
    		    {
    		        alt90 = 1;
    		    }



    		    } finally { DebugExitDecision(90); }
    		    // alt90 starts at 2, so any token outside the listed sets, or a failing predicate,
    		    // ends the modifier run with zero or more modifiers consumed.
    		    if ( alt90 != 1 )
    		        break;

    		    DebugEnterAlt(1);
    		    {
    		    DebugLocation(1870, 19);
    		    PushFollow(Follow._structModifier_in_structDefinition1942);
    		    structModifier45 = structModifier();
    		    PopFollow();
    		    if (state.failed) return retval;
    		    if (state.backtracking == 0) stream_structModifier.Add(structModifier45.Tree);
    		    DebugLocation(1870, 35);
    		    // Each modifier tree goes both to the rule stream and to list_mods; the list feeds
    		    // ProcessStructModifiers and the $mods part of the rewrite.
    		    if ( list_mods == null ) list_mods = new List<CommonTree>();
    		    list_mods.Add(structModifier45.Tree);


    		    }
    		}

    		} finally { DebugExitSubRule(90); }

    		DebugLocation(1871, 8);
    		// The standalone native type spec is entered only when the next token is LBRACE;
    		// otherwise parsing goes straight on to the required name.
    		int alt91 = 2;
    		try { DebugEnterSubRule(91);
    		try { DebugEnterDecision(91, false);
    		int LA91_0 = input.LA(1);

    		if ( (LA91_0 == LBRACE) )
    		{
    		    alt91 = 1;
    		}
    		} finally { DebugExitDecision(91); }
    		switch (alt91)
    		{
    		    case 1:
    		        DebugEnterAlt(1);
    		        {
    		        DebugLocation(1871, 8);
    		        PushFollow(Follow._nativeTypeSpec_in_structDefinition1949);
    		        nativeTypeSpec46 = nativeTypeSpec();
    		        PopFollow();
    		        if (state.failed) return retval;
    		        if (state.backtracking == 0) stream_nativeTypeSpec.Add(nativeTypeSpec46.Tree);

    		        }
    		        break;

    		}
    		} finally { DebugExitSubRule(91); }

    		DebugLocation(1872, 8);
    		// The name is required; sname supplies the name node in the rewrite and the text
    		// passed to AddType.
    		sname=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_structDefinition1956); if (state.failed) return retval; 
    		if ( (state.backtracking==0) ) stream_IDENTIFIER.Add(sname);

    		// Modifiers are processed and the doc summary read only outside backtracking, after
    		// the name and before extends and the body, so a trial parse leaves both untouched and
    		// doc stays null while backtracking.
    		if ( (state.backtracking==0) )
    		{
    		  ProcessStructModifiers(list_mods);
    		          doc = GetDocCommentSummary();
    		}
    		DebugLocation(1877, 8);
    		// The extends clause is optional and is tried only when the next token is UK_EXTENDS.
    		int alt92 = 2;
    		try { DebugEnterSubRule(92);
    		try { DebugEnterDecision(92, false);
    		int LA92_0 = input.LA(1);

    		if ( (LA92_0 == UK_EXTENDS) )
    		{
    		    alt92 = 1;
    		}
    		} finally { DebugExitDecision(92); }
    		switch (alt92)
    		{
    		    case 1:
    		        DebugEnterAlt(1);
    		        {
    		        DebugLocation(1877, 8);
    		        PushFollow(Follow._extends_in_structDefinition1967);
    		        extends49 = extends();
    		        PopFollow();
    		        if (state.failed) return retval;
    		        if (state.backtracking == 0) stream_extends.Add(extends49.Tree);

    		        }
    		        break;

    		}
    		} finally { DebugExitSubRule(92); }

    		DebugLocation(1878, 8);
    		// The opening brace is kept in LBRACE48 because the Match and Region calls at the end
    		// need it.
    		LBRACE48=(CommonToken)Match(input,LBRACE,Follow._LBRACE_in_structDefinition1972); if (state.failed) return retval; 
    		if ( (state.backtracking==0) ) stream_LBRACE.Add(LBRACE48);

    		DebugLocation(1879, 16);
    		// Any token in this set starts another structMember; any other token ends the loop,
    		// and the Match that follows then requires RBRACE.
    		try { DebugEnterSubRule(93);
    		while (true)
    		{
    		    int alt93 = 2;
    		    try { DebugEnterDecision(93, false);
    		    int LA93_0 = input.LA(1);

    		    if ( (LA93_0 == IDENTIFIER || (LA93_0 >= LBRACE && LA93_0 <= LBRACKET) || LA93_0 == UK_CLASS || (LA93_0 >= UK_CONST && LA93_0 <= UK_DEFAULT) || LA93_0 == UK_DELEGATE || LA93_0 == UK_DOT || LA93_0 == UK_EVENT || LA93_0 == UK_FILTEREDITORONLY || (LA93_0 >= UK_FUNCTION && LA93_0 <= UK_GOTO) || LA93_0 == UK_INTERFACE || (LA93_0 >= UK_NAME && LA93_0 <= UK_NATIVE) || (LA93_0 >= UK_OPERATOR && LA93_0 <= UK_PRIVATE) || (LA93_0 >= UK_STATE && LA93_0 <= UK_SWITCH) || LA93_0 == UK_VAR) )
    		    {
    		        alt93 = 1;
    		    }


    		    } finally { DebugExitDecision(93); }
    		    if ( alt93 != 1 )
    		        break;

    		    DebugEnterAlt(1);
    		    {
    		    DebugLocation(1879, 16);
    		    PushFollow(Follow._structMember_in_structDefinition1985);
    		    structMember50 = structMember();
    		    PopFollow();
    		    if (state.failed) return retval;
    		    if (state.backtracking == 0) stream_structMember.Add(structMember50.Tree);
    		    DebugLocation(1879, 30);
    		    if ( list_members == null ) list_members = new List<CommonTree>();
    		    list_members.Add(structMember50.Tree);


    		    }
    		}

    		} finally { DebugExitSubRule(93); }

    		DebugLocation(1880, 13);
    		// f first holds the closing brace. If a semicolon is matched below, f is overwritten
    		// with it, so f is the last token of the declaration that Region and AddType receive.
    		f=(CommonToken)Match(input,RBRACE,Follow._RBRACE_in_structDefinition1996); if (state.failed) return retval; 
    		if ( (state.backtracking==0) ) stream_RBRACE.Add(f);

    		DebugLocation(1880, 32);
    		// An attribute spec is parsed only when the next token is LT and synpred7 also
    		// succeeds; when none is parsed, attributeSpec54 stays null, and the missing-semicolon
    		// report relies on that.
    		int alt94 = 2;
    		try { DebugEnterSubRule(94);
    		try { DebugEnterDecision(94, false);
    		int LA94_0 = input.LA(1);

    		if ( (LA94_0 == LT) && (EvaluatePredicate(synpred7_UcGrammar_fragment)))
    		{
    		    alt94 = 1;
    		}
    		} finally { DebugExitDecision(94); }
    		switch (alt94)
    		{
    		    case 1:
    		        DebugEnterAlt(1);
    		        {
    		        DebugLocation(1880, 32);
    		        PushFollow(Follow._attributeSpec_in_structDefinition2007);
    		        attributeSpec54 = attributeSpec();
    		        PopFollow();
    		        if (state.failed) return retval;
    		        if (state.backtracking == 0) stream_attributeSpec.Add(attributeSpec54.Tree);

    		        }
    		        break;

    		}
    		} finally { DebugExitSubRule(94); }

    		DebugLocation(1881, 11);
    		// Decision 95 picks between consuming a SEMI (alternative 1) and the empty alternative
    		// (2). A SEMI is consumed only when synpred8 succeeds and is otherwise left for the
    		// enclosing rule; tokens in the long follow set choose the empty alternative, and
    		// anything else is a no-viable-alternative error.
    		int alt95 = 2;
    		try { DebugEnterSubRule(95);
    		try { DebugEnterDecision(95, false);
    		int LA95_0 = input.LA(1);

    		if ( (LA95_0 == SEMI) )
    		{
    		    int LA95_1 = input.LA(2);

    		    if ( (EvaluatePredicate(synpred8_UcGrammar_fragment)) )
    		    {
    		        alt95 = 1;
    		    }
    		    else
    		    {
    		        alt95 = 2;
    		    }
    		}
    		else if ( (LA95_0 == TokenTypes.EndOfFile || LA95_0 == GT || LA95_0 == IDENTIFIER || (LA95_0 >= LBRACE && LA95_0 <= LBRACKET) || LA95_0 == RBRACE || LA95_0 == UK_CLASS || (LA95_0 >= UK_CONST && LA95_0 <= UK_DELEGATE) || LA95_0 == UK_DOT || (LA95_0 >= UK_ENUM && LA95_0 <= UK_EVENT) || LA95_0 == UK_FILTEREDITORONLY || (LA95_0 >= UK_FUNCTION && LA95_0 <= UK_GOTO) || LA95_0 == UK_INTERFACE || (LA95_0 >= UK_NAME && LA95_0 <= UK_NATIVE) || (LA95_0 >= UK_OPERATOR && LA95_0 <= UK_REPLICATION) || (LA95_0 >= UK_STATE && LA95_0 <= UK_SWITCH) || LA95_0 == UK_VAR) )
    		{
    		    alt95 = 2;
    		}
    		else
    		{
    		    // While backtracking the failure is signalled through state.failed rather than
    		    // thrown, so the trial parse can simply be abandoned.
    		    if (state.backtracking > 0) {state.failed = true; return retval;}
    		    NoViableAltException nvae_d95s0 =
    		        new NoViableAltException("", 25, 0, input, 1);

    		    DebugRecognitionException(nvae_d95s0);
    		    throw nvae_d95s0;
    		}
    		} finally { DebugExitDecision(95); }
    		// reqSemi decides which case is reported. For example, with reqSemi false, "struct S
    		// {};" reports Unexpected on the ";". With reqSemi true and no semicolon, Expected ";"
    		// is anchored at the attribute spec's stop token if one was parsed, and at the closing
    		// brace otherwise.
    		switch (alt95)
    		{
    		    case 1:
    		        DebugEnterAlt(1);
    		        {
    		        DebugLocation(1881, 13);
    		        f=(CommonToken)Match(input,SEMI,Follow._SEMI_in_structDefinition2023); if (state.failed) return retval; 
    		        if ( (state.backtracking==0) ) stream_SEMI.Add(f);

    		        DebugLocation(1881, 18);
    		        if ( (state.backtracking==0) ) {
    		            if(!reqSemi) Unexpected(f);
    		        }

    		        }
    		        break;
    		    case 2:
    		        DebugEnterAlt(2);
    		        {
    		        DebugLocation(1882, 15);
    		        if ( (state.backtracking==0) ) {
    		            if(reqSemi) Expected((attributeSpec54 != null ? attributeSpec54.Stop : null) ?? f, ";");
    		        }

    		        }
    		        break;

    		}
    		} finally { DebugExitSubRule(95); }

    		DebugLocation(1883, 7);
    		// Match receives the opening brace and f, Region is created only when reqSemi is true,
    		// and AddType registers the name with the span from the struct keyword to f and the
    		// struct icon; a null sname passes a null name.
    		if ( (state.backtracking==0) ) {
    		  Match(LBRACE48, f);
    		          if(reqSemi) Region(LBRACE48, f);
    		          AddType(sname!=null?sname.Text:null, UK_STRUCT44, f, IconImageIndex.Struct);
    		}

    		// AST REWRITE
    		// token labels:      sname
    		// rule labels:       retval
    		// rule list labels:  mods, members
    		if ( (state.backtracking==0) ) {
    		// The rewrite builds ^(UK_STRUCT ^(AST_MOD mods*) name extends? doc ^(AST_MEMBERS
    		// members*)). Both AST_MOD and AST_MEMBERS are created even when their lists are
    		// empty, so the struct node's first child is always AST_MOD, its second the name, and
    		// its last AST_MEMBERS.
    		retval.Tree = root_0;
    		RewriteRuleTokenStream stream_sname = new RewriteRuleTokenStream(adaptor, "token sname", sname);
    		RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    		RewriteRuleSubtreeStream stream_mods = new RewriteRuleSubtreeStream(adaptor, "token mods",list_mods);
    		RewriteRuleSubtreeStream stream_members = new RewriteRuleSubtreeStream(adaptor, "token members",list_members);
    		root_0 = (CommonTree)adaptor.Nil();
    		// -> ^( UK_STRUCT ^( AST_MOD $mods* ) $sname ( extends )? {$doc} ^( AST_MEMBERS $members* ) )
    		{
    		    {
    		    CommonTree root_1 = (CommonTree)adaptor.Nil();
    		    // BecomeRoot makes the struct keyword token the parent, so every child added
    		    // through root_1 hangs beneath it.
    		    root_1 = (CommonTree)adaptor.BecomeRoot(stream_UK_STRUCT.NextNode(), root_1);
    		    {
    		    CommonTree root_2 = (CommonTree)adaptor.Nil();
    		    root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_2);
    		    	while ( stream_mods.HasNext )
    		    	{
    		    	    adaptor.AddChild(root_2, stream_mods.NextTree());

    		    	}
    		    	stream_mods.Reset();

    		    adaptor.AddChild(root_1, root_2);
    		    }
    		    adaptor.AddChild(root_1, stream_sname.NextNode());
    		    // The extends subtree is added only when one was parsed, so it sits between the
    		    // name and doc only in that case.
    		    if ( stream_extends.HasNext )
    		    {
    		        adaptor.AddChild(root_1, stream_extends.NextTree());

    		    }
    		    stream_extends.Reset();
    		    adaptor.AddChild(root_1, doc);
    		    {
    		    CommonTree root_2 = (CommonTree)adaptor.Nil();
    		    root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_MEMBERS, "AST_MEMBERS"), root_2);
    		    while ( stream_members.HasNext )
    		    {
    		        adaptor.AddChild(root_2, stream_members.NextTree());

    		    }
    		    stream_members.Reset();

    		    adaptor.AddChild(root_1, root_2);
    		    }

    		    adaptor.AddChild(root_0, root_1);
    		    }

    		}

    		retval.Tree = root_0;}
    		}

    		// The stop token is the last consumed token. RulePostProcessing unwraps the nil root_0
    		// to the single UK_STRUCT tree, and the token boundaries let later code map the tree
    		// back to its source span.
    		retval.Stop = (CommonToken)input.LT(-1);
    		if ((state.backtracking==0))
    		{
    		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);}
    	}
    	catch (RecognitionException e) {
    		// Outside backtracking a recognition error is reported, the parser resynchronises, and
    		// an error node covering the start token up to the last consumed token replaces the
    		// tree, so the caller still receives a tree.
    		ReportError(e);
    		Recover(input,e);
    		retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
    	}
        DebugLocation(1913, 5);
    	return retval;

    }
    // $ANTLR end "structDefinition"

    // $ANTLR start "structModifier"
    // structModifier : ( UK_NATIVE^ | varName^ ) ( LPAREN! ep_primary_expression ( COMMA! ep_primary_expression )* RPAREN! )? | nativeTypeSpec! ;
    [GrammarRule("structModifier")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> structModifier()
    {
    	// Parses one modifier: either UK_NATIVE or a varName becomes the root, and an optional
    	// parenthesised, comma-separated list of primary expressions becomes its children, with
    	// the parentheses and commas dropped; for example, native(1, 2) yields ^(native 1 2). The
    	// other alternative parses a nativeTypeSpec but adds nothing to the tree.
    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	retval.Start = (CommonToken)input.LT(1);

    	CommonTree root_0 = null;

    	CommonToken UK_NATIVE149=null;
    	CommonToken LPAREN150=null;
    	CommonToken RPAREN153=null;
    	CommonToken COMMA152=null;
    	AstParserRuleReturnScope<CommonTree, CommonToken> varName151 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> ep_primary_expression154 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> ep_primary_expression155 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

    	// Only UK_NATIVE needs a node made here, because varName already returns a tree.
    	CommonTree UK_NATIVE149_tree=null;

    	try { DebugEnterRule(GrammarFileName, "structModifier");
    	DebugLocation(1719, 1);
    	try
    	{
    		// Decision 102 sends UK_NATIVE, IDENTIFIER and the name-like keywords to alternative 1
    		// and LBRACE to the native type spec; any other token raises NoViableAltException, or
    		// sets state.failed while backtracking.
    		int alt102 = 2;
    		try { DebugEnterDecision(102, false);
    		int LA102_0 = input.LA(1);

    		if ( (LA102_0 == IDENTIFIER || LA102_0 == UK_CLASS || (LA102_0 >= UK_CONST && LA102_0 <= UK_DEFAULT) || LA102_0 == UK_DELEGATE || LA102_0 == UK_DOT || LA102_0 == UK_EVENT || LA102_0 == UK_FILTEREDITORONLY || (LA102_0 >= UK_FUNCTION && LA102_0 <= UK_GOTO) || LA102_0 == UK_INTERFACE || (LA102_0 >= UK_NAME && LA102_0 <= UK_NATIVE) || LA102_0 == UK_PRIVATE || (LA102_0 >= UK_STATE && LA102_0 <= UK_STRING) || LA102_0 == UK_SWITCH) )
    		{
    		    alt102 = 1;
    		}
    		else if ( (LA102_0 == LBRACE) )
    		{
    		    alt102 = 2;
    		}
    		else
    		{
    		    if (state.backtracking > 0) {state.failed = true; return retval;}
    		    NoViableAltException nvae_d102s0 =
    		        new NoViableAltException("", 29, 0, input, 1);

    		    DebugRecognitionException(nvae_d102s0);
    		    throw nvae_d102s0;
    		}
    		} finally { DebugExitDecision(102); }
    		switch (alt102)
    		{
    		    case 1:
    		        DebugEnterAlt(1);
    		        {
    		        root_0 = (CommonTree)adaptor.Nil();

    		        DebugLocation(1720, 8);
    		        // UK_NATIVE is matched as its own token, while IDENTIFIER and keywords such as
    		        // UK_CLASS or UK_STATE go through varName, so these keywords are accepted as
    		        // modifier names.
    		        int alt100 = 2;
    		        try { DebugEnterSubRule(100);
    		        try { DebugEnterDecision(100, false);
    		        int LA100_0 = input.LA(1);

    		        if ( (LA100_0 == UK_NATIVE) )
    		        {
    		            alt100 = 1;
    		        }
    		        else if ( (LA100_0 == IDENTIFIER || LA100_0 == UK_CLASS || (LA100_0 >= UK_CONST && LA100_0 <= UK_DEFAULT) || LA100_0 == UK_DELEGATE || LA100_0 == UK_DOT || LA100_0 == UK_EVENT || LA100_0 == UK_FILTEREDITORONLY || (LA100_0 >= UK_FUNCTION && LA100_0 <= UK_GOTO) || LA100_0 == UK_INTERFACE || LA100_0 == UK_NAME || LA100_0 == UK_PRIVATE || (LA100_0 >= UK_STATE && LA100_0 <= UK_STRING) || LA100_0 == UK_SWITCH) )
    		        {
    		            alt100 = 2;
    		        }
    		        else
    		        {
    		            if (state.backtracking > 0) {state.failed = true; return retval;}
    		            NoViableAltException nvae_d100s0 =
    		                new NoViableAltException("", 26, 0, input, 1);

    		            DebugRecognitionException(nvae_d100s0);
    		            throw nvae_d100s0;
    		        }
    		        } finally { DebugExitDecision(100); }
    		        switch (alt100)
    		        {
    		            case 1:
    		                DebugEnterAlt(1);
    		                {
    		                DebugLocation(1721, 11);
    		                UK_NATIVE149=(CommonToken)Match(input,UK_NATIVE,Follow._UK_NATIVE_in_structModifier2107); if (state.failed) return retval;
    		                if ( state.backtracking == 0 )
    		                {UK_NATIVE149_tree = (CommonTree)adaptor.Create(UK_NATIVE149);
    		                // The modifier token becomes root_0's root, so the argument trees
    		                // added below become its children.
    		                root_0 = (CommonTree)adaptor.BecomeRoot(UK_NATIVE149_tree, root_0);
    		                }

    		                }
    		                break;
    		            case 2:
    		                DebugEnterAlt(2);
    		                {
    		                DebugLocation(1722, 12);
    		                PushFollow(Follow._varName_in_structModifier2112);
    		                varName151 = varName();
    		                PopFollow();
    		                if (state.failed) return retval;
    		                if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot(varName151.Tree, root_0);

    		                }
    		                break;

    		        }
    		        } finally { DebugExitSubRule(100); }

    		        DebugLocation(1724, 7);
    		        // The argument list is entered only on LPAREN; it needs one expression, then
    		        // any number of comma-expression pairs, then RPAREN.
    		        int alt98 = 2;
    		        try { DebugEnterSubRule(98);
    		        try { DebugEnterDecision(98, false);
    		        int LA98_0 = input.LA(1);

    		        if ( (LA98_0 == LPAREN) )
    		        {
    		            alt98 = 1;
    		        }
    		        } finally { DebugExitDecision(98); }
    		        switch (alt98)
    		        {
    		            case 1:
    		                DebugEnterAlt(1);
    		                {
    		                DebugLocation(1724, 9);
    		                LPAREN150=(CommonToken)Match(input,LPAREN,Follow._LPAREN_in_structModifier2117); if (state.failed) return retval;
    		                DebugLocation(1724, 16);
    		                PushFollow(Follow._ep_primary_expression_in_structModifier2120);
    		                ep_primary_expression154 = ep_primary_expression();
    		                PopFollow();
    		                if (state.failed) return retval;
    		                // Outside backtracking each argument tree is added under the modifier
    		                // root in source order; during backtracking no tree is built.
    		                if (state.backtracking == 0) adaptor.AddChild(root_0, ep_primary_expression154.Tree);
    		                DebugLocation(1724, 49);
    		                try { DebugEnterSubRule(96);
    		                while (true)
    		                {
    		                    int alt96 = 2;
    		                    try { DebugEnterDecision(96, false);
    		                    int LA96_0 = input.LA(1);

    		                    if ( (LA96_0 == COMMA) )
    		                    {
    		                        alt96 = 1;
    		                    }


    		                    } finally { DebugExitDecision(96); }
    		                    if ( alt96 != 1 )
    		                        break;

    		                    DebugEnterAlt(1);
    		                    {
    		                    DebugLocation(1724, 51);
    		                    COMMA152=(CommonToken)Match(input,COMMA,Follow._COMMA_in_structModifier2123); if (state.failed) return retval;
    		                    DebugLocation(1724, 59);
    		                    PushFollow(Follow._ep_primary_expression_in_structModifier2126);
    		                    ep_primary_expression155 = ep_primary_expression();
    		                    PopFollow();
    		                    if (state.failed) return retval;
    		                    if (state.backtracking == 0) adaptor.AddChild(root_0, ep_primary_expression155.Tree);

    		                    }
    		                }

    		                } finally { DebugExitSubRule(96); }

    		                DebugLocation(1725, 9);
    		                RPAREN153=(CommonToken)Match(input,RPAREN,Follow._RPAREN_in_structModifier2130); if (state.failed) return retval;
    		                DebugLocation(1725, 14);
    		                if ( (state.backtracking==0) ) {
    		                  // Match receives the two parentheses only outside backtracking, just
    		                  // like the brace pair in structDefinition.
    		                  Match(LPAREN150, RPAREN153);
    		                }

    		                }
    		                break;

    		        }
    		        } finally { DebugExitSubRule(98); }


    		        }
    		        break;
    		    case 2:
    		        DebugEnterAlt(2);
    		        {
    		        // The nativeTypeSpec result is discarded and root_0 stays an empty nil node,
    		        // so its tokens are consumed but this modifier adds no subtree;
    		        // structDefinition still puts that empty tree in list_mods.
    		        root_0 = (CommonTree)adaptor.Nil();

    		        DebugLocation(1727, 5);
    		        PushFollow(Follow._nativeTypeSpec_in_structModifier2145);
    		        nativeTypeSpec();
    		        PopFollow();
    		        if (state.failed) return retval;

    		        }
    		        break;

    		}
    		// As in structDefinition, the stop token and tree boundaries are set only after a
    		// successful parse, and the tree only outside backtracking.
    		retval.Stop = (CommonToken)input.LT(-1);
    		if ((state.backtracking==0))
    		{
    		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);}
    	}
    	catch (RecognitionException e) {
    		// On an error the parser reports it, recovers, and returns an error node in place of
    		// the modifier tree, so structDefinition's loop keeps a tree for every modifier it
    		// parses.
    		ReportError(e);
    		Recover(input,e);
    		retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), e);
    	}
        DebugLocation(1729, 5);
    	} finally { DebugExitRule(GrammarFileName, "structModifier"); }
    	return retval;

    }
    // $ANTLR end "structModifier"

}
}

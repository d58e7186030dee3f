// $ANTLR 3.5.0.2 UnrealScript.g 2011-10-29 18:51:55
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage {
using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Antlr.VisualStudio.Package;

public partial class UcGrammarParser : AntlrParser {
	/// <summary>
	/// This parses one default-property entry: a name, then an assignment, a DOT operator or a
	/// generic block, then an optional semicolon. Trees are built only when state.backtracking is
	/// 0. Recognition errors are reported and recovered here, not passed to the caller.
	/// </summary>
	[GrammarRule("defaultProperty")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> defaultProperty()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken LPAREN1 = null;
		CommonToken INTEGER2 = null;
		CommonToken RPAREN4 = null;
		CommonToken LBRACKET5 = null;
		CommonToken INTEGER6 = null;
		CommonToken RBRACKET8 = null;
		CommonToken EQ9 = null;
		CommonToken LBRACE11 = null;
		CommonToken RBRACE13 = null;
		CommonToken DOT15 = null;
		CommonToken IDENTIFIER16 = null;
		CommonToken LPAREN17 = null;
		CommonToken LBRACE19 = null;
		CommonToken RPAREN20 = null;
		CommonToken RBRACE21 = null;
		CommonToken SEMI22 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyName3 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> qid7 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> qid10 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyValue12 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyValue14 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyValue18 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyValue19 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> genericBlock16 = null;

		// The token and subtree streams collect matches for the rewrites. LPAREN, INTEGER, LBRACE,
		// RBRACE, qid and the value stream are each filled only in mutually exclusive branches, so
		// a rewrite finds at most one element in each.
		RewriteRuleTokenStream stream_LPAREN = new RewriteRuleTokenStream(adaptor,"token LPAREN");
		RewriteRuleTokenStream stream_INTEGER = new RewriteRuleTokenStream(adaptor,"token INTEGER");
		RewriteRuleTokenStream stream_RPAREN = new RewriteRuleTokenStream(adaptor,"token RPAREN");
		RewriteRuleTokenStream stream_LBRACKET = new RewriteRuleTokenStream(adaptor,"token LBRACKET");
		RewriteRuleTokenStream stream_RBRACKET = new RewriteRuleTokenStream(adaptor,"token RBRACKET");
		RewriteRuleTokenStream stream_EQ = new RewriteRuleTokenStream(adaptor,"token EQ");
		RewriteRuleTokenStream stream_LBRACE = new RewriteRuleTokenStream(adaptor,"token LBRACE");
		RewriteRuleTokenStream stream_RBRACE = new RewriteRuleTokenStream(adaptor,"token RBRACE");
		RewriteRuleTokenStream stream_DOT = new RewriteRuleTokenStream(adaptor,"token DOT");
		RewriteRuleTokenStream stream_IDENTIFIER = new RewriteRuleTokenStream(adaptor,"token IDENTIFIER");
		RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor,"token SEMI");
		RewriteRuleSubtreeStream stream_defaultPropertyName = new RewriteRuleSubtreeStream(adaptor,"rule defaultPropertyName");
		RewriteRuleSubtreeStream stream_qid = new RewriteRuleSubtreeStream(adaptor,"rule qid");
		RewriteRuleSubtreeStream stream_defaultPropertyValue = new RewriteRuleSubtreeStream(adaptor,"rule defaultPropertyValue");
		RewriteRuleSubtreeStream stream_genericBlock = new RewriteRuleSubtreeStream(adaptor,"rule genericBlock");
		try
		{
			// UnrealScript.g:547:2: defaultPropertyName ( ( LPAREN ( INTEGER | qid ) RPAREN -> ^( AST_ARRAY_ADD[$LPAREN] $defaultProperty ( INTEGER )? ( qid )? ) | LBRACKET ( INTEGER | qid ) RBRACKET -> ^( AST_ARRAY_SET[$LBRACKET] $defaultProperty ( INTEGER )? ( qid )? ) )? EQ ( defaultPropertyValue | LBRACE defaultPropertyValue RBRACE ) -> ^( AST_PROPERTY $defaultProperty defaultPropertyValue ) | DOT op= IDENTIFIER ( LPAREN ( defaultPropertyValue | LBRACE defaultPropertyValue RBRACE )? RPAREN )? -> ^( AST_PROPERTY ^( AST_PROPERTY_OP $defaultProperty $op ) ( defaultPropertyValue )? ) | genericBlock -> ) ( SEMI )?
			PushFollow(Follow._defaultPropertyName_in_defaultProperty6925);
			defaultPropertyName3=defaultPropertyName();
			PopFollow();
			// On failure during backtracking, the rule returns at once with no tree built. Callers
			// must test state.failed.
			if (state.failed) return retval;
			if ( (state.backtracking==0) ) stream_defaultPropertyName.Add(defaultPropertyName3.Tree);
			// The name's tree becomes the provisional result. Each rewrite below reads it back as
			// $defaultProperty and wraps it, so a later rewrite nests an earlier one.
			if ( state.backtracking==0 ) { retval.Tree = root_0; new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
			root_0 = (CommonTree)adaptor.Nil();
			adaptor.AddChild(root_0, stream_defaultPropertyName.NextTree());
			retval.Tree = root_0;}

			// One token of lookahead picks the form: case 1 is the assignment (an optional index,
			// then EQ), case 2 is a DOT operator, and case 3 is a generic block. Any other token
			// fails the rule.
			int alt30=3;
			int LA30_0 = input.LA(1);
			if ( (LA30_0==75||LA30_0==87||LA30_0==92) )
			{
				alt30 = 1;
			}
			else if ( (LA30_0==74) )
			{
				alt30 = 2;
			}
			else if ( (LA30_0==86) )
			{
				alt30 = 3;
			}

			else
			{
				// While backtracking, no exception is raised; the speculating caller sees
				// state.failed instead. Outside backtracking, the throw below is caught at the end
				// of this method.
				if (state.backtracking > 0) {state.failed = true; return retval;}
				NoViableAltException nvae_d30s0 =
					new NoViableAltException("", UK_FUNCTION, 0, input, 1);

				throw nvae_d30s0;
			}

			switch ( alt30 ) {
			case 1:
				// UnrealScript.g:548:2: ( LPAREN ( INTEGER | qid ) RPAREN | LBRACKET ( INTEGER | qid ) RBRACKET )? EQ ( defaultPropertyValue | LBRACE defaultPropertyValue RBRACE )
				{
				// UnrealScript.g:551:2: ( LPAREN ( INTEGER | qid ) RPAREN -> ^( AST_ARRAY_ADD[$LPAREN] $defaultProperty ( INTEGER )? ( qid )? ) | LBRACKET ( INTEGER | qid ) RBRACKET -> ^( AST_ARRAY_SET[$LBRACKET] $defaultProperty ( INTEGER )? ( qid )? ) )?
				int alt3=3;
				// With neither a paren nor a bracket, alt3 stays 3: no index is parsed and EQ
				// follows directly.
				int LA3_0 = input.LA(1);
				if ( (LA3_0==LPAREN) )
				{
					alt3 = 1;
				}
				else if ( (LA3_0==LBRACKET) )
				{
					alt3 = 2;
				}
				switch (alt3)
				{
					case 1:
						// UnrealScript.g:552:3: LPAREN ( INTEGER | qid ) RPAREN
						{
						LPAREN1=(CommonToken)Match(input,LPAREN,Follow._LPAREN_in_defaultProperty6946); if (state.failed) return retval; 
						if ( (state.backtracking==0) ) stream_LPAREN.Add(LPAREN1);

						// UnrealScript.g:552:10: ( INTEGER | qid )
						int alt1=2;
						int LA1_0 = input.LA(1);
						// INTEGER is tested first, so an integer index is never parsed as a qid.
						// Any other token fails the rule.
						if ( (LA1_0==INTEGER) )
						{
							alt1 = 1;
						}
						else if ( (LA1_0==82||LA1_0==128||(LA1_0>=UK_CONST && LA1_0<=UK_DEFAULT)||LA1_0==135||LA1_0==137||LA1_0==140||LA1_0==143||(LA1_0>=UK_FUNCTION && LA1_0<=UK_GOTO)||LA1_0==152||LA1_0==154||LA1_0==161||(LA1_0>=UK_STATE && LA1_0<=UK_STRING)||LA1_0==UK_SWITCH) )
						{
							alt1 = 2;
						}

						else
						{
							if (state.backtracking > 0) {state.failed = true; return retval;}
							NoViableAltException nvae_d1s0 =
								new NoViableAltException("", UK_EXTENDS, 0, input, 1);

							throw nvae_d1s0;
						}

						switch (alt1)
						{
							case 1:
								// UnrealScript.g:552:11: INTEGER
								{
								INTEGER2=(CommonToken)Match(input,INTEGER,Follow._INTEGER_in_defaultProperty6949); if (state.failed) return retval; 
								if ( (state.backtracking==0) ) stream_INTEGER.Add(INTEGER2);
								}
								break;
							case 2:
								// UnrealScript.g:552:19: qid
								{
								PushFollow(Follow._qid_in_defaultProperty6953);
								qid10=qid();
								PopFollow();
								if (state.failed) return retval;
								if ( (state.backtracking==0) ) stream_qid.Add(qid10.Tree);
								}
								break;
						}

						RPAREN4=(CommonToken)Match(input,RPAREN,Follow._RPAREN_in_defaultProperty6956); if (state.failed) return retval; 
						if ( (state.backtracking==0) ) stream_RPAREN.Add(RPAREN4);

						// AST REWRITE
						// elements:          INTEGER, qid, retval
						// token labels:      
						// rule labels:       retval
						// token list labels: 
						// rule list labels:  
						// wildcard labels: 
						if ( state.backtracking==0 ) {
						retval.Tree = root_0;
						RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

						root_0 = (CommonTree)adaptor.Nil();
						// 553:3: -> ^( AST_ARRAY_ADD[$LPAREN] $defaultProperty ( INTEGER )? ( qid )? )
						{
							// UnrealScript.g:554:3: ^( AST_ARRAY_ADD[$LPAREN] $defaultProperty ( INTEGER )? ( qid )? )
							{
							CommonTree root_1 = (CommonTree)adaptor.Nil();
							// The LPAREN token becomes the node's token, so the node keeps its
							// source position. For example, "Foo(2)=..." makes the current tree
							// ^(AST_ARRAY_ADD Foo 2).
							root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_ARRAY_ADD, LPAREN1), root_1);
							adaptor.AddChild(root_1, stream_retval.NextTree());
							// UnrealScript.g:557:3: ( INTEGER )?
							if ( stream_INTEGER.HasNext )
							{
								// Only one of INTEGER and qid was matched, so exactly one index
								// child is added.
								adaptor.AddChild(root_1, stream_INTEGER.NextNode());
							}
							stream_INTEGER.Reset();

							// UnrealScript.g:557:12: ( qid )?
							if ( stream_qid.HasNext )
							{
								adaptor.AddChild(root_1, stream_qid.NextTree());
							}
							stream_qid.Reset();

							adaptor.AddChild(root_0, root_1);
							}

						}

						retval.Tree = root_0;
						}
						}
						break;
					case 2:
						// UnrealScript.g:560:4: LBRACKET ( INTEGER | qid ) RBRACKET
						{
						LBRACKET5=(CommonToken)Match(input,LBRACKET,Follow._LBRACKET_in_defaultProperty6983); if (state.failed) return retval; 
						if ( (state.backtracking==0) ) stream_LBRACKET.Add(LBRACKET5);

						// UnrealScript.g:560:13: ( INTEGER | qid )
						int alt2=2;
						int LA2_0 = input.LA(1);
						if ( (LA2_0==INTEGER) )
						{
							alt2 = 1;
						}
						else if ( (LA2_0==82||LA2_0==128||(LA2_0>=UK_CONST && LA2_0<=UK_DEFAULT)||LA2_0==135||LA2_0==137||LA2_0==140||LA2_0==143||(LA2_0>=UK_FUNCTION && LA2_0<=UK_GOTO)||LA2_0==152||LA2_0==154||LA2_0==161||(LA2_0>=UK_STATE && LA2_0<=UK_STRING)||LA2_0==UK_SWITCH) )
						{
							alt2 = 2;
						}

						else
						{
							if (state.backtracking > 0) {state.failed = true; return retval;}
							NoViableAltException nvae_d2s0 =
								new NoViableAltException("", UK_FALSE, 0, input, 1);

							throw nvae_d2s0;
						}

						switch (alt2)
						{
							case 1:
								// UnrealScript.g:560:14: INTEGER
								{
								INTEGER6=(CommonToken)Match(input,INTEGER,Follow._INTEGER_in_defaultProperty6986); if (state.failed) return retval; 
								if ( (state.backtracking==0) ) stream_INTEGER.Add(INTEGER6);
								}
								break;
							case 2:
								// UnrealScript.g:560:22: qid
								{
								PushFollow(Follow._qid_in_defaultProperty6990);
								qid7=qid();
								PopFollow();
								if (state.failed) return retval;
								if ( (state.backtracking==0) ) stream_qid.Add(qid7.Tree);
								}
								break;
						}

						RBRACKET8=(CommonToken)Match(input,RBRACKET,Follow._RBRACKET_in_defaultProperty6993); if (state.failed) return retval; 
						if ( (state.backtracking==0) ) stream_RBRACKET.Add(RBRACKET8);

						// AST REWRITE
						// elements:          INTEGER, qid, retval
						// token labels:      
						// rule labels:       retval
						// token list labels: 
						// rule list labels:  
						// wildcard labels: 
						if ( state.backtracking==0 ) {
						retval.Tree = root_0;
						RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

						root_0 = (CommonTree)adaptor.Nil();
						// 561:3: -> ^( AST_ARRAY_SET[$LBRACKET] $defaultProperty ( INTEGER )? ( qid )? )
						{
							// UnrealScript.g:562:3: ^( AST_ARRAY_SET[$LBRACKET] $defaultProperty ( INTEGER )? ( qid )? )
							{
							CommonTree root_1 = (CommonTree)adaptor.Nil();
							// For example, "Foo[1]=..." makes the current tree ^(AST_ARRAY_SET Foo
							// 1), with the bracket token on the node.
							root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_ARRAY_SET, LBRACKET5), root_1);
							adaptor.AddChild(root_1, stream_retval.NextTree());
							// UnrealScript.g:565:3: ( INTEGER )?
							if ( stream_INTEGER.HasNext )
							{
								adaptor.AddChild(root_1, stream_INTEGER.NextNode());
							}
							stream_INTEGER.Reset();

							// UnrealScript.g:565:12: ( qid )?
							if ( stream_qid.HasNext )
							{
								adaptor.AddChild(root_1, stream_qid.NextTree());
							}
							stream_qid.Reset();

							adaptor.AddChild(root_0, root_1);
							}

						}

						retval.Tree = root_0;
						}
						}
						break;

				}

				// EQ is required in this form, whether or not an index was given.
				EQ9=(CommonToken)Match(input,EQ,Follow._EQ_in_defaultProperty7024); if (state.failed) return retval; 
				if ( (state.backtracking==0) ) stream_EQ.Add(EQ9);

				// UnrealScript.g:567:12: ( defaultPropertyValue | LBRACE defaultPropertyValue RBRACE )
				int alt4=2;
				int LA4_0 = input.LA(1);
				if ( (LA4_0==69||LA4_0==82||LA4_0==85||LA4_0==92||LA4_0==96||LA4_0==106||LA4_0==112||(LA4_0>=SQUOTE && LA4_0<=STRING)||(LA4_0>=UK_BOOL && LA4_0<=UK_BYTE)||LA4_0==UK_CLASS||(LA4_0>=UK_CONST && LA4_0<=UK_DEFAULT)||LA4_0==135||LA4_0==137||(LA4_0>=UK_ENUM && LA4_0<=UK_EVENT)||(LA4_0>=UK_FALSE && LA4_0<=UK_FLOAT)||(LA4_0>=UK_FUNCTION && LA4_0<=UK_GOTO)||(LA4_0>=UK_INT && LA4_0<=UK_INTERFACE)||LA4_0==154||LA4_0==157||LA4_0==161||(LA4_0>=UK_STATE && LA4_0<=UK_STRING)||(LA4_0>=UK_SWITCH && LA4_0<=UK_TRUE)) )
				{
					alt4 = 1;
				}
				else if ( (LA4_0==LBRACE) )
				{
					alt4 = 2;
				}

				else
				{
					if (state.backtracking > 0) {state.failed = true; return retval;}
					NoViableAltException nvae_d4s0 =
						new NoViableAltException("", UK_FLOAT, 0, input, 1);

					throw nvae_d4s0;
				}

				switch (alt4)
				{
					case 1:
						// UnrealScript.g:567:13: defaultPropertyValue
						{
						PushFollow(Follow._defaultPropertyValue_in_defaultProperty7031);
						defaultPropertyValue12=defaultPropertyValue();
						PopFollow();
						if (state.failed) return retval;
						if ( (state.backtracking==0) ) stream_defaultPropertyValue.Add(defaultPropertyValue12.Tree);
						}
						break;
					case 2:
						// UnrealScript.g:567:36: LBRACE defaultPropertyValue RBRACE
						{
						LBRACE11=(CommonToken)Match(input,LBRACE,Follow._LBRACE_in_defaultProperty7038); if (state.failed) return retval; 
						if ( (state.backtracking==0) ) stream_LBRACE.Add(LBRACE11);

						PushFollow(Follow._defaultPropertyValue_in_defaultProperty7040);
						defaultPropertyValue14=defaultPropertyValue();
						PopFollow();
						if (state.failed) return retval;
						if ( (state.backtracking==0) ) stream_defaultPropertyValue.Add(defaultPropertyValue14.Tree);
						// The braces are matched but not put in the tree, so "{5}" and "5" give
						// the same AST_PROPERTY.
						RBRACE13=(CommonToken)Match(input,RBRACE,Follow._RBRACE_in_defaultProperty7042); if (state.failed) return retval; 
						if ( (state.backtracking==0) ) stream_RBRACE.Add(RBRACE13);

						}
						break;

				}

				// AST REWRITE
				// elements:          defaultPropertyValue, retval
				// token labels:      
				// rule labels:       retval
				// token list labels: 
				// rule list labels:  
				// wildcard labels: 
				if ( state.backtracking==0 ) {
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

				root_0 = (CommonTree)adaptor.Nil();
				// 571:3: -> ^( AST_PROPERTY $defaultProperty defaultPropertyValue )
				{
					// UnrealScript.g:572:3: ^( AST_PROPERTY $defaultProperty defaultPropertyValue )
					{
					CommonTree root_1 = (CommonTree)adaptor.Nil();
					// This wraps the name, or the index node built above, together with the value.
					// "Foo=5" gives ^(AST_PROPERTY Foo 5), and "Foo[1]=5" gives ^(AST_PROPERTY
					// ^(AST_ARRAY_SET Foo 1) 5).
					root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_PROPERTY, "AST_PROPERTY"), root_1);
					adaptor.AddChild(root_1, stream_retval.NextTree());
					adaptor.AddChild(root_1, stream_defaultPropertyValue.NextTree());

					adaptor.AddChild(root_0, root_1);
					}

				}

				retval.Tree = root_0;
				}
				}
				break;
			case 2:
				// UnrealScript.g:576:4: DOT op= IDENTIFIER ( LPAREN ( defaultPropertyValue | LBRACE defaultPropertyValue RBRACE )? RPAREN )?
				{
				DOT15=(CommonToken)Match(input,DOT,Follow._DOT_in_defaultProperty7071); if (state.failed) return retval; 
				if ( (state.backtracking==0) ) stream_DOT.Add(DOT15);

				// The identifier after DOT becomes the operator child ($op). It is not checked
				// against any list here.
				IDENTIFIER16=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_defaultProperty7075); if (state.failed) return retval; 
				if ( (state.backtracking==0) ) stream_IDENTIFIER.Add(IDENTIFIER16);

				// UnrealScript.g:578:3: ( LPAREN ( defaultPropertyValue | LBRACE defaultPropertyValue RBRACE )? RPAREN )?
				int alt6=2;
				int LA6_0 = input.LA(1);
				// The parenthesised argument is optional; without it, the entry ends at the
				// identifier.
				if ( (LA6_0==LPAREN) )
				{
					alt6 = 1;
				}
				switch (alt6)
				{
					case 1:
						// UnrealScript.g:579:3: LPAREN ( defaultPropertyValue | LBRACE defaultPropertyValue RBRACE )? RPAREN
						{
						LPAREN17=(CommonToken)Match(input,LPAREN,Follow._LPAREN_in_defaultProperty7082); if (state.failed) return retval; 
						if ( (state.backtracking==0) ) stream_LPAREN.Add(LPAREN17);

						// UnrealScript.g:580:2: ( defaultPropertyValue | LBRACE defaultPropertyValue RBRACE )?
						int alt5=3;
						// Empty parentheses leave alt5 at 3, so no value is added and the rewrite
						// adds no value child.
						int LA5_0 = input.LA(1);
						if ( (LA5_0==69||LA5_0==82||LA5_0==85||LA5_0==92||LA5_0==96||LA5_0==106||LA5_0==112||(LA5_0>=SQUOTE && LA5_0<=STRING)||(LA5_0>=UK_BOOL && LA5_0<=UK_BYTE)||LA5_0==UK_CLASS||(LA5_0>=UK_CONST && LA5_0<=UK_DEFAULT)||LA5_0==135||LA5_0==137||(LA5_0>=UK_ENUM && LA5_0<=UK_EVENT)||(LA5_0>=UK_FALSE && LA5_0<=UK_FLOAT)||(LA5_0>=UK_FUNCTION && LA5_0<=UK_GOTO)||(LA5_0>=UK_INT && LA5_0<=UK_INTERFACE)||LA5_0==154||LA5_0==157||LA5_0==161||(LA5_0>=UK_STATE && LA5_0<=UK_STRING)||(LA5_0>=UK_SWITCH && LA5_0<=UK_TRUE)) )
						{
							alt5 = 1;
						}
						else if ( (LA5_0==LBRACE) )
						{
							alt5 = 2;
						}

						switch (alt5)
						{
							case 1:
								// UnrealScript.g:581:3: defaultPropertyValue
								{
								PushFollow(Follow._defaultPropertyValue_in_defaultProperty7090);
								defaultPropertyValue18=defaultPropertyValue();
								PopFollow();
								if (state.failed) return retval;
								if ( (state.backtracking==0) ) stream_defaultPropertyValue.Add(defaultPropertyValue18.Tree);
								}
								break;
							case 2:
								// UnrealScript.g:581:26: LBRACE defaultPropertyValue RBRACE
								{
								LBRACE19=(CommonToken)Match(input,LBRACE,Follow._LBRACE_in_defaultProperty7098); if (state.failed) return retval; 
								if ( (state.backtracking==0) ) stream_LBRACE.Add(LBRACE19);

								PushFollow(Follow._defaultPropertyValue_in_defaultProperty7100);
								defaultPropertyValue19=defaultPropertyValue();
								PopFollow();
								if (state.failed) return retval;
								if ( (state.backtracking==0) ) stream_defaultPropertyValue.Add(defaultPropertyValue19.Tree);
								RBRACE21=(CommonToken)Match(input,RBRACE,Follow._RBRACE_in_defaultProperty7102); if (state.failed) return retval; 
								if ( (state.backtracking==0) ) stream_RBRACE.Add(RBRACE21);

								}
								break;

						}

						RPAREN20=(CommonToken)Match(input,RPAREN,Follow._RPAREN_in_defaultProperty7116); if (state.failed) return retval; 
						if ( (state.backtracking==0) ) stream_RPAREN.Add(RPAREN20);

						}
						break;

				}

				// AST REWRITE
				// elements:          op, defaultPropertyValue, retval
				// token labels:      op
				// rule labels:       retval
				// token list labels: 
				// rule list labels:  
				// wildcard labels: 
				if ( state.backtracking==0 ) {
				retval.Tree = root_0;
				RewriteRuleTokenStream stream_op = new RewriteRuleTokenStream(adaptor, "token op", IDENTIFIER16);
				RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

				root_0 = (CommonTree)adaptor.Nil();
				// 589:3: -> ^( AST_PROPERTY ^( AST_PROPERTY_OP $defaultProperty $op ) ( defaultPropertyValue )? )
				{
					// UnrealScript.g:591:3: ^( AST_PROPERTY ^( AST_PROPERTY_OP $defaultProperty $op ) ( defaultPropertyValue )? )
					{
					CommonTree root_1 = (CommonTree)adaptor.Nil();
					root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_PROPERTY, "AST_PROPERTY"), root_1);
					// UnrealScript.g:592:3: ^( AST_PROPERTY_OP $defaultProperty $op )
					{
					CommonTree root_2 = (CommonTree)adaptor.Nil();
					// "Foo.Bar(3)" gives ^(AST_PROPERTY ^(AST_PROPERTY_OP Foo Bar) 3). "Foo.Bar"
					// and "Foo.Bar()" give no value child.
					root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_PROPERTY_OP, "AST_PROPERTY_OP"), root_2);
					adaptor.AddChild(root_2, stream_retval.NextTree());
					adaptor.AddChild(root_2, stream_op.NextNode());
					adaptor.AddChild(root_1, root_2);
					}

					// UnrealScript.g:593:3: ( defaultPropertyValue )?
					if ( stream_defaultPropertyValue.HasNext )
					{
						adaptor.AddChild(root_1, stream_defaultPropertyValue.NextTree());
					}
					stream_defaultPropertyValue.Reset();

					adaptor.AddChild(root_0, root_1);
					}

				}

				retval.Tree = root_0;
				}
				}
				break;
			case 3:
				// UnrealScript.g:595:2: genericBlock
				{
				PushFollow(Follow._genericBlock_in_defaultProperty7158);
				genericBlock16=genericBlock();
				PopFollow();
				if (state.failed) return retval;
				if ( (state.backtracking==0) ) stream_genericBlock.Add(genericBlock16.Tree);
				// This form rewrites to nothing, so the tree is null. The name and the block are
				// left out of the AST, but their tokens are still consumed.
				if ( state.backtracking==0 ) { retval.Tree = root_0; new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
				root_0 = (CommonTree)adaptor.Nil();
				root_0 = null;
				retval.Tree = root_0;}
				}
				break;

			}

			// UnrealScript.g:597:3: ( SEMI )?
			int alt31=2;
			int LA31_0 = input.LA(1);
			if ( (LA31_0==SEMI) )
			{
				alt31 = 1;
			}
			switch (alt31)
			{
				case 1:
					// UnrealScript.g:597:4: SEMI
					{
					SEMI22=(CommonToken)Match(input,SEMI,Follow._SEMI_in_defaultProperty7183); if (state.failed) return retval; 
					if ( (state.backtracking==0) ) stream_SEMI.Add(SEMI22);

					}
					break;

			}

			// Stop is the last consumed token, which is the semicolon when one is present.
			retval.Stop = (CommonToken)input.LT(-1);

			if ( (state.backtracking==0) )
			{
			// RulePostProcessing collapses a nil root with a single child into that child. The
			// boundaries record the tree's token span from Start to Stop.
			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);}

		}

		catch (RecognitionException re)
		{
			// After reporting, Recover resyncs the input. The result is an error node spanning
			// from Start to the last consumed token, so the caller receives a tree rather than an
			// exception.
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}
}
}

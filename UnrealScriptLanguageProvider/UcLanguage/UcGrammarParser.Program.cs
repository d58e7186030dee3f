/*
 * Parses UnrealScript source into an ANTLR CommonTree and, during a pre-parse, passes that tree to
 * a tree walker that caches the type the file declares. PreParse accepts only .uc paths, sets
 * IsPreParse, initializes the parser from the given language service, runs the program rule and
 * hands the result to UpdateCache. UpdateCache builds a buffered node stream over the tree and
 * gives a UcGrammarWalker the parser's token stream and error handler. The rule methods go from
 * the whole file (program) to classDefinition to classHeader. classDefinition pushes a scope that
 * classHeader fills with the class name, and classDefinition reads that name back after the body
 * to register the type. Tree building and grammar actions happen only when backtracking is zero.
 */
namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage 
{
using System;
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;
using Antlr.Runtime.Misc;
using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;

using IOException = System.IO.IOException;
using Pimp.CodeDom;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Antlr.VisualStudio.Package;

using Antlr.Runtime.Tree;
using Microsoft.VisualStudio.Package;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages;
using System.IO;

using  IToken 	= Antlr.Runtime.IToken;

public partial class UcGrammarParser : AntlrParser
{
			/// <summary>
            /// Parses the file and updates the cache with the type it declares.
            /// </summary>
            /// <param name="languageService">Language service with UnrealScript-specific methods.</param>
            /// <param name="path">Path to a UnrealScript (.uc) file to parse.</param>
            /// <returns>True if the file was parsed and cached; otherwise, false.</returns>
            public override bool PreParse(AntlrLanguageService languageService, string path)
            {
                // Check filename.
                if ((Path.GetExtension(path) ?? string.Empty).Equals(".uc", StringComparison.OrdinalIgnoreCase) == false)
				{
                    // GetExtension yields null for a null path, which the coalesce turns into an
                    // empty string, so such input stops here without parsing. The comparison
                    // ignores case, so ".UC" also passes.
                    return false;
				}
                
				try
                {
                    // The flag is set before Initialize and program run, so the whole parse sees
                    // it. This method never resets it.
                    this.IsPreParse = true;
                    // The grammar actions read the keyword sets through Language, which a
                    // pre-parse gets from the language service it is given.
                    this.Initialize(languageService, null);
					// Recognition errors inside the rules are reported and recovered locally
					// rather than thrown out of here, so a malformed file can still return a tree
					// that contains error nodes.
					var astProgram = this.program();
                    // methodBodies is false, so the walker is told not to generate method bodies.
                    // The list of declarations that UpdateCache returns is not used by this
                    // method.
                    this.UpdateCache(astProgram, languageService, path, false);
                    return true;
                }
                catch (System.OperationCanceledException)
                {
                    // Pre-parse was cancelled.
                    return false;
                }
                catch (Exception e)
                {
                    // Critical exceptions are rethrown to the caller. Other exceptions are echoed
                    // with their stack trace and the file is reported as not parsed.
                    if (e.IsCritical())
                    {
                        // The bare throw keeps the original stack trace. The finally block below
                        // still runs before the exception leaves the method.
                        throw;
                    }

                    // The exception has no source position, so line and column 0 are passed. The
                    // message and stack trace go out as one text joined by a newline.
                    languageService.OutputErrorLine(path, 0, 0, e.Message + Environment.NewLine + e.StackTrace);
                    return false;
                }
                finally
                {
                    // Because this sits in finally, errors collected before a cancellation or a
                    // failure are still echoed, as well as errors from a successful parse.
                    if (this.ErrorHandler != null)
                    {
                        // A null package instance skips the echo entirely, whatever errors were
                        // collected.
                        UnrealScriptLanguageProviderPackage package = UnrealScriptLanguageProviderPackage.Instance;
                        if (package != null)
                        {
                            // When the package has no general options page, the verbosity falls
                            // back to CurrentErrors, which is below ProjectErrors, so nothing is
                            // written to the output window.
                            var level = package.UcOptionsPageGeneral != null ? package.UcOptionsPageGeneral.ShowDocumentErrors : OptionsPageGeneral.DocumentErrorVerbosity.CurrentErrors;
                            // Parse errors are written here only at ProjectErrors or above.
                            // Below that level the errors stay with the handler and are not echoed
                            // to the output window.
                            if (level >= OptionsPageGeneral.DocumentErrorVerbosity.ProjectErrors)
                            {
                                // SortedErrorList decides the order, so the output window shows
                                // errors in that order rather than in the order they were added.
                                var errorHandler = this.ErrorHandler as AntlrErrorHandler;
                                var errors = errorHandler.SortedErrorList();
                                foreach (ParseError error in errors)
                                {
                                    // Warnings are kept only at the ProjectWarnings level. Plain errors
                                    // pass at any level that reached this loop.
                                    if (error.isWarn == false || level >= OptionsPageGeneral.DocumentErrorVerbosity.ProjectWarnings)
                                    {
                                        // The line is passed as stored, but the column is shifted
                                        // by one. An error stored at column 4, such as a token's
                                        // CharPositionInLine, is shown at column 5.
                                        languageService.OutputErrorLine(path, error.line, error.column + 1, error.message);
                                    }
                                }
                            }
                        }
                    }
                }
            }
			
			/// <summary>
			/// Wraps the parse tree in a BufferedTreeNodeStream and walks it with a UcGrammarWalker
			/// configured from this parser. The result is whatever walker.Cache returns for the
			/// path. The walker shares this parser's error handler, so anything it reports lands in
			/// the same handler that PreParse prints from afterwards.
			/// </summary>
			private List<ITypeDeclaration> UpdateCache(IAstRuleReturnScope<CommonTree> ast, AntlrLanguageService languageService, string path, bool methodBodies)
            {
                var nodes = new BufferedTreeNodeStream(ast.Tree);
                // The node stream is tied to the same token stream the parser consumed, so the
                // walker can reach the original tokens behind each node.
                nodes.TokenStream = this.TokenStream;
                
                UcGrammarWalker walker = new UcGrammarWalker(nodes);
                // The as-cast leaves Language null when the service is not a UcLanguageService.
                walker.Language = languageService as UcLanguageService;
                walker.ErrorHandler = this.ErrorHandler;
                walker.GenerateMethodBodies = methodBodies;

                return walker.Cache(path);
            }
			
			/// <summary>
			/// Checks that two tokens read END and OBJECT, ignoring case through ToUpperInvariant,
			/// and records an Error for each that does not match. With no error handler nothing is
			/// checked. A null token or null text skips only that token's check. The error length
			/// is StopIndex minus StartIndex plus one, so a token spanning indexes 100 to 103 is
			/// marked as 4 characters long.
			/// </summary>
			private void ValidateEndObject(CommonToken end, CommonToken obj)
            {
                var errorHandler = this.ErrorHandler;
                if (errorHandler == null) { return; }
                if (end != null && end.Text != null)
                {
                    // "end", "End" and "END" all pass. Any other text, such as "Ended", is
                    // reported at the token's own line and column.
                    if (end.Text.ToUpperInvariant() != "END")
                    {
                        errorHandler.AddError("Expected 'End'.", end.Line, end.CharPositionInLine, end.StopIndex - end.StartIndex + 1, Microsoft.VisualStudio.Package.Severity.Error, false);
                    }
                }

                if (obj != null && obj.Text != null)
                {
                    if (obj.Text.ToUpperInvariant() != "OBJECT")
                    {
                        errorHandler.AddError("Expected 'Object'.", obj.Line, obj.CharPositionInLine, obj.StopIndex - obj.StartIndex + 1, Microsoft.VisualStudio.Package.Severity.Error, false);
                    }
                }
            }


        /// <summary>
        /// Creates a fresh RecognizerSharedState and delegates to the two-argument constructor.
        /// </summary>
        public UcGrammarParser( ITokenStream input )
    		: this(input, new RecognizerSharedState()) {
        }


    /// <summary>
    /// Each stack holds one scope object per active call of its rule, and the top entry belongs to
    /// the innermost call. classDefinition pushes and pops its own entry, and classHeader writes to
    /// that entry through Peek.
    /// </summary>
    protected readonly ListStack<classDefinition_scope> classDefinition_stack = new ListStack<classDefinition_scope>();
    protected readonly ListStack<varDefinition_scope> varDefinition_stack = new ListStack<varDefinition_scope>();
    protected readonly ListStack<functionLocal_scope> functionLocal_stack = new ListStack<functionLocal_scope>();
    protected readonly ListStack<stateLocal_scope> stateLocal_stack = new ListStack<stateLocal_scope>();
    /// <summary>
    /// The chained assignment stores a new CommonTreeAdaptor in the adaptor field directly and
    /// again through the TreeAdaptor setter. Every rule therefore builds CommonTree nodes unless
    /// TreeAdaptor is replaced later.
    /// </summary>
    public UcGrammarParser( ITokenStream input, RecognizerSharedState state )
    		: base( input, state ) 
        {
    		this.TreeAdaptor = adaptor = new CommonTreeAdaptor();
    }
    /// <summary>
    /// Reads and writes the adaptor field directly with no null check. A new value affects only
    /// nodes created after the assignment.
    /// </summary>
    public ITreeAdaptor TreeAdaptor
    {
        get { return this.adaptor; }
    	set { this.adaptor = value; }
    }
    public override string[] TokenNames { get { return UcGrammarParser.tokenNames; } }
    /// <summary>
    /// Passed to DebugExitRule each time a rule exits.
    /// </summary>
    public override string GrammarFileName { get { return "UcLanguage\\UcGrammar.g"; } }

    #region Rules

	/// <summary>
	/// Matches an optional class definition followed by end of input. The result is a nil-rooted
	/// list holding the class tree and an EOF node. RulePostProcessing collapses a nil root with a
	/// single child to that child, so an empty file yields just the EOF node as the tree.
	/// </summary>
	[GrammarRule("program")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> program()
    {
    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	// The start token is taken before anything is consumed, so token boundaries and any error
    	// node span from here.
    	retval.Start = (CommonToken)input.LT(1);

    	CommonTree root_0 = null;

    	CommonToken EOF2 = null;
    	AstParserRuleReturnScope<CommonTree, CommonToken> classDefinition1 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

    	CommonTree EOF2_tree=null;

    	try {
    	try
    	{
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:237:2: ( ( classDefinition )? EOF )
    		{
    		// A nil root gathers children as a flat list until RulePostProcessing decides the
    		// final shape.
    		root_0 = (CommonTree)adaptor.Nil();

    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:237:11: ( classDefinition )?
    		int alt1=2;
    		try { DebugEnterSubRule(1);
    		int LA1_0 = input.LA(1);

    		// Only '[', 'class' or 'interface' can open a class definition. Any other first token
    		// skips straight to the EOF match, which then fails unless the input is empty.
    		if ( (LA1_0 == LBRACKET || LA1_0 == UK_CLASS || LA1_0 == UK_INTERFACE) )
    		{
    		    alt1 = 1;
    		}
    		} finally { DebugExitSubRule(1); }
    		switch (alt1)
    		{
    			case 1:
    				DebugEnterAlt(1);
    				// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:237:11: classDefinition
    				{
    				DebugLocation(237, 11);
    				PushFollow(Follow._classDefinition_in_program1267);
    				classDefinition1 = classDefinition();
    				PopFollow();
    				// state.failed is set only while backtracking. Returning here leaves retval
    				// without a tree or stop token.
    				if (state.failed) return retval;
    				// Subtrees are attached only when not backtracking, so a speculative parse
    				// builds nothing.
    				if ( (state.backtracking==0) ) adaptor.AddChild(root_0, classDefinition1.Tree);

    				}
    				break;

    		}

    		DebugLocation(237, 29);
    		// Token type -1 is EOF, so any tokens left after the class definition make this match
    		// fail and the catch below reports it.
    		EOF2=(CommonToken)Match(input,-1, Follow._EOF_in_program1270); if (state.failed) return retval;
    		if ( (state.backtracking==0) )
    		{EOF2_tree = (CommonTree)adaptor.Create(EOF2);
    			adaptor.AddChild(root_0, EOF2_tree);
    		}

    		}

    		// LT(-1) is the last consumed token, which gives the rule's stop boundary.
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( state.backtracking == 0 )
    		{
    			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
    		}

    	}
    	catch (RecognitionException e)
    	{
    		// ReportError records the problem, Recover skips tokens to resynchronize, and the
    		// error node then replaces whatever partial tree existed, covering the tokens from
    		// start to the last one consumed.
    		ReportError(e);
    		Recover(input,e);
    		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), e);

    	}
        	DebugLocation(239, 2);
        	} finally { DebugExitRule(GrammarFileName, "program"); }
        	return retval;

    }

	/// <summary>
	/// Matches a class header followed by a class body, registers the type through AddType, and
	/// rewrites the result as an AST_CLASS node whose children are the header and body trees. The
	/// scope pushed on entry is how the name parsed in classHeader reaches AddType here.
	/// </summary>
	[GrammarRule("classDefinition")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> classDefinition()
    {
    	// The scope must be pushed before classHeader runs, because classHeader stores the class
    	// name into the top entry through Peek.
    	classDefinition_stack.Push(new classDefinition_scope(this));
    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	retval.Start = (CommonToken)input.LT(1);

    	CommonTree root_0 = null;

    	AstParserRuleReturnScope<CommonTree, CommonToken> classHeader3 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> classBody4 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		RewriteRuleSubtreeStream stream_classHeader = new RewriteRuleSubtreeStream(adaptor, "rule classHeader");
		RewriteRuleSubtreeStream stream_classBody = new RewriteRuleSubtreeStream(adaptor, "rule classBody");
    	try {
    	try
    	{
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:282:2: ( classHeader classBody -> ^( AST_CLASS classHeader classBody ) )
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:282:4: classHeader classBody
    		{
    		DebugLocation(282, 4);
    		PushFollow(Follow._classHeader_in_classDefinition1285);
    		classHeader3 = classHeader();
    		PopFollow();
    		if (state.failed) return retval;
    		if ( (state.backtracking==0) ) stream_classHeader.Add(classHeader3.Tree);
    		DebugLocation(282, 16);
    		PushFollow(Follow._classBody_in_classDefinition1287);
    		classBody4 = classBody();
    		PopFollow();
    		if (state.failed) return retval;
    		if ( (state.backtracking==0) ) stream_classBody.Add(classBody4.Tree);
    		if ( state.backtracking == 0 ) { DebugLocation(284, 2);
    			 // Runs only when not backtracking, so speculative parses register no types. It
    			 // reads the name classHeader stored, takes the document span from the body's stop
    			 // token and the icon from the header tree, and passes null for either part when
    			 // its result is missing.
    			 AddType(classDefinition_stack.Peek().name, GetDocumentSpan(classBody4 != null ? (CommonToken)classBody4.Stop : null), GetClassIcon(classHeader3 != null ? (CommonTree)classHeader3.Tree : null)); }

    		// AST REWRITE
    		// elements:          classBody, classHeader
    		// rule labels:       retval
    		if ( state.backtracking == 0 ) {
    		retval.Tree = root_0;
    		RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    		// A fresh nil root receives the rewritten tree. The plain concatenation held in root_0
    		// up to this point is not kept.
    		root_0 = (CommonTree)adaptor.Nil();
    		// 285:3: -> ^( AST_CLASS classHeader classBody )
    		{
    			// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:285:6: ^( AST_CLASS classHeader classBody )
    			{
    			CommonTree root_1 = (CommonTree)adaptor.Nil();
    			// The AST_CLASS node takes its position from classHeader's start token. For a
    			// header that opens with '[', that is the bracket, not the class keyword.
    			root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_CLASS, (Antlr.Runtime.IToken)(classHeader3!=null?classHeader3.Start:null)), root_1);
    			// Each stream holds the single tree added above, and this order makes the header
    			// the first child and the body the second.
    			adaptor.AddChild(root_1, stream_classHeader.NextTree());
    			adaptor.AddChild(root_1, stream_classBody.NextTree());

    			adaptor.AddChild(root_0, root_1);
    			}

    		}

    		retval.Tree = root_0;}
    		}

    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( state.backtracking == 0 )
    		{
    			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
    		}

    	}
    	catch (RecognitionException e)
    	{
    		ReportError(e);
    		Recover(input,e);
    		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), e);

    	}
    	finally
    	{
    		// Popping in finally keeps the stack balanced on every exit, including early returns
    		// and recovered errors.
    		classDefinition_stack.Pop();
    	}
        	DebugLocation(286, 1);
        	} finally { DebugExitRule(GrammarFileName, "classDefinition"); }
        	return retval;

    }

	/// <summary>
	/// Matches an optional '[' attribute spec, the class or interface keyword, a name, optional
	/// extends and within clauses, zero or more modifiers, an optional '&lt;' attribute spec and a
	/// closing ';'. The rewrite builds AST_CLASSHEADER from the keyword token with the name,
	/// extends, within, an AST_MOD list and the doc tree. Neither attribute spec nor the semicolon
	/// is placed in the rewritten tree.
	/// </summary>
	[GrammarRule("classHeader")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> classHeader()
    {
    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	retval.Start = (CommonToken)input.LT(1);

    	CommonTree root_0 = null;

    	CommonToken a1 = null;
    	CommonToken cname = null;
    	CommonToken SEMI10 = null;
    	AstParserRuleReturnScope<CommonTree, CommonToken> attribute_spec_new5 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> extends6 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> within7 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> classModifier8 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
    	AstParserRuleReturnScope<CommonTree, CommonToken> attributeSpec9 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		RewriteRuleTokenStream stream_UK_CLASS = new RewriteRuleTokenStream(adaptor, "token UK_CLASS");
		RewriteRuleTokenStream stream_UK_INTERFACE = new RewriteRuleTokenStream(adaptor, "token UK_INTERFACE");
		RewriteRuleTokenStream stream_IDENTIFIER = new RewriteRuleTokenStream(adaptor, "token IDENTIFIER");
		RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor, "token SEMI");
		RewriteRuleSubtreeStream stream_attribute_spec_new = new RewriteRuleSubtreeStream(adaptor, "rule attribute_spec_new");
		RewriteRuleSubtreeStream stream_extends = new RewriteRuleSubtreeStream(adaptor, "rule extends");
		RewriteRuleSubtreeStream stream_within = new RewriteRuleSubtreeStream(adaptor, "rule within");
		RewriteRuleSubtreeStream stream_classModifier = new RewriteRuleSubtreeStream(adaptor, "rule classModifier");
		RewriteRuleSubtreeStream stream_attributeSpec = new RewriteRuleSubtreeStream(adaptor, "rule attributeSpec");
    // Stays at its default when backtracking, because the action that fills it runs only when
    // backtracking is zero.
    ITree doc = default(ITree);
    	try {
    	try
    	{
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:289:2: ( ( attribute_spec_new )? (a1= UK_CLASS |a1= UK_INTERFACE ) (cname= IDENTIFIER |cname= UK_INTERFACE ) ( extends )? ( within )? ( classModifier )* ( attributeSpec )? SEMI -> ^( AST_CLASSHEADER $a1 $cname ( extends )? ( within )? ^( AST_MOD ( classModifier )* ) $doc ) )
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:289:4: ( attribute_spec_new )? (a1= UK_CLASS |a1= UK_INTERFACE ) (cname= IDENTIFIER |cname= UK_INTERFACE ) ( extends )? ( within )? ( classModifier )* ( attributeSpec )? SEMI
    		{
    		DebugLocation(289, 4);
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:289:4: ( attribute_spec_new )?
    		int alt2=2;
    		try { DebugEnterSubRule(2);
    		try { DebugEnterDecision(2, false);
    		int LA2_0 = input.LA(1);

    		// Only '[' starts the leading attribute spec. Anything else goes straight to the
    		// keyword decision.
    		if ( (LA2_0 == LBRACKET) )
    		{
    		    alt2 = 1;
    		}
    		} finally { DebugExitDecision(2); }
    		switch (alt2)
    		{
    			case 1:
    				DebugEnterAlt(1);
    				// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:289:6: attribute_spec_new
    				{
    				DebugLocation(289, 6);
    				PushFollow(Follow._attribute_spec_new_in_classHeader1319);
    				attribute_spec_new5 = attribute_spec_new();
    				PopFollow();
    				if (state.failed) return retval;
    				if ( state.backtracking == 0 ) stream_attribute_spec_new.Add(attribute_spec_new5.Tree);

    				}
    				break;

    		}
    		} finally { DebugExitSubRule(2); }

    		DebugLocation(292, 3);
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:292:3: (a1= UK_CLASS |a1= UK_INTERFACE )
    		int alt3=2;
    		try { DebugEnterSubRule(3);
    		try { DebugEnterDecision(3, false);
    		int LA3_0 = input.LA(1);

    		if ( (LA3_0 == UK_CLASS) )
    		{
    		    alt3 = 1;
    		}
    		else if ( (LA3_0 == UK_INTERFACE) )
    		{
    		    alt3 = 2;
    		}
    		else
    		{
    		    // While backtracking, a missing keyword only marks the attempt as failed.
    		    // Otherwise the NoViableAltException thrown below is caught by this rule's own
    		    // catch.
    		    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    		    NoViableAltException nvae_d3s0 =
    		        new NoViableAltException("", 3, 0, input, 1);

    		    DebugRecognitionException(nvae_d3s0);
    		    throw nvae_d3s0;
    		}
    		} finally { DebugExitDecision(3); }
    		switch (alt3)
    		{
    			case 1:
    				DebugEnterAlt(1);
    				// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:292:5: a1= UK_CLASS
    				{
    				DebugLocation(292, 8);
    				a1=(CommonToken)Match(input,UK_CLASS,Follow._UK_CLASS_in_classHeader1327); if (state.failed) return retval;
    				if ( state.backtracking == 0 ) stream_UK_CLASS.Add(a1);


    				}
    				break;
    			case 2:
    				DebugEnterAlt(2);
    				// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:292:21: a1= UK_INTERFACE
    				{
    				DebugLocation(292, 9);
    				a1=(CommonToken)Match(input,UK_INTERFACE,Follow._UK_INTERFACE_in_classHeader1331); if (state.failed) return retval;
    				if ( state.backtracking == 0 ) stream_UK_INTERFACE.Add(a1);


    				}
    				break;

    		}
    		} finally { DebugExitSubRule(3); }

    		DebugLocation(293, 3);
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:293:3: (cname= IDENTIFIER |cname= UK_INTERFACE )
    		int alt4=2;
    		try { DebugEnterSubRule(4);
    		try { DebugEnterDecision(4, false);
    		int LA4_0 = input.LA(1);

    		if ( (LA4_0 == IDENTIFIER) )
    		{
    		    alt4 = 1;
    		}
    		else if ( (LA4_0 == UK_INTERFACE) )
    		{
    		    // The name may also be the 'interface' keyword token itself, so in "class
    		    // interface" both a1 and cname end up as UK_INTERFACE tokens.
    		    alt4 = 2;
    		}
    		else
    		{
    		    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    		    NoViableAltException nvae_d4s0 =
    		        new NoViableAltException("", 4, 0, input, 1);

    		    DebugRecognitionException(nvae_d4s0);
    		    throw nvae_d4s0;
    		}
    		} finally { DebugExitDecision(4); }
    		switch (alt4)
    		{
    			case 1:
    				DebugEnterAlt(1);
    				// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:293:5: cname= IDENTIFIER
    				{
    				DebugLocation(293, 10);
    				cname=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_classHeader1337); if (state.failed) return retval;
    				if ( state.backtracking == 0 ) stream_IDENTIFIER.Add(cname);


    				}
    				break;
    			case 2:
    				DebugEnterAlt(2);
    				// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:294:5: cname= UK_INTERFACE
    				{
    				cname=(CommonToken)Match(input,UK_INTERFACE,Follow._UK_INTERFACE_in_classHeader1341); if (state.failed) return retval;
    				if ( state.backtracking == 0 ) stream_UK_INTERFACE.Add(cname);

    				}
    				break;

    		}
    		} finally { DebugExitSubRule(4); }

    		if ( state.backtracking == 0 ) { DebugLocation(298, 2);
    			 // This runs right after the name and before extends is consumed. It validates the
    			 // name, stores it in the enclosing classDefinition scope, which requires that
    			 // classDefinition pushed one, and fetches the doc summary for the header.
    			 ValidateClassName(cname);
            			classDefinition_stack.Peek().name=(cname != null ? cname.Text : null); 
            			doc = GetDocCommentSummary(); }
    		DebugLocation(302, 3);
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:302:3: ( extends )?
    		int alt5=2;
    		try { DebugEnterSubRule(5);
    		try { DebugEnterDecision(5, false);
    		int LA5_0 = input.LA(1);

    		if ( (LA5_0 == UK_EXTENDS) )
    		{
    		    alt5 = 1;
    		}
    		} finally { DebugExitDecision(5); }
    		switch (alt5)
    		{
    			case 1:
    				DebugEnterAlt(1);
    				// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:303:4: extends
    				{
    				DebugLocation(303, 17);
    				PushFollow(Follow._extends_in_classHeader1350);
    				extends6 = extends();
    				PopFollow();
    				if (state.failed) return retval;
    				if ( state.backtracking == 0 ) stream_extends.Add(extends6.Tree);

    				}
    				break;

    		}
    		} finally { DebugExitSubRule(5); }

    		DebugLocation(305, 3);
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:305:3: ( within )?
    		int alt6=2;
    		try { DebugEnterSubRule(6);
    		try { DebugEnterDecision(6, false);
    		int LA6_0 = input.LA(1);

    		if ( (LA6_0 == UK_WITHIN) )
    		{
    		    alt6 = 1;
    		}
    		} finally { DebugExitDecision(6); }
    		switch (alt6)
    		{
    			case 1:
    				DebugEnterAlt(1);
    				// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:305:4: within
    				{
    				DebugLocation(305, 4);
    				PushFollow(Follow._within_in_classHeader1355);
    				within7 = within();
    				PopFollow();
    				if (state.failed) return retval;
    				if ( state.backtracking == 0 ) stream_within.Add(within7.Tree);

    				}
    				break;

    		}
    		} finally { DebugExitSubRule(6); }

    		DebugLocation(307, 3);
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:307:3: ( classModifier )*
    		try { DebugEnterSubRule(7);
    		bool loop7 = true;
    		while (loop7)
    		{
    			int alt7=2;
    			try { DebugEnterDecision(7, false);
    			int LA7_0 = input.LA(1);

    			// An identifier or 'native' starts another modifier. The loop repeats until some
    			// other token appears, so zero modifiers is valid.
    			if ( (LA7_0 == IDENTIFIER || LA7_0 == UK_NATIVE) )
    			{
    			    alt7 = 1;
    			}


    			} finally { DebugExitDecision(7); }
    			switch ( alt7 )
    			{
    			case 1:
    				DebugEnterAlt(1);
    				// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:307:4: classModifier
    				{
    				DebugLocation(307, 4);
    				PushFollow(Follow._classModifier_in_classHeader1364);
    				classModifier8 = classModifier();
    				PopFollow();
    				if (state.failed) return retval;
    				if ( state.backtracking == 0 ) stream_classModifier.Add(classModifier8.Tree);

    				}
    				break;

    			default:
    				loop7 = false;
    				break;
    			}
    		}

    		} finally { DebugExitSubRule(7); }

    		DebugLocation(309, 3);
    		// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:309:3: ( attributeSpec )?
    		int alt8=2;
    		try { DebugEnterSubRule(8);
    		try { DebugEnterDecision(8, false);
    		int LA8_0 = input.LA(1);

    		// Only '<' starts the trailing attribute spec.
    		if ( (LA8_0 == LT) )
    		{
    		    alt8 = 1;
    		}
    		} finally { DebugExitDecision(8); }
    		switch (alt8)
    		{
    			case 1:
    				DebugEnterAlt(1);
    				// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:309:4: attributeSpec
    				{
    				DebugLocation(309, 4);
    				PushFollow(Follow._attributeSpec_in_classHeader1369);
    				attributeSpec9 = attributeSpec();
    				PopFollow();
    				if (state.failed) return retval;
    				if ( state.backtracking == 0 ) stream_attributeSpec.Add(attributeSpec9.Tree);

    				}
    				break;

    		}
    		} finally { DebugExitSubRule(8); }

    		DebugLocation(312, 3);
    		// The semicolon is required. If it is missing, Match's error handling applies, and a
    		// thrown RecognitionException reaches the catch below.
    		SEMI10=(CommonToken)Match(input,SEMI,Follow._SEMI_in_classHeader1374); if (state.failed) return retval;
    		if ( state.backtracking == 0 ) stream_SEMI.Add(SEMI10);



    		// AST REWRITE
    		// elements:          within, classModifier, extends, cname
    		// token labels:      cname
    		// rule labels:       retval
    		if ( state.backtracking == 0 ) {
    		retval.Tree = root_0;
    		// The stream is seeded with the name token, so NextNode makes a fresh node from it.
    		// The keyword token a1 is used directly as the header root's token.
    		RewriteRuleTokenStream stream_cname = new RewriteRuleTokenStream(adaptor, "token cname", cname);
    		RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    		root_0 = (CommonTree)adaptor.Nil();
    		// 314:7: -> ^( AST_CLASSHEADER $a1 $cname ( extends )? ( within )? ^( AST_MOD ( classModifier )* ) $doc )
    		{
    			// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:314:10: ^( AST_CLASSHEADER $a1 $cname ( extends )? ( within )? ^( AST_MOD ( classModifier )* ) $doc )
    			{
    			CommonTree root_1 = (CommonTree)adaptor.Nil();
    			// The root has type AST_CLASSHEADER but carries a1's token, so its text is "class"
    			// or "interface". "class Foo extends Bar;" gives children Foo, the extends tree,
    			// an empty AST_MOD and doc.
    			root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_CLASSHEADER, a1), root_1);
    			adaptor.AddChild(root_1, stream_cname.NextNode());
    			// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:314:44: ( extends )?
    			if ( stream_extends.HasNext )
    			{
    				adaptor.AddChild(root_1, stream_extends.NextTree());

    			}
    			// Reset rewinds the optional streams after use. HasNext guards make absent clauses
    			// add nothing.
    			stream_extends.Reset();
    			// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:314:55: ( within )?
    			if ( stream_within.HasNext )
    			{
    				adaptor.AddChild(root_1, stream_within.NextTree());

    			}
    			stream_within.Reset();
    			// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:314:62: ^( AST_MOD ( classModifier )* )
    			{
    			CommonTree root_2 = (CommonTree)adaptor.Nil();
    			// AST_MOD is added even when no modifiers were parsed, so a walker can rely on it
    			// being present in every header.
    			root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_2);
    			// C:\\UnrealScript Projects\\UnrealScript Language Provider 8\\UnrealScriptLanguageProvider8\\UcLanguage\\UcGrammar.g:314:72: ( classModifier )*
    			while ( stream_classModifier.HasNext )
    			{
    				adaptor.AddChild(root_2, stream_classModifier.NextTree());

    			}
    			stream_classModifier.Reset();

    			adaptor.AddChild(root_1, root_2);
    			}
    			// The doc summary is appended last. The adaptor skips a null child, so a header
    			// without a summary just has one child fewer.
    			adaptor.AddChild(root_1, doc);

    			adaptor.AddChild(root_0, root_1);
    			}

    		}

    		retval.Tree = root_0;}
    		}

    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( state.backtracking == 0 )
    		{
    			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
    		}

    	}
    	catch (RecognitionException e)
    	{
    		ReportError(e);
    		Recover(input,e);
    		// Same recovery as in the other rules: the error node spans from the rule's start
    		// token to the last consumed token and replaces any partial header tree.
    		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), e);

    	}
        	DebugLocation(315, 1);
        	} finally { DebugExitRule(GrammarFileName, "classHeader"); }
        	return retval;

    }

	#endregion Rules
}

}

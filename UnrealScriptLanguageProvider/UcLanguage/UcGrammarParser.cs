#pragma warning disable 168, 219
#pragma warning disable 162


using System;
using System.Collections;
using System.Collections.Generic;

using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


using Antlr.Runtime.Tree;
using IToken 			= Antlr.Runtime.IToken;

using Microsoft.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    using Antlr.Runtime.Misc;

    [System.CodeDom.Compiler.GeneratedCode("ANTLR", "3.5.0.2")]
	[System.CLSCompliant(false)]
    public partial class UcGrammarParser : Antlr.VisualStudio.Package.AntlrParser {
        #region GrammarDefinition
        private bool _isPreParse;
        public const int EOF=-1;
        public const int AND=4;
        public const int ANDEQ=5;
        public const int ANYCHAR=6;
        public const int APPROXEQ=7;
        public const int AST_ARGS=8;
        public const int AST_ARRAY=9;
        public const int AST_ARRAY_ADD=10;
        public const int AST_ARRAY_SET=11;
        public const int AST_BLOCK=12;
        public const int AST_BODY=13;
        public const int AST_CALL=14;
        public const int AST_CAST=15;
        public const int AST_CLASS=16;
        public const int AST_CLASSHEADER=17;
        public const int AST_CLASSREF=18;
        public const int AST_CLASSTYPE=19;
        public const int AST_DEFAULTPROPERTIES=20;
        public const int AST_DYNARRAY=21;
        public const int AST_EMPTY=22;
        public const int AST_ENUMMEMBER=23;
        public const int AST_ENUMREF=24;
        public const int AST_EXPR=25;
        public const int AST_FINAL=26;
        public const int AST_FUNC=27;
        public const int AST_INDEX=28;
        public const int AST_LABEL=29;
        public const int AST_MEMBER=30;
        public const int AST_MEMBERS=31;
        public const int AST_MISSING=32;
        public const int AST_MOD=33;
        public const int AST_NAME=34;
        public const int AST_NAMED_OBJECT=35;
        public const int AST_OBJECTREF=36;
        public const int AST_OPERATOR=37;
        public const int AST_PARAM=38;
        public const int AST_PARAMS=39;
        public const int AST_POSTDEC=40;
        public const int AST_POSTINC=41;
        public const int AST_PREDEC=42;
        public const int AST_PREINC=43;
        public const int AST_PROPERTY=44;
        public const int AST_PROPERTYLIST=45;
        public const int AST_PROPERTY_OP=46;
        public const int AST_PROTECTED=47;
        public const int AST_QID=48;
        public const int AST_RET=49;
        public const int AST_SPECIAL=50;
        public const int AST_TERNARY=51;
        public const int AST_THEN=52;
        public const int AST_TYPE=53;
        public const int ATSIGN=54;
        public const int BACKSLASH=55;
        public const int BITAND=56;
        public const int BITOR=57;
        public const int BITXOR=58;
        public const int CAT2EQ=59;
        public const int CATEQ=60;
        public const int COLON=61;
        public const int COMMA=62;
        public const int COMMENT=63;
        public const int CPP_DIRECTIVE=64;
        public const int DCARET=65;
        public const int DEC=66;
        public const int DIGIT=67;
        public const int DIGIT_SEQUENCE=68;
        public const int DIRECTIVE=69;
        public const int DIVEQ=70;
        public const int DIVIDE=71;
        public const int DOC_COMMENT=72;
        public const int DOLLAR=73;
        public const int DOT=74;
        public const int EQ=75;
        public const int EQEQ=76;
        public const int EXPONENT_PART=77;
        public const int FLOATING_SUFFIX=78;
        public const int GE=79;
        public const int GT=80;
        public const int HEXDIGIT=81;
        public const int IDENTIFIER=82;
        public const int INC=83;
        public const int INCLUDE_PATH=84;
        public const int INTEGER=85;
        public const int LBRACE=86;
        public const int LBRACKET=87;
        public const int LE=88;
        public const int LETTER=89;
        public const int LINE_COMMENT=90;
        public const int LINE_CONTINUATION=91;
        public const int LPAREN=92;
        public const int LSHIFT=93;
        public const int LSHIFTEQ=94;
        public const int LT=95;
        public const int MINUS=96;
        public const int MINUSEQ=97;
        public const int MOD=98;
        public const int MODEQ=99;
        public const int NEQ=100;
        public const int NEWLINE=101;
        public const int NOT=102;
        public const int NUMBER=103;
        public const int OR=104;
        public const int OREQ=105;
        public const int PLUS=106;
        public const int PLUSEQ=107;
        public const int POWER=108;
        public const int QUES=109;
        public const int RBRACE=110;
        public const int RBRACKET=111;
        public const int REAL=112;
        public const int RPAREN=113;
        public const int RRSHIFT=114;
        public const int RSHIFT=115;
        public const int RSHIFTEQ=116;
        public const int SEMI=117;
        public const int SIGN=118;
        public const int SQUOTE=119;
        public const int STRING=120;
        public const int TILDE=121;
        public const int TIMES=122;
        public const int TIMESEQ=123;
        public const int UK_ARRAY=124;
        public const int UK_BOOL=125;
        public const int UK_BYTE=126;
        public const int UK_CASE=127;
        public const int UK_CLASS=128;
        public const int UK_CLOCKWISEFROM=129;
        public const int UK_COERCE=130;
        public const int UK_CONST=131;
        public const int UK_CROSS=132;
        public const int UK_DEFAULT=133;
        public const int UK_DEFAULTPROPERTIES=134;
        public const int UK_DELEGATE=135;
        public const int UK_DO=136;
        public const int UK_DOT=137;
        public const int UK_ELSE=138;
        public const int UK_ENUM=139;
        public const int UK_EVENT=140;
        public const int UK_EXTENDS=141;
        public const int UK_FALSE=142;
        public const int UK_FILTEREDITORONLY=143;
        public const int UK_FLOAT=144;
        public const int UK_FOR=145;
        public const int UK_FOREACH=146;
        public const int UK_FUNCTION=147;
        public const int UK_GOTO=148;
        public const int UK_IF=149;
        public const int UK_IGNORES=150;
        public const int UK_INT=151;
        public const int UK_INTERFACE=152;
        public const int UK_LOCAL=153;
        public const int UK_NAME=154;
        public const int UK_NATIVE=155;
        public const int UK_NEW=156;
        public const int UK_NONE=157;
        public const int UK_OPERATOR=158;
        public const int UK_POSTOPERATOR=159;
        public const int UK_PREOPERATOR=160;
        public const int UK_PRIVATE=161;
        public const int UK_REPLICATION=162;
        public const int UK_RETURN=163;
        public const int UK_STATE=164;
        public const int UK_STATIC=165;
        public const int UK_STRING=166;
        public const int UK_STRUCT=167;
        public const int UK_STRUCTDEFAULTPROPERTIES=168;
        public const int UK_SWITCH=169;
        public const int UK_TRUE=170;
        public const int UK_UNTIL=171;
        public const int UK_VAR=172;
        public const int UK_WHILE=173;
        public const int UK_WITHIN=174;
        public const int USCORE=175;
        public const int WS=176;
        public const int XOREQ=177;

        private Antlr.Runtime.Tree.ITreeAdaptor adaptor;
        private DFA19 dfa19;
		private DFA34 dfa34;
		private DFA123 dfa123;
		private DFA124 dfa124;
		private DFA160 dfa160;

        static readonly Antlr.Runtime.Expressions.PrecedenceTreeCreator precedence = new Antlr.Runtime.Expressions.PrecedenceTreeCreator(new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.RightToLeft, new Antlr.Runtime.Expressions.BinaryOperator(EQ), new Antlr.Runtime.Expressions.BinaryOperator(PLUSEQ), new Antlr.Runtime.Expressions.BinaryOperator(MINUSEQ), new Antlr.Runtime.Expressions.BinaryOperator(TIMESEQ), new Antlr.Runtime.Expressions.BinaryOperator(DIVEQ), new Antlr.Runtime.Expressions.BinaryOperator(MODEQ), new Antlr.Runtime.Expressions.BinaryOperator(ANDEQ), new Antlr.Runtime.Expressions.BinaryOperator(XOREQ), new Antlr.Runtime.Expressions.BinaryOperator(OREQ), new Antlr.Runtime.Expressions.BinaryOperator(LSHIFTEQ), new Antlr.Runtime.Expressions.BinaryOperator(RSHIFTEQ), new Antlr.Runtime.Expressions.BinaryOperator(CATEQ), new Antlr.Runtime.Expressions.BinaryOperator(CAT2EQ)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.RightToLeft, new Antlr.Runtime.Expressions.TernaryOperator(QUES, COLON, AST_TERNARY)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(DOLLAR), new Antlr.Runtime.Expressions.BinaryOperator(ATSIGN)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(OR)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(AND)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(BITOR)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(BITXOR), new Antlr.Runtime.Expressions.BinaryOperator(DCARET)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(BITAND)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(EQEQ), new Antlr.Runtime.Expressions.BinaryOperator(APPROXEQ), new Antlr.Runtime.Expressions.BinaryOperator(NEQ)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(LT), new Antlr.Runtime.Expressions.BinaryOperator(LE), new Antlr.Runtime.Expressions.BinaryOperator(GT), new Antlr.Runtime.Expressions.BinaryOperator(GE)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(LSHIFT), new Antlr.Runtime.Expressions.BinaryOperator(RSHIFT), new Antlr.Runtime.Expressions.BinaryOperator(RRSHIFT)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(PLUS), new Antlr.Runtime.Expressions.BinaryOperator(MINUS)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(TIMES), new Antlr.Runtime.Expressions.BinaryOperator(DIVIDE), new Antlr.Runtime.Expressions.BinaryOperator(MOD)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.BinaryOperator(UK_DOT), new Antlr.Runtime.Expressions.BinaryOperator(UK_CROSS), new Antlr.Runtime.Expressions.BinaryOperator(UK_CLOCKWISEFROM), new Antlr.Runtime.Expressions.BinaryOperator(POWER)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.RightToLeft, new Antlr.Runtime.Expressions.UnaryOperator(INC, Antlr.Runtime.Expressions.UnaryOperatorType.Prefix, AST_PREINC), new Antlr.Runtime.Expressions.UnaryOperator(DEC, Antlr.Runtime.Expressions.UnaryOperatorType.Prefix, AST_PREDEC), new Antlr.Runtime.Expressions.UnaryOperator(PLUS, Antlr.Runtime.Expressions.UnaryOperatorType.Prefix), new Antlr.Runtime.Expressions.UnaryOperator(MINUS, Antlr.Runtime.Expressions.UnaryOperatorType.Prefix), new Antlr.Runtime.Expressions.UnaryOperator(NOT, Antlr.Runtime.Expressions.UnaryOperatorType.Prefix), new Antlr.Runtime.Expressions.UnaryOperator(TILDE, Antlr.Runtime.Expressions.UnaryOperatorType.Prefix)), new Antlr.Runtime.Expressions.OperatorGroup(Antlr.Runtime.Expressions.OperatorAssociativity.LeftToRight, new Antlr.Runtime.Expressions.UnaryOperator(INC, Antlr.Runtime.Expressions.UnaryOperatorType.Postfix, AST_POSTINC), new Antlr.Runtime.Expressions.UnaryOperator(DEC, Antlr.Runtime.Expressions.UnaryOperatorType.Postfix, AST_POSTDEC)));
        
		internal static readonly string[] tokenNames = new string[] 
        {
            "<invalid>", 
            "<EOR>", 
            "<DOWN>", 
            "<UP>", 
            "AND", 
            "ANDEQ", 
            "ANYCHAR", 
            "APPROXEQ", 
            "AST_ARGS", 
            "AST_ARRAY", 
            "AST_ARRAY_ADD", 
            "AST_ARRAY_SET", 
            "AST_BLOCK", 
            "AST_BODY", 
            "AST_CALL", 
            "AST_CAST", 
            "AST_CLASS", 
            "AST_CLASSHEADER", 
            "AST_CLASSREF", 
            "AST_CLASSTYPE", 
            "AST_DEFAULTPROPERTIES", 
            "AST_DYNARRAY", 
            "AST_EMPTY", 
            "AST_ENUMMEMBER", 
            "AST_ENUMREF", 
            "AST_EXPR", 
            "AST_FINAL", 
            "AST_FUNC", 
            "AST_INDEX", 
            "AST_LABEL", 
            "AST_MEMBER", 
            "AST_MEMBERS", 
            "AST_MISSING", 
            "AST_MOD", 
            "AST_NAME", 
            "AST_NAMED_OBJECT", 
            "AST_OBJECTREF", 
            "AST_OPERATOR", 
            "AST_PARAM", 
            "AST_PARAMS", 
            "AST_POSTDEC", 
            "AST_POSTINC", 
            "AST_PREDEC", 
            "AST_PREINC", 
            "AST_PROPERTY", 
            "AST_PROPERTYLIST", 
            "AST_PROPERTY_OP", 
            "AST_PROTECTED", 
            "AST_QID", 
            "AST_RET", 
            "AST_SPECIAL", 
            "AST_TERNARY", 
            "AST_THEN", 
            "AST_TYPE", 
            "ATSIGN", 
            "BACKSLASH", 
            "BITAND", 
            "BITOR", 
            "BITXOR", 
            "CAT2EQ", 
            "CATEQ", 
            "COLON", 
            "COMMA", 
            "COMMENT", 
            "CPP_DIRECTIVE", 
            "DCARET", 
            "DEC", 
            "DIGIT", 
            "DIGIT_SEQUENCE", 
            "DIRECTIVE", 
            "DIVEQ", 
            "DIVIDE", 
            "DOC_COMMENT", 
            "DOLLAR", 
            "DOT", 
            "EQ", 
            "EQEQ", 
            "EXPONENT_PART", 
            "FLOATING_SUFFIX", 
            "GE", 
            "GT", 
            "HEXDIGIT", 
            "IDENTIFIER", 
            "INC", 
            "INCLUDE_PATH", 
            "INTEGER", 
            "LBRACE", 
            "LBRACKET", 
            "LE", 
            "LETTER", 
            "LINE_COMMENT", 
            "LINE_CONTINUATION", 
            "LPAREN", 
            "LSHIFT", 
            "LSHIFTEQ", 
            "LT", 
            "MINUS", 
            "MINUSEQ", 
            "MOD", 
            "MODEQ", 
            "NEQ", 
            "NEWLINE", 
            "NOT", 
            "NUMBER", 
            "OR", 
            "OREQ", 
            "PLUS", 
            "PLUSEQ", 
            "POWER", 
            "QUES", 
            "RBRACE", 
            "RBRACKET", 
            "REAL", 
            "RPAREN", 
            "RRSHIFT", 
            "RSHIFT", 
            "RSHIFTEQ", 
            "SEMI", 
            "SIGN", 
            "SQUOTE", 
            "STRING", 
            "TILDE", 
            "TIMES", 
            "TIMESEQ", 
            "UK_ARRAY", 
            "UK_BOOL", 
            "UK_BYTE", 
            "UK_CASE", 
            "UK_CLASS", 
            "UK_CLOCKWISEFROM", 
            "UK_COERCE", 
            "UK_CONST", 
            "UK_CROSS", 
            "UK_DEFAULT", 
            "UK_DEFAULTPROPERTIES", 
            "UK_DELEGATE", 
            "UK_DO", 
            "UK_DOT", 
            "UK_ELSE", 
            "UK_ENUM", 
            "UK_EVENT", 
            "UK_EXTENDS", 
            "UK_FALSE", 
            "UK_FILTEREDITORONLY", 
            "UK_FLOAT", 
            "UK_FOR", 
            "UK_FOREACH", 
            "UK_FUNCTION", 
            "UK_GOTO", 
            "UK_IF", 
            "UK_IGNORES", 
            "UK_INT", 
            "UK_INTERFACE", 
            "UK_LOCAL", 
            "UK_NAME", 
            "UK_NATIVE", 
            "UK_NEW", 
            "UK_NONE", 
            "UK_OPERATOR", 
            "UK_POSTOPERATOR", 
            "UK_PREOPERATOR", 
            "UK_PRIVATE", 
            "UK_REPLICATION", 
            "UK_RETURN", 
            "UK_STATE", 
            "UK_STATIC", 
            "UK_STRING", 
            "UK_STRUCT", 
            "UK_STRUCTDEFAULTPROPERTIES", 
            "UK_SWITCH", 
            "UK_TRUE", 
            "UK_UNTIL", 
            "UK_VAR", 
            "UK_WHILE", 
            "UK_WITHIN", 
            "USCORE", 
            "WS", 
            "XOREQ"
        };
        #endregion


	    #region Constructors
        public UcGrammarParser(ITokenStream input, Antlr.VisualStudio.Package.IAntlrErrorHandler errorHandler)
            : this(input)
        {
            this.ErrorHandler = errorHandler;
        }

        private ITree CreatePrecedenceTree(List<BaseTree> expressions)
        {
            return precedence.BuildExpressionTree(TreeAdaptor, expressions);
        }

        #endregion


        #region Properties
        public new UcLanguageService Language { get { return (UcLanguageService)base.Language; } }
        public bool IsPreParse {
            get { return _isPreParse; }
            set { _isPreParse = value; }
        }

        private void ValidateClassName(IToken token) {
            if (ErrorHandler == null || Request == null || Request.FileName == null)
                return;
            string fileName = System.IO.Path.GetFileNameWithoutExtension(Request.FileName);
            if (string.IsNullOrEmpty(fileName))
                return;
            var str = token.Text;
            if (string.IsNullOrEmpty(str))
                return;
            if (!fileName.Equals(str, StringComparison.OrdinalIgnoreCase))
                ErrorHandler.AddError(string.Format("Class name '{0}' does not match the filename '{1}'.", str, fileName), token.Line, token.CharPositionInLine, str.Length, Severity.Error, false);
        }

        private static Antlr.VisualStudio.Package.IconImageIndex GetClassIcon(CommonTree tree)
        {
            if (tree == null || tree.Token == null)
                return Antlr.VisualStudio.Package.IconImageIndex.Error;
            switch (tree.Token.Text.ToLowerInvariant()) {
                case "class":
                    return Antlr.VisualStudio.Package.IconImageIndex.Class;
                case "interface":
                    return Antlr.VisualStudio.Package.IconImageIndex.Interface;
                default:
                    return Antlr.VisualStudio.Package.IconImageIndex.Error;
            }
        }

        private List<IToken> GetVariableNameScope()
        {
            if (varDefinition_stack.Count > 0)
                return varDefinition_stack.Peek().varnames;
            if (functionLocal_stack.Count > 0)
                return functionLocal_stack.Peek().locals;
            if (stateLocal_stack.Count > 0)
                return stateLocal_stack.Peek().locals;
            ErrorHandler.AddError("attempted to access variable scope out of context", 0, 0, 0, Severity.Error, false);
            return new List<IToken>();
        }

        private object RewriteVarTypeDefinitions(List<CommonTree> types)
        {
            if (types == null || types.Count == 0)
                return null;
            object td = TreeAdaptor.Nil();
            foreach (var type in types)
                TreeAdaptor.AddChild(td, type);
            return td;
        }

        private static void UnwrapQids(IList<CommonTree> modifiers)
        {
            for (int i = 0; i < modifiers.Count; i++) {
                var modifier = modifiers[i];
                if (modifier == null || modifier.Type != AST_QID || modifier.Children.Count != 1)
                    continue;
                modifiers[i] = modifier.Children[0] as CommonTree;
            }
        }

        private static bool IsVarName(int tokenType)
        {
            switch (tokenType) {
                case IDENTIFIER:
                case UK_CLASS:
                case UK_CONST:
                case UK_CROSS:
                case UK_DEFAULT:
                case UK_DELEGATE:
                case UK_DOT:
                case UK_EVENT:
                case UK_FUNCTION:
                case UK_GOTO:
                case UK_INTERFACE:
                case UK_NAME:
                case UK_PRIVATE:
                case UK_STATE:
                case UK_STRING:
                case UK_SWITCH:
                    return true;
                default:
                    return false;
            }
        }

        private void ProcessVarModifiers(IList<CommonTree> modifiers, out CommonTree type, out CommonTree name)
        {
            // DP: Hack because the grammar isn't fully context aware; assume the last token that isn't a modifier is the var name
            type = null;
            name = null;
            int nextTokenType = input.LA(1);
            bool hasName = true;
            bool hasType = true;
            if (nextTokenType == UK_ENUM || nextTokenType == UK_STRUCT) {
                hasName = false;
                hasType = false;
            } else if (nextTokenType == UK_FUNCTION )
            {
                hasName = false;
                hasType = !IsVarName(input.LA(2));
            }
            if (modifiers == null) {
                if (hasName | hasType)
                    throw new RecognitionException(input);
                return;
            }

            UnwrapQids(modifiers);

            // Typedef modifiers may be empty and var/struct vardecls will be before any braces
            for (int i = modifiers.Count - 1; i >= 0; i--) {
                if (modifiers[i] == null)
                    modifiers.RemoveAt(i);
            }

            if ((hasName | hasType) && modifiers.Count > 0) {
                // Skip braces
                while (modifiers.Count > 0) {
                    var last = modifiers[modifiers.Count - 1];
                    if (last == null || last.Token.Type != LBRACE)
                        break;
                    modifiers.RemoveAt(modifiers.Count - 1);
                }
                if (hasName && modifiers.Count > 0) {
                    name = modifiers[modifiers.Count - 1];
                    if (name != null)
                        modifiers.RemoveAt(modifiers.Count - 1);
                }
                if (hasType && modifiers.Count > 0) {
                    type = modifiers[modifiers.Count - 1];
                    if (type != null)
                        modifiers.RemoveAt(modifiers.Count - 1);
                }
            }

            if (hasName && name == null) {
                throw new RecognitionException(input);
            }
            if (hasType && type == null) {
                throw new RecognitionException(input);
            }

            for (int i = 0; i < modifiers.Count; i++) {
                var modifier = modifiers[i];
                if (modifier == null)
                    continue;

                if (!IsVarModifier(modifier.Token)) {
                    var err = string.Format("Unknown var modifier '{0}'.", modifier.Token.Text);
                    int line = modifier.Token.Line;
                    int col = modifier.Token.CharPositionInLine;
                    int tokLen = modifier.Token.Text.Length;
                    ErrorHandler.AddError(err, line, col, tokLen, Severity.Error, false);
                }

                if (modifier.Token.Type == IDENTIFIER) {
                    // Hack: Handle "protected" somewhere else.
                    var typeStr = modifier.Token.Text.ToLowerInvariant();
                    switch (typeStr) {
                        case "protected":
                            modifiers[i] = (CommonTree)TreeAdaptor.Create(AST_PROTECTED, modifier.Token);
                            break;
                    }
                }
            }
        }

        private void ProcessStructModifiers(IList<CommonTree> modifiers)
        {
            if (modifiers == null)
                return;

            UnwrapQids(modifiers);

            for (int i = 0; i < modifiers.Count; i++) {
                var modifier = modifiers[i];
                if (modifier != null && !IsStructModifier(modifier.Token)) {
                    var err = string.Format("Unknown struct modifier '{0}'.", modifier.Token.Text);
                    int line = modifier.Token.Line;
                    int col = modifier.Token.CharPositionInLine;
                    int tokLen = modifier.Token.Text.Length;
                    ErrorHandler.AddError(err, line, col, tokLen, Severity.Error, false);
                }
            }
        }

        private void ProcessStateModifiers(IList<CommonTree> leadingModifiers, ref List<CommonTree> modifiers)
        {
            if (leadingModifiers != null && leadingModifiers.Count > 0) {
                modifiers = modifiers ?? new List<CommonTree>();

                for (int i = leadingModifiers.Count - 1; i >= 0; i--)
                    modifiers.Insert(0, leadingModifiers[i]);
            }

            if (modifiers == null)
                return;

            UnwrapQids(modifiers);

            for (int i = 0; i < modifiers.Count; i++) {
                var modifier = modifiers[i];
                if (modifier != null && !IsStateModifier(modifier.Token)) {
                    var err = string.Format("Unknown state modifier '{0}'.", modifier.Token.Text);
                    int line = modifier.Token.Line;
                    int col = modifier.Token.CharPositionInLine;
                    int tokLen = modifier.Token.Text.Length;
                    ErrorHandler.AddError(err, line, col, tokLen, Severity.Error, false);
                }
            }
        }

        #endregion
    }

}

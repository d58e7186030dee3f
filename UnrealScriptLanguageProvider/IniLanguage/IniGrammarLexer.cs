using System;
using System.CodeDom.Compiler;
using System.Linq;
using Antlr.Runtime;

namespace VelraVik.UnrealScriptLanguageProvider.IniLanguage 
{

[GeneratedCode("ANTLR", "3.5.0.2")]
[CLSCompliant(false)]
public class IniGrammarLexer : Antlr.VisualStudio.Package.AntlrLexer {
    /// <summary>
    /// Line at which the current call to GetNext started
    /// </summary>
    private int _startLine;

    public const int EOF = -1;
    public const int ANYCHAR = 4;
    public const int COMMENT = 5;
    public const int DIGIT = 6;
    public const int DOT = 7;
    public const int EQ = 8;
    public const int IDENTIFIER = 9;
    public const int LBRACKET = 10;
    public const int LETTER = 11;
    public const int NEWLINE = 12;
    public const int RBRACKET = 13;
    public const int SCHAR = 14;
    public const int STRING_CONSTANT = 15;
    public const int WS = 16;
    public const int T__17 = 17;
    public const int T__18 = 18;
    public const int T__19 = 19;
    public const int T__20 = 20;
    public const int T__21 = 21;

    [Flags]
    public enum StateFlags 
    {
        LineScanning = 1,
        InHeader = 2
    }

    private static readonly int CommentTokenType = IniGrammarParser.tokenNames.ToList().IndexOf("COMMENT");

    public IniGrammarLexer(ICharStream text, Antlr.VisualStudio.Package.IAntlrErrorHandler errorHandler)
        : this(text)
    {
        ErrorHandler = errorHandler;
    }

    public override string[] TokenNames
    {
        get { return IniGrammarParser.tokenNames; }
    }

    private bool GetFlag(int bitfield, StateFlags flag) 
    {
        return (bitfield & (int)flag) == (int)flag;
    }

    private int SetFlag(int bitfield, StateFlags flag, bool value) 
    {
        bitfield &= ~(int)flag;
        if (value) 
        {
            bitfield |= (int)flag;
        }
        return bitfield;
    }

    private bool InHeader 
    {
        get 
        {
            return GetFlag(ScannerState, StateFlags.InHeader);
        }
        set 
        {
            // When scanning lines, only set this flag on the first line
            if (LineScanning && Line > _startLine) 
                return;
            ScannerState = SetFlag(ScannerState, StateFlags.InHeader, value);
        }
    }

    private bool LineScanning 
    {
        get 
        {
            return GetFlag(ScannerState, StateFlags.LineScanning);
        }
    }

    public override int GetNext(out int start, out int end) {
        _startLine = Line;
        return base.GetNext(out start, out end);
    }

    public IniGrammarLexer() 
    {
    }
    public IniGrammarLexer(ICharStream input) 
    	: this(input, new RecognizerSharedState())
    {
    }
    public IniGrammarLexer(ICharStream input, RecognizerSharedState state) 
    	: base(input, state)
    {
    }
    public override string GrammarFileName
    {
        get { return "IniLanguage\\IniGrammar.g3";} 
    }


    // $ANTLR start "DOT"
    [GrammarRule("DOT")]
    private void mDOT() 
    {
    		try 
            {
    	    Match('.'); if (state.failed) return ;

            state.type = DOT;
            state.channel = TokenChannels.Default;
            }
        finally 
        {
        }
    }
    // $ANTLR end "DOT"

    // $ANTLR start "EQ"
    [GrammarRule("EQ")]
    private void mEQ() 
    {
    		try 
            {
    	    Match('='); if (state.failed) return ;

            state.type = EQ;
            state.channel = TokenChannels.Default;
            }
        finally 
        {
        }
    }
    // $ANTLR end "EQ"

    // $ANTLR start "T__17"
    [GrammarRule("T__17")]
    private void mT__17() 
    {
    		try 
            {
            int _type = T__17;
    		int _channel = TokenChannels.Default;

            Match('!'); if (state.failed) return ;


            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "T__17"

    // $ANTLR start "T__18"
    [GrammarRule("T__18")]
    private void mT__18() 
    {
    		try 
            {
            int _type = T__18;
    		int _channel = TokenChannels.Default;

            Match('&'); if (state.failed) return ;


            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "T__18"

    // $ANTLR start "T__19"
    [GrammarRule("T__19")]
    private void mT__19() 
    {
    		try 
            {
            int _type = T__19;
    		int _channel = TokenChannels.Default;

            Match('+'); if (state.failed) return ;


            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "T__19"

    // $ANTLR start "T__20"
    [GrammarRule("T__20")]
    private void mT__20() 
    {
    		try 
            {
            int _type = T__20;
    		int _channel = TokenChannels.Default;

            Match('-'); if (state.failed) return ;


            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "T__20"

    // $ANTLR start "T__21"
    [GrammarRule("T__21")]
    private void mT__21() 
    {
    		try 
            {
            int _type = T__21;
    		int _channel = TokenChannels.Default;

            Match('/'); if (state.failed) return ;


            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "T__21"

    // $ANTLR start "LBRACKET"
    [GrammarRule("LBRACKET")]
    private void mLBRACKET() 
    {
    		try 
            {
            int _type = LBRACKET;
    		int _channel = TokenChannels.Default;

            Match('['); if (state.failed) return ;

            // Line scanning should treat only properly-formatted headers as tokens
            if (state.backtracking == 0 && CharPositionInLine == 1)
                InHeader = true;

            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "LBRACKET"

    // $ANTLR start "RBRACKET"
    [GrammarRule("RBRACKET")]
    private void mRBRACKET() 
    {
    		try 
            {
            int _type = RBRACKET;
    		int _channel = TokenChannels.Default;

            Match(']'); if (state.failed) return ;

    		if (state.backtracking == 0)
    		    InHeader = false;


            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "RBRACKET"

    // $ANTLR start "LETTER"
    [GrammarRule("LETTER")]
    private void mLETTER() 
    {
    		try 
            {
            if ( (input.LA(1) >= 'A' && input.LA(1) <= 'Z') || (input.LA(1) >= 'a' && input.LA(1) <= 'z') ) 
            {
                input.Consume();
            state.failed = false;
            }
            else 
            {
                if (state.backtracking > 0) {state.failed = true; return ;}
                MismatchedSetException mse = new MismatchedSetException(null,input);
                Recover(mse);
                throw mse;
            }


            }
        finally 
        {
        }
    }
    // $ANTLR end "LETTER"

    // $ANTLR start "DIGIT"
    [GrammarRule("DIGIT")]
    private void mDIGIT() 
    {
    		try 
            {
            if ( (input.LA(1) >= '0' && input.LA(1) <= '9') ) 
            {
                input.Consume();
            state.failed = false;
            }
            else 
            {
                if (state.backtracking > 0) {state.failed = true; return ;}
                MismatchedSetException mse = new MismatchedSetException(null,input);
                Recover(mse);
                throw mse;
            }


            }
        finally 
        {
        }
    }
    // $ANTLR end "DIGIT"

    // $ANTLR start "COMMENT"
    [GrammarRule("COMMENT")]
    private void mCOMMENT() 
    {
    		try 
            {
            int _type = COMMENT;
    		int _channel = TokenChannels.Default;

            Match(';'); if (state.failed) return ;

            // \u0000-\u0009\u000B\u000C\u000E-\uFFFF
            {
            do 
            {
                int alt2 = 2;
                try 
                {
                int LA2_0 = input.LA(1);
                if ( ((LA2_0 >= '\u0000' && LA2_0 <= '\t') || (LA2_0 >= '\u000B' && LA2_0 <= '\u000C') || (LA2_0 >= '\u000E' && LA2_0 <= '\uFFFF')) )
                {
                    alt2 = 1;
                }

                }

                finally 
                {
                }
                switch ( alt2 ) 
            	{
            		case 1 :
            			// \u0000-\u0009\u000B\u000C\u000E-\uFFFF
            			{
            			    input.Consume();
            			state.failed = false;
            			}
            			break;

            		default:
            		    goto loop2;
                }
            } while (true);

            loop2:
            	;	// Stops C# compiler whinging that label 'loop2' has no statements
            }

    		if (state.backtracking == 0)
            {
                _channel = TokenChannels.Hidden;
            }

            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "COMMENT"

    // $ANTLR start "IDENTIFIER"
    [GrammarRule("IDENTIFIER")]
    private void mIDENTIFIER() 
    {
    		try 
            {
            int _type = IDENTIFIER;
    		int _channel = TokenChannels.Default;

            {
            int cnt4 = 0;
            do 
            {
                int alt4 = 2;
                try 
                {
                int LA4_0 = input.LA(1);
                if ( ((LA4_0 >= '-' && LA4_0 <= '.') || (LA4_0 >= '0' && LA4_0 <= '9') || (LA4_0 >= 'A' && LA4_0 <= 'Z') || LA4_0 == '_' || (LA4_0 >= 'a' && LA4_0 <= 'z')) )
                {
                    alt4 = 1;
                }

                }

                finally 
                {
                }
                switch (alt4) 
            	{
            		case 1 :
            			{
            			    input.Consume();
            			state.failed = false;
            			}
            			break;

            		default:
            			if ( cnt4 >= 1 ) goto loop4;
            			if (state.backtracking > 0) {state.failed = true; return ;}
                            EarlyExitException eee4 = new EarlyExitException(2, input);
                            throw eee4;
                    }
                    cnt4++;
            } while (true);

            loop4:
            	;	// Stops C# compiler whinging that label 'loop4' has no statements

            }


            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "IDENTIFIER"

    // $ANTLR start "STRING_CONSTANT"
    [GrammarRule("STRING_CONSTANT")]
    private void mSTRING_CONSTANT() 
    {
    		try 
            {
            int _type = STRING_CONSTANT;
    		int _channel = TokenChannels.Default;

            Match('\"'); if (state.failed) return ;


            {
            do 
            {
                int alt5 = 2;
                try 
                {
                int LA5_0 = input.LA(1);
                if ( ((LA5_0 >= '\u0000' && LA5_0 <= '!') || (LA5_0 >= '#' && LA5_0 <= '\uFFFF')) )
                {
                    alt5 = 1;
                }

                }

                finally 
                {
                }
                switch ( alt5 ) 
            	{
            		case 1 :
            			{
            			    mSCHAR(); 

            			if (state.failed) return ;
            			}
            			break;

            		default:
            		    goto loop5;
                }
            } while (true);

            loop5:
            	;	// Stops C# compiler whinging that label 'loop5' has no statements

            Match('\"'); if (state.failed) return ;

            }


            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "STRING_CONSTANT"

    // $ANTLR start "SCHAR"
    [GrammarRule("SCHAR")]
    private void mSCHAR() 
    {
    		try 
            {
            int alt6 = 2;
            try 
            {
            int LA6_0 = input.LA(1);
            if ( (LA6_0 == '\\') )
            {
                alt6 = 1;
            }
            else if ( ((LA6_0 >= '\u0000' && LA6_0 <= '!') || (LA6_0 >= '#' && LA6_0 <= '[') || (LA6_0 >= ']' && LA6_0 <= '\uFFFF')) )
            {
                alt6 = 2;
            }
            else 
            {
                if (state.backtracking > 0) {state.failed = true; return ;}
                NoViableAltException nvae = new NoViableAltException("", 4, 0, input, 1);

                throw nvae;
            }
            }

            finally 
            {
            }
            switch (alt6) 
            {
                case 1 :
                    {
                    Match('\\'); if (state.failed) return ;

                    MatchAny(); if (state.failed) return ;

                    }
                    break;
                case 2 :
                    {
                        input.Consume();
                    state.failed = false;
                    }
                    break;

            }
            }
        finally 
        {
        }
    }
    // $ANTLR end "SCHAR"

    // $ANTLR start "WS"
    [GrammarRule("WS")]
    private void mWS() 
    {
    		try 
            {
            int _type = WS;
    		int _channel = TokenChannels.Default;

            {
            int cnt7 = 0;
            do 
            {
                int alt7 = 2;
                try 
                {
                int LA7_0 = input.LA(1);
                if ( (LA7_0 == '\t' || LA7_0 == ' ') )
                {
                    alt7 = 1;
                }

                }

                finally 
                {
                }
                switch (alt7) 
            	{
            		case 1 :
            			{
            			    input.Consume();
            			state.failed = false;
            			}
            			break;

            		default:
            			if ( cnt7 >= 1 ) goto loop7;
            			if (state.backtracking > 0) {state.failed = true; return ;}
                            EarlyExitException eee7 = new EarlyExitException(5, input);
                            throw eee7;
                    }
                    cnt7++;
            } while (true);

            loop7:
            	;	// Stops C# compiler whinging that label 'loop7' has no statements

            }

    		if (state.backtracking == 0) 
            {
                _channel = TokenChannels.Hidden;
            }

            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "WS"

    // $ANTLR start "NEWLINE"
    [GrammarRule("NEWLINE")]
    private void mNEWLINE() 
    {
    		try 
            {
            int _type = NEWLINE;
    		int _channel = TokenChannels.Default;

            int alt9 = 2;
            try 
            {
            int LA9_0 = input.LA(1);
            if ( (LA9_0 == '\r') )
            {
                alt9 = 1;
            }
            else if ( (LA9_0 == '\n') )
            {
                alt9 = 2;
            }
            else 
            {
                if (state.backtracking > 0) {state.failed = true; return ;}
                NoViableAltException nvae = new NoViableAltException("", 7, 0, input, 1);

                throw nvae;
            }
            }

            finally 
            {
            }
            switch (alt9) 
            {
                case 1 :
                    {
                    Match('\r'); if (state.failed) return ;

                    int alt8 = 2;
                    try 
                    {
                    int LA8_0 = input.LA(1);
                    if ( (LA8_0 == '\n') && (EvaluatePredicate(synpred1_IniGrammar_fragment)) )
                    {
                        alt8 = 1;
                    }
                    }

                    finally 
                    {
                    }
                    switch (alt8) 
                    {
                        case 1 :
                            {
                            Match('\n'); if (state.failed) return ;

                            }
                            break;

                    }
                    }
                    break;
                case 2 :
                    {
                    Match('\n'); if (state.failed) return ;

                    }
                    break;

            }

            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "NEWLINE"

    // $ANTLR start "ANYCHAR"
    [GrammarRule("ANYCHAR")]
    private void mANYCHAR() 
    {
    		try 
            {
            int _type = ANYCHAR;
    		int _channel = TokenChannels.Default;

            MatchAny(); if (state.failed) return ;


            state.type = _type;
            state.channel = _channel;
            }
        finally 
        {
        }
    }
    // $ANTLR end "ANYCHAR"

    override public void mTokens() {
        // IniGrammar.g3:1:8: ( DOT | EQ | T__17 | T__18 | T__19 | T__20 | T__21 | LBRACKET | RBRACKET | COMMENT | IDENTIFIER | STRING_CONSTANT | WS | NEWLINE | ANYCHAR )
        int alt10 = 15;
        try 
        {
        int LA10_0 = input.LA(1);
        if ( (LA10_0 == '.') )
        {
            int LA10_1 = input.LA(2);
            if ( ((LA10_1 >= '-' && LA10_1 <= '.') || (LA10_1 >= '0' && LA10_1 <= '9') || (LA10_1 >= 'A' && LA10_1 <= 'Z') || LA10_1 == '_' || (LA10_1 >= 'a' && LA10_1 <= 'z')) )
            {
                alt10 = 11;
            }
            else 
            {
                alt10 = 1;
            }
        }
        else if ( (LA10_0 == '=') )
        {
            alt10 = 2;
        }
        else if ( (LA10_0 == '!') )
        {
            alt10 = 3;
        }
        else if ( (LA10_0 == '&') )
        {
            alt10 = 4;
        }
        else if ( (LA10_0 == '+') )
        {
            alt10 = 5;
        }
        else if ( (LA10_0 == '-') )
        {
            int LA10_6 = input.LA(2);
            if ( ((LA10_6 >= '-' && LA10_6 <= '.') || (LA10_6 >= '0' && LA10_6 <= '9') || (LA10_6 >= 'A' && LA10_6 <= 'Z') || LA10_6 == '_' || (LA10_6 >= 'a' && LA10_6 <= 'z')) )
            {
                alt10 = 11;
            }
            else 
            {
                alt10 = 6;
            }
        }
        else if ( (LA10_0 == '/') )
        {
            alt10 = 7;
        }
        else if ( (LA10_0 == '[') )
        {
            alt10 = 8;
        }
        else if ( (LA10_0 == ']') )
        {
            alt10 = 9;
        }
        else if ( (LA10_0 == ';') )
        {
            alt10 = 10;
        }
        else if ( ((LA10_0 >= '0' && LA10_0 <= '9') || (LA10_0 >= 'A' && LA10_0 <= 'Z') || LA10_0 == '_' || (LA10_0 >= 'a' && LA10_0 <= 'z')) )
        {
            alt10 = 11;
        }
        else if ( (LA10_0 == '\"') )
        {
            int LA10_26 = input.LA(2);
            if ( ((LA10_26 >= '\u0000' && LA10_26 <= '\uFFFF')) )
            {
                alt10 = 12;
            }
            else 
            {
                alt10 = 15;
            }
        }
        else if ( (LA10_0 == '\t' || LA10_0 == ' ') )
        {
            alt10 = 13;
        }
        else if ( (LA10_0 == '\r') )
        {
            alt10 = 14;
        }
        else if ( (LA10_0 == '\n') )
        {
            alt10 = 14;
        }
        else if ( ((LA10_0 >= '\u0000' && LA10_0 <= '\b')) )
        {
            alt10 = 15;
        }
        else if ( ((LA10_0 >= '\u000B' && LA10_0 <= '\u000C')) )
        {
            alt10 = 15;
        }
        else if ( ((LA10_0 >= '\u000E' && LA10_0 <= '\u001F')) )
        {
            alt10 = 15;
        }
        else if ( ((LA10_0 >= '#' && LA10_0 <= '%')) )
        {
            alt10 = 15;
        }
        else if ( ((LA10_0 >= '\'' && LA10_0 <= '*')) )
        {
            alt10 = 15;
        }
        else if ( (LA10_0 == ',' || LA10_0 == ':' || (LA10_0 >= '<' && LA10_0 <= '@') || LA10_0 == '\\' || LA10_0 == '^' || LA10_0 == '`' || (LA10_0 >= '{' && LA10_0 <= '\uFFFF')) )
        {
            alt10 = 15;
        }
        else 
        {
            if (state.backtracking > 0) {state.failed = true; return;}
            NoViableAltException nvae = new NoViableAltException("", 8, 0, input, 1);

            throw nvae;
        }
        }

        finally 
        {
        }
        switch (alt10) 
        {
            case 1 :
                // IniGrammar.g3:1:10: DOT
                {
                    mDOT(); if (state.failed) return;
                }
                break;
            case 2 :
                // IniGrammar.g3:1:14: EQ
                {
                    mEQ(); if (state.failed) return;
                }
                break;
            case 3 :
                // IniGrammar.g3:1:17: T__17
                {
                    mT__17(); if (state.failed) return;
                }
                break;
            case 4 :
                // IniGrammar.g3:1:23: T__18
                {
                    mT__18(); if (state.failed) return;
                }
                break;
            case 5 :
                // IniGrammar.g3:1:29: T__19
                {
                    mT__19(); if (state.failed) return;
                }
                break;
            case 6 :
                // IniGrammar.g3:1:35: T__20
                {
                    mT__20(); if (state.failed) return;
                }
                break;
            case 7 :
                // IniGrammar.g3:1:41: T__21
                {
                    mT__21(); if (state.failed) return;
                }
                break;
            case 8 :
                // IniGrammar.g3:1:47: LBRACKET
                {
                    mLBRACKET(); if (state.failed) return;

                }
                break;
            case 9 :
                // IniGrammar.g3:1:56: RBRACKET
                {
                    mRBRACKET(); if (state.failed) return;

                }
                break;
            case 10 :
                // IniGrammar.g3:1:65: COMMENT
                {
                    mCOMMENT(); if (state.failed) return;

                }
                break;
            case 11 :
                // IniGrammar.g3:1:73: IDENTIFIER
                {
                    mIDENTIFIER(); if (state.failed) return;

                }
                break;
            case 12 :
                // IniGrammar.g3:1:84: STRING_CONSTANT
                {
                    mSTRING_CONSTANT(); if (state.failed) return;

                }
                break;
            case 13 :
                // IniGrammar.g3:1:100: WS
                {
                    mWS(); if (state.failed) return;
                }
                break;
            case 14 :
                // IniGrammar.g3:1:103: NEWLINE
                {
                    mNEWLINE(); if (state.failed) return;

                }
                break;
            case 15 :
                // IniGrammar.g3:1:111: ANYCHAR
                {
                    mANYCHAR(); if (state.failed) return;

                }
                break;

        }

    }

    // $ANTLR start synpred1_IniGrammar
    private void synpred1_IniGrammar_fragment() {
    	{
    	Match('\n'); if (state.failed) return ;

    	}
    }
    // $ANTLR end synpred1_IniGrammar

    private bool EvaluatePredicate(Action fragment) 
    {
    	bool success = false;
    	state.backtracking++;
    	int start = input.Mark();
    	try 
    	{
    		fragment();
    	}
    	catch (RecognitionException re) 
    	{
    		Console.Error.WriteLine("impossible: "+re);
    	}
    	success = !state.failed;
    	input.Rewind(start);
    	state.backtracking--;
    	state.failed = false;
    	return success;
    }


    override protected void InitDFAs() {
    	base.InitDFAs();
    }

}
}

/*
 * Supplies the editor's completion list of doxygen commands in two copies that differ only in
 * their leading character, '@' or backslash. The static constructor builds both arrays once
 * through GetDeclarations. Every instance, both static properties and IsDoxygenDeclaration then
 * read those same two arrays. An instance is bound to one prefix in its constructor and returns
 * that whole array through IDeclarationProvider, whatever text it is asked about. Each entry is a
 * nested DoxygenDeclaration that inserts and displays the prefixed command and builds its tooltip
 * from the command, a usage pattern and a description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    /// <summary>
    /// Provides a set of declarations for doxygen tags.
    /// </summary>
    public class DoxygenDeclarations : IDeclarationProvider
    {
        /// <summary>
        /// Holds a reference to one of the two shared static arrays, chosen once by the
        /// constructor; it is not a private copy, so every instance with the same prefix returns
        /// the same array object.
        /// </summary>
        private IDeclaration[] _declarations;

        /// <summary>
        /// Commands spelled with a leading backslash, such as \param; filled by the static
        /// constructor and read by instances, SlashDeclarations and IsDoxygenDeclaration.
        /// </summary>
        private static IDeclaration[] _slashPrefix;
        private static IDeclaration[] _atPrefix;

        /// <summary>
        /// Binds the instance to the command set for one prefix. C# runs the static constructor
        /// before the first instance is created, so both arrays are already filled when they are
        /// read here.
        /// </summary>
        public DoxygenDeclarations(char prefix)
        {
            switch (prefix)
            {
            // The '@' spelling: an instance built with '@' later offers "@brief", "@param" and the
            // rest of that set.
            case '@':
                _declarations = _atPrefix;
                break;

            // The escaped literal is a single backslash character, so this instance offers
            // spellings such as \brief and \param.
            case '\\':
                _declarations = _slashPrefix;
                break;

            // Any other character, such as a space or '#', has no command set, so construction
            // fails with an ArgumentException and never leaves _declarations null.
            default:
                throw new ArgumentException("prefix");
            }
        }

        /// <summary>
        /// Runs once, before any static member or instance of the class is used, so the two arrays
        /// are built a single time and never rebuilt.
        /// </summary>
        static DoxygenDeclarations()
        {
            // Each call to GetDeclarations allocates a fresh array with fresh entries, so the two
            // sets share no DoxygenDeclaration objects, and each entry keeps its own cached
            // tooltip.
            _slashPrefix = GetDeclarations('\\');
            _atPrefix = GetDeclarations('@');
        }

        /// <summary>
        /// Tells whether a whole token is exactly one known command, prefix included. It picks the
        /// array by the first character, then scans that array linearly, comparing InsertText using
        /// C#'s ordinal, case-sensitive string equality.
        /// </summary>
        public static bool IsDoxygenDeclaration(string declaration)
        {
            // A lone prefix character such as "@" or a single backslash names no command, and null
            // or empty text has no first character to test, so all of these return false before
            // any lookup.
            if (string.IsNullOrEmpty(declaration) || declaration.Length == 1)
                return false;

            // Example: "@param" matches the @param entry and returns true; "@Param" and "@param:"
            // return false because the comparison is exact, and "@par" is true only because par is
            // itself a command.
            if (declaration.StartsWith("@"))
                return _atPrefix.Any(item => item.InsertText == declaration);
            // A backslash token is checked only against the backslash set, so a token can never
            // match an entry from the other set.
            if (declaration.StartsWith("\\"))
                return _slashPrefix.Any(item => item.InsertText == declaration);

            // Text starting with any other character, such as "param" with no prefix, is never
            // reported as a command.
            return false;
        }

        /// <summary>
        /// Returns the shared backslash array itself, the same object that instances and
        /// IsDoxygenDeclaration use, so DoxygenExpression can offer it without building anything.
        /// </summary>
        public static IDeclaration[] SlashDeclarations
        {
            get
            {
                return _slashPrefix;
            }
        }

        /// <summary>
        /// Returns the shared '@' array as the same object; DoxygenExpression offers it for text
        /// starting with '@', and puts it before the backslash set when the text has neither
        /// prefix.
        /// </summary>
        public static IDeclaration[] AtDeclarations
        {
            get
            {
                return _atPrefix;
            }
        }

        private static IDeclaration[] GetDeclarations(char prefix)
        {
            // Each entry takes a command, a usage pattern and a description; passing string.Empty
            // or "" for usage or description leaves that part out of the tooltip once DataTipText
            // trims it. The final group holds escape commands, where the prefix is followed by a
            // symbol, so '@' yields entries such as "@@" and "@%", and a backslash yields a double
            // backslash. Adding or renaming an entry here changes completion, quick info and
            // IsDoxygenDeclaration together.
            return new IDeclaration[]
            {
                new DoxygenDeclaration(prefix + "a", "<word>", "Displays the argument <word> using a special font. Use this command to refer to member arguments in the running text."),
                new DoxygenDeclaration(prefix + "addindex", "(text)", "This command adds (text) to the LaTeX index."),
                new DoxygenDeclaration(prefix + "addtogroup", "<name> [(title)]", ""),
                new DoxygenDeclaration(prefix + "anchor", "<word>", ""),
                new DoxygenDeclaration(prefix + "arg", "{ item-description }", "This command has one argument that continues until the first blank line or until another " + prefix + "arg is encountered. The command can be used to generate a simple, not nested list of arguments. Each argument should start with a " + prefix + "arg command."),
                new DoxygenDeclaration(prefix + "attention", "{ attention text }", "Starts a paragraph where a message that needs attention may be entered."),
                new DoxygenDeclaration(prefix + "author", "{ list of authors }", "Starts a paragraph where one or more author names may be entered."),
                new DoxygenDeclaration(prefix + "b", "<word>", "Displays the argument <word> using a bold font. Equivalent to <b>word</b>. To put multiple words in bold use <b>multiple words</b>."),
                new DoxygenDeclaration(prefix + "brief", "{ brief description }", "Starts a paragraph that serves as a brief description."),
                new DoxygenDeclaration(prefix + "bug", "{ bug description }", "Starts a paragraph where one or more bugs may be reported."),
                new DoxygenDeclaration(prefix + "c", "<word>", "Displays the argument <word> using a typewriter font. Use this to refer to a word of code. Equivalent to <tt>word</tt>." + "\n\nEquivalent to " + prefix + "p. To have multiple words in typewriter font use <tt>multiple words</tt>."),
                new DoxygenDeclaration(prefix + "callgraph", string.Empty, ""),
                new DoxygenDeclaration(prefix + "callergraph", string.Empty, ""),
                new DoxygenDeclaration(prefix + "category", "<name> [<header-file>] [<header-name>]", ""),
                new DoxygenDeclaration(prefix + "class", "<name> [<header-file>] [<header-name>]", ""),
                new DoxygenDeclaration(prefix + "code", string.Empty, "Starts a block of code. A code block is treated differently from ordinary text. It is interpreted as C/C++ code. The names of the classes and members that are documented are automatically replaced by links to the documentation."),
                new DoxygenDeclaration(prefix + "cond", "[<section-label>]", "Starts a conditional section that ends with a corresponding " + prefix + "endcond command, which is typically found in another comment block."),
                new DoxygenDeclaration(prefix + "copybrief", "<link-object>", "Works in a similar way as " + prefix + "copydoc but will only copy the brief description, not the detailed documentation."),
                new DoxygenDeclaration(prefix + "copydetails", "<link-object>", "Works in a similar way as " + prefix + "copydoc but will only copy the detailed documentation, not the brief description."),
                new DoxygenDeclaration(prefix + "copydoc", "<link-object>", ""),
                new DoxygenDeclaration(prefix + "date", "{ date description }", "Starts a paragraph where one or more dates may be entered."),
                new DoxygenDeclaration(prefix + "def", "<name>", ""),
                new DoxygenDeclaration(prefix + "defgroup", "<name> (group title)", ""),
                new DoxygenDeclaration(prefix + "deprecated", "{ description }", "Starts a paragraph indicating that this documentation block belongs to a deprecated entity."),
                new DoxygenDeclaration(prefix + "details", "{ detailed description }", "Just like " + prefix + "brief starts a brief description, " + prefix + "details starts the detailed description."),
                new DoxygenDeclaration(prefix + "dir", "[<path fragment>]", ""),
                new DoxygenDeclaration(prefix + "dontinclude", "<file-name>", ""),
                new DoxygenDeclaration(prefix + "dot", string.Empty, "Starts a text fragment which should contain a valid description of a dot graph. The text fragment ends with " + prefix + "enddot."),
                new DoxygenDeclaration(prefix + "dotfile", "<file> [\"caption\"]", "Inserts an image generated by dot from <file> into the documentation."),
                new DoxygenDeclaration(prefix + "e", "<word>", "Displays the argument <word> in italics. Use this command to emphasize words." + "\n\nEquivalent to " + prefix + "em. To emphasis multiple words use <em>multiple words</em>."),
                new DoxygenDeclaration(prefix + "else", string.Empty, "Starts a conditional section if the previous conditional section was not enabled."),
                new DoxygenDeclaration(prefix + "elseif", "<section-label>", "Starts a conditional documentation section if the previous section was not enabled."),
                new DoxygenDeclaration(prefix + "em", "<word>", "Displays the argument <word> in italics. Use this command to emphasize words." + "\n\nEquivalent to " + prefix + "e. To emphasis multiple words use <em>multiple words</em>."),
                new DoxygenDeclaration(prefix + "endcode", string.Empty, "Ends a block of code."),
                new DoxygenDeclaration(prefix + "endcond", string.Empty, "Ends a conditional section that was started by " + prefix + "cond."),
                new DoxygenDeclaration(prefix + "enddot", string.Empty, "Ends a block of text that was started with a " + prefix + "dot command."),
                new DoxygenDeclaration(prefix + "endhtmlonly", string.Empty, "Ends a block of text that was started with a " + prefix + "htmlonly command."),
                new DoxygenDeclaration(prefix + "endif", string.Empty, "Ends a conditional section that was started by " + prefix + "if or " + prefix + "ifnot."),
                new DoxygenDeclaration(prefix + "endlatexonly", string.Empty, "Ends a block of text that was started with a " + prefix + "latexonly command."),
                new DoxygenDeclaration(prefix + "endlink", string.Empty, ""),
                new DoxygenDeclaration(prefix + "endmanonly", string.Empty, "Ends a block of text that was started with a " + prefix + "manonly command."),
                new DoxygenDeclaration(prefix + "endmsc", string.Empty, "Ends a block of text that was started with a " + prefix + "msc command."),
                new DoxygenDeclaration(prefix + "endverbatim", string.Empty, "Ends a block of text that was started with a " + prefix + "verbatim command."),
                new DoxygenDeclaration(prefix + "endxmlonly", string.Empty, "Ends a block of text that was started with a " + prefix + "xmlonly command."),
                new DoxygenDeclaration(prefix + "enum", "<name>", ""),
                new DoxygenDeclaration(prefix + "example", "<file-name>", ""),
                new DoxygenDeclaration(prefix + "exception", "<exception-object> { exception description }", "Starts an exception description for an exception object with name <exception-object>, followed by a description of the exception."),
                new DoxygenDeclaration(prefix + "extends", "<name>", ""),
                new DoxygenDeclaration(prefix + "f$", string.Empty, "Marks the start and end of an in-text formula."),
                new DoxygenDeclaration(prefix + "f[", string.Empty, "Marks the start of a long formula that is displayed centered on a separate line."),
                new DoxygenDeclaration(prefix + "f]", string.Empty, "Marks the end of a long formula that is displayed centered on a separate line."),
                new DoxygenDeclaration(prefix + "f{", "", "Marks the start of a formula that is in a specific environment."),
                new DoxygenDeclaration(prefix + "f}", string.Empty, "Marks the end of a formula that is in a specific environment."),
                new DoxygenDeclaration(prefix + "file", "[<name>]", ""),
                new DoxygenDeclaration(prefix + "fn", "(function declaration)", ""),
                new DoxygenDeclaration(prefix + "headerfile", "<header-file> [<header-name>]", ""),
                new DoxygenDeclaration(prefix + "hideinitializer", string.Empty, ""),
                new DoxygenDeclaration(prefix + "htmlinclude", "<file-name>", ""),
                new DoxygenDeclaration(prefix + "htmlonly", string.Empty, ""),
                new DoxygenDeclaration(prefix + "if", "<section-label>", "Starts a conditional documentation section."),
                new DoxygenDeclaration(prefix + "ifnot", "<section-label>", "Starts a conditional documentation section."),
                new DoxygenDeclaration(prefix + "image", "<format> <file> [\"caption\"] [<sizeindication>=<size>]", ""),
                new DoxygenDeclaration(prefix + "implements", "<name>", ""),
                new DoxygenDeclaration(prefix + "include", "<file-name>", ""),
                new DoxygenDeclaration(prefix + "includelineno", "<file-name>", ""),
                new DoxygenDeclaration(prefix + "ingroup", "(<groupname> [<groupname> <groupname>])", ""),
                new DoxygenDeclaration(prefix + "internal", string.Empty, ""),
                new DoxygenDeclaration(prefix + "invariant", "{ description of invariant }", "Starts a paragraph where the invariant of an entity can be described."),
                new DoxygenDeclaration(prefix + "interface", "<name> [<header-file>] [<header-name>]", ""),
                new DoxygenDeclaration(prefix + "latexonly", string.Empty, ""),
                new DoxygenDeclaration(prefix + "li", "{ item-description }", ""),
                new DoxygenDeclaration(prefix + "line", "( pattern )", ""),
                new DoxygenDeclaration(prefix + "link", "<link-object>", ""),
                new DoxygenDeclaration(prefix + "mainpage", "[(title)]", ""),
                new DoxygenDeclaration(prefix + "manonly", string.Empty, ""),
                new DoxygenDeclaration(prefix + "memberof", "<name>", ""),
                new DoxygenDeclaration(prefix + "msc", string.Empty, "Starts a text fragment which should contain a valid description of a message sequence chart. See http://www.mcternan.me.uk/mscgen/ for examples. The text fragment ends with " + prefix + "endmsc."),
                new DoxygenDeclaration(prefix + "n", string.Empty, "Forces a new line. Equivalent to <br> and inspired by the printf function."),
                new DoxygenDeclaration(prefix + "name", "(header)", ""),
                new DoxygenDeclaration(prefix + "namespace", "<name>", ""),
                new DoxygenDeclaration(prefix + "nosubgrouping", string.Empty, ""),
                new DoxygenDeclaration(prefix + "note", "{ text }", "Starts a paragraph where a note can be entered."),
                new DoxygenDeclaration(prefix + "overload", "[(function declaration)]", ""),
                new DoxygenDeclaration(prefix + "p", "<word>", "Displays the argument <word> using a typewriter font. Use this to refer to a word of code. Equivalent to <tt>word</tt>." + "\n\nEquivalent to " + prefix + "c. To have multiple words in typewriter font use <tt>multiple words</tt>."),
                new DoxygenDeclaration(prefix + "package", "<name>", ""),
                new DoxygenDeclaration(prefix + "page", "<name> (title)", "Indicates that a comment block contains a piece of documentation that is not directly related to one specific class, file or member."),
                new DoxygenDeclaration(prefix + "par", "[(paragraph title)] { paragraph }", "If a paragraph title is given this command starts a paragraph with a user defined heading."),
                new DoxygenDeclaration(prefix + "paragraph", "<paragraph-name> (paragraph title)", ""),
                new DoxygenDeclaration(prefix + "param", "<parameter-name> { parameter description }", "Starts a parameter description for a function parameter with name <parameter-name>, followed by a description of the parameter."),
                new DoxygenDeclaration(prefix + "post", "{ description of the postcondition }", "Starts a paragraph where the postcondition of an entity can be described."),
                new DoxygenDeclaration(prefix + "pre", "{ description of the precondition }", "Starts a paragraph where the precondition of an entity can be described."),
                new DoxygenDeclaration(prefix + "property", "(qualified property name)", ""),
                new DoxygenDeclaration(prefix + "ref", "<name> [\"(text)\"]", ""),
                new DoxygenDeclaration(prefix + "relates", "<name>", ""),
                new DoxygenDeclaration(prefix + "relatesalso", "<name>", ""),
                new DoxygenDeclaration(prefix + "remarks", "{ remark text }", "Starts a paragraph where one or more remarks may be entered."),
                new DoxygenDeclaration(prefix + "return", "{ description of the return value }", "Starts a return value description for a function."),
                new DoxygenDeclaration(prefix + "retval", "<return value> { description }", "Starts a return value description for a function with name <return value>."),
                new DoxygenDeclaration(prefix + "sa", "{ references }", "Starts a paragraph where one or more cross-references to classes, functions, methods, variables, files or URL may be specified."),
                new DoxygenDeclaration(prefix + "section", "<section-name> (section title)", ""),
                new DoxygenDeclaration(prefix + "see", "{ references }", "Equivalent to " + prefix + "sa."),
                new DoxygenDeclaration(prefix + "showinitializer", string.Empty, ""),
                new DoxygenDeclaration(prefix + "since", "{ text }", "This tag can be used to specify since when (version or time) an entity is available."),
                new DoxygenDeclaration(prefix + "skip", "( pattern )", ""),
                new DoxygenDeclaration(prefix + "skipline", "( pattern )", ""),
                new DoxygenDeclaration(prefix + "struct", "<name> [<header-file>] [<header-name>]", ""),
                new DoxygenDeclaration(prefix + "subpage", "<name> [\"(text)\"]", ""),
                new DoxygenDeclaration(prefix + "subsection", "<subsection-name> (subsection title)", ""),
                new DoxygenDeclaration(prefix + "subsubsection", "<subsubsection-name> (subsubsection title)", ""),
                new DoxygenDeclaration(prefix + "test", "{ paragraph describing a test case }", "Starts a paragraph where a test case can be described."),
                new DoxygenDeclaration(prefix + "throw", "<exception-object> { exception description }", "Synonymous to " + prefix + "exception."),
                new DoxygenDeclaration(prefix + "todo", "{ paragraph describing what is to be done }", "Starts a paragraph where a TODO item is described."),
                new DoxygenDeclaration(prefix + "tparam", "<template-parameter-name> { description }", "Starts a template parameters for a class or function template parameter with name <template-parameter-name>, followed by a description of the template parameter."),
                new DoxygenDeclaration(prefix + "typedef", "(typedef declaration)", ""),
                new DoxygenDeclaration(prefix + "union", "<name> [<header-file>] [<header-name>]", ""),
                new DoxygenDeclaration(prefix + "until", "( pattern )", ""),
                new DoxygenDeclaration(prefix + "var", "(variable declaration)", ""),
                new DoxygenDeclaration(prefix + "verbatim", string.Empty, "Starts a block of text that will be verbatim included in both the HTML and the LaTeX documentation. The block should end with a " + prefix + "endverbatim block. All commands are disabled in a verbatim block."),
                new DoxygenDeclaration(prefix + "verbinclude", "<file-name>", ""),
                new DoxygenDeclaration(prefix + "version", "{ version number }", "Starts a paragraph where one or more version strings may be entered."),
                new DoxygenDeclaration(prefix + "warning", "{ warning message }", "Starts a paragraph where one or more warning messages may be entered."),
                new DoxygenDeclaration(prefix + "weakgroup", "<name> [(title)]", ""),
                new DoxygenDeclaration(prefix + "xmlonly", string.Empty, "Starts a block of text that will be verbatim included in the generated XML output only. The block ends with a endxmlonly command."),
                new DoxygenDeclaration(prefix + "xrefitem", "<key> \"(heading)\" \"(list title)\" {text}", ""),
                new DoxygenDeclaration(prefix + "$", string.Empty, "This command writes the $ character to the output. This character has to be escaped in some cases, because it is used to expand environment variables."),
                new DoxygenDeclaration(prefix + "@", string.Empty, "This command writes an at-sign (@) to the HTML and LaTeX output. The at-sign has to be escaped in some cases because doxygen uses it to detect JavaDoc commands."),
                new DoxygenDeclaration(prefix + "\\", string.Empty, "This command writes a backslash character (\\) to the HTML and LaTeX output. The backslash has to be escaped in some cases because doxygen uses it to detect commands."),
                new DoxygenDeclaration(prefix + "&", string.Empty, "This command writes the & character to output. This character has to be escaped because it has a special meaning in HTML."),
                new DoxygenDeclaration(prefix + "~", "[LanguageId]", ""),
                new DoxygenDeclaration(prefix + "<", string.Empty, "This command writes the < character to the output. This character has to be escaped because it has a special meaning in HTML."),
                new DoxygenDeclaration(prefix + ">", string.Empty, "This command writes the > character to the output. This character has to be escaped because it has a special meaning in HTML."),
                new DoxygenDeclaration(prefix + "#", string.Empty, "This command writes the # character to the output. This character has to be escaped in some cases, because it is used to refer to documented entities."),
                new DoxygenDeclaration(prefix + "%", string.Empty, "This command writes the % character to the output. This character has to be escaped in some cases, because it is used to prevent auto-linking to word that is also a documented class or struct."),
            };
        }

        #region IDeclarationProvider Members

        /// <summary>
        /// Explicit interface implementation, reachable only through an IDeclarationProvider
        /// reference, which keeps it apart from the private static GetDeclarations(char). The op
        /// argument is ignored: every call returns the whole set for this instance's prefix and
        /// leaves any narrowing to the caller.
        /// </summary>
        IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
        {
            return _declarations;
        }

        #endregion

        /// <summary>
        /// One command entry. It has no source location, no drop-down text and no colours of its
        /// own; all of its text members derive from the three strings passed at construction, and
        /// those strings are never reassigned.
        /// </summary>
        private class DoxygenDeclaration : IDeclaration
        {
            private string _command;
            /// <summary>
            /// Argument pattern shown after the command in the tooltip, for example "&lt;word&gt;";
            /// empty for commands that take no arguments.
            /// </summary>
            private string _usage;
            /// <summary>
            /// Help text for the tooltip; many entries pass an empty string, which leaves only the
            /// command and usage.
            /// </summary>
            private string _description;

            /// <summary>
            /// Cache for DataTipText; it stays null until the first read builds it.
            /// </summary>
            private string _dataTip;

            /// <summary>
            /// Stores the three strings as given; nothing is formatted until DataTipText is first
            /// read.
            /// </summary>
            public DoxygenDeclaration(string command, string usage, string description)
            {
                _command = command;
                _usage = usage;
                _description = description;
            }

            #region IDeclaration Members

            /// <summary>
            /// Doxygen commands are not defined in any source file, so there is no location to
            /// navigate to.
            /// </summary>
            public CodeElementLocation Location
            {
                get
                {
                    return null;
                }
            }

            /// <summary>
            /// Every command shows the same Fields icon in completion lists.
            /// </summary>
            public IconImageIndex Glyph
            {
                get
                {
                    return IconImageIndex.Fields;
                }
            }

            /// <summary>
            /// No separate drop-down text is supplied; only the display, insert and tip texts carry
            /// content.
            /// </summary>
            public string DropDownText
            {
                get
                {
                    return null;
                }
            }

            /// <summary>
            /// The text placed in the editor is the full command with its prefix; DoxygenExpression
            /// and IsDoxygenDeclaration match tokens against this value.
            /// </summary>
            public string InsertText
            {
                get
                {
                    return _command;
                }
            }

            /// <summary>
            /// Shown in the list exactly as it will be inserted.
            /// </summary>
            public string DisplayText
            {
                get
                {
                    return _command;
                }
            }

            /// <summary>
            /// Built once and then cached. It joins the command, a space, the usage, a newline and
            /// the description, then trims whitespace from both ends.
            /// </summary>
            public string DataTipText
            {
                get
                {
                    // Trim removes only outer whitespace. For "@callgraph", with empty usage and
                    // description, "@callgraph \n" becomes "@callgraph". For "@code", with empty
                    // usage but a description, the space before the inner newline stays, giving
                    // "@code \nStarts a block...". For "@a" the result is "@a <word>\nDisplays the
                    // argument...".
                    if (_dataTip == null)
                        _dataTip = string.Format("{0} {1}\n{2}", _command, _usage, _description).Trim();

                    return _dataTip;
                }
            }

            /// <summary>
            /// Returns the same text as the data tip, so both come from the one cached string.
            /// </summary>
            public string Description
            {
                get
                {
                    return DataTipText;
                }
            }

            /// <summary>
            /// Color.Empty means the entry specifies no foreground colour of its own.
            /// </summary>
            public System.Drawing.Color ForegroundColor
            {
                get
                {
                    return System.Drawing.Color.Empty;
                }
            }

            /// <summary>
            /// Likewise, no background colour is specified.
            /// </summary>
            public System.Drawing.Color BackgroundColor
            {
                get
                {
                    return System.Drawing.Color.Empty;
                }
            }

            #endregion
        }
    }
}

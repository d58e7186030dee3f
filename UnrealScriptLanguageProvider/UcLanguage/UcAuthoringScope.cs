/*
 * Answers Visual Studio language-service queries for an UnrealScript source file: quick-info tips,
 * completion lists, method signature tips, navigation info, reference lists and the go-to
 * commands. Each query first checks the Enabled flag taken from the source when the scope was
 * built. It then asks the UcSource for the expression at the caret and evaluates it with a
 * ParseReason that matches the query, using the first resulting declaration or provider.
 * GetMethods reuses GetDeclarations with MethodTip to find the function whose signature it builds.
 * Native functions are resolved by searching the C#, C++ and Visual Basic object-browser libraries
 * through the static FindSymbol overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages;
using TokenInfo = Microsoft.VisualStudio.Package.TokenInfo;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    /// <summary>
    /// Holds the language service, source and parse request it was created with; the private
    /// setters are only used by the constructor, so these never change for the life of the scope.
    /// </summary>
    public class UcAuthoringScope : AntlrAuthoringScope
    {
        /// <summary>
        /// The go-to-config id is a package command id cast into the standard command enum, so Goto
        /// can compare it with cmd just like the built-in GotoDefn and GotoDecl ids.
        /// </summary>
        private const VSConstants.VSStd97CmdID GotoConfigCommand = (VSConstants.VSStd97CmdID)CommandIdList.cmdidGoToVarConfig;

        private bool Enabled { get; set; }
        private UcLanguageService Language { get; set; }
        private UcSource Source { get; set; }
        private ParseRequest Request { get; set; }

        public UcAuthoringScope( UcLanguageService language, UcSource source, ParseRequest request)
        {
            Language = language;
            Source = source;
            Request = request;

            // Enabled is read once here, so a scope created while the source was disabled keeps
            // giving empty results even if the source is enabled later.
            Enabled = source.Enabled;
        }

        public override string GetDataTipText( int line, int col, out TextSpan span)
        {
            // The default span covers the single character at col, and span is assigned before any
            // early return so the out parameter is always set.
            TextSpan result = new TextSpan { iStartLine = line, iStartIndex = col, iEndLine = line, iEndIndex = col + 1 };
            span = result;

            if (!Enabled)
                return null;

            // A column at or past the end of the line has no character under it, for example col
            // 10 on a 10-character line, so there is no tip.
            if (Source.GetLineLength(line) <= col)
                return null;
            // The token and expression lookups below use col plus one, so with col 4 the token at
            // position 5 is inspected.
            col++;

            TokenInfo currentInfo = Source.GetTokenInfo(line, col);
            var type = currentInfo.Type;

            // Comments get no tip even when their text looks like an identifier.
            if (type == TokenType.Comment || type == TokenType.LineComment)
                return null;

            IExpression expression = Source.GetExpression(line, col);
            if (expression != null)
            {
                // Only the first declaration that the expression evaluates to supplies the tip
                // text.
                IDeclaration declaration = expression.Evaluate2(line, col, ParseReason.QuickInfo).FirstOrDefault();
                if (declaration != null)
                {
                    TokenInfo tokenForEndIndex = Source.GetTokenInfo(line, col);
                    // The span is widened to the whole token, and adding 1 to EndIndex gives the
                    // end, so a token with StartIndex 4 and EndIndex 7 yields a span from 4 to 8.
                    result = new TextSpan { iStartLine = line, iStartIndex = tokenForEndIndex.StartIndex, iEndLine = line, iEndIndex = tokenForEndIndex.EndIndex + 1 };
                    span = result;

                    return declaration.DataTipText;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the completion or member list for the caret. With an expression, its evaluated
        /// declarations are used; without one, the enclosing element supplies scoped declarations.
        /// Snippets, keywords, operators and macros are appended only for a bare identifier or a
        /// missing expression, and only for the completion reasons listed in the switch.
        /// </summary>
        public override Declarations GetDeclarations(IVsTextView view, int line, int col, TokenInfo info, ParseReason reason)
        {
            // A disabled scope returns an empty list rather than null.
            if (!Enabled)
                return new UcDeclarations(new IDeclaration[0]);
            
            IExpression expression = Source.GetExpression(line, col);
            bool showGlobal = false;

            IEnumerable<IDeclaration> declarations = null;
            if (expression != null)
            {
                declarations = expression.Evaluate2(line, col, reason);

                // A lone identifier such as myVar may still be half typed, so globals are offered;
                // a dotted expression such as a.b fails the pattern and is limited to what it
                // evaluates to.
                if (Regex.IsMatch(expression.ToString(), "^[a-zA-Z_][a-zA-Z0-9_]*$"))
                {
                    showGlobal = true;
                }
            }
            else
            {
                // Without an expression the enclosing element decides what is in scope; a context
                // that isn't an IScopedDeclarationProvider contributes nothing but still gets the
                // globals.
                UcElementBase context = Source.GetContext2(line, col);

                if (context is IScopedDeclarationProvider)
                {
                    declarations = (context as IScopedDeclarationProvider).GetScopedDeclarations(line, col);
                }
                showGlobal = true;
            }
            // Using an empty sequence here lets the Concat and Distinct calls below run without
            // null checks.
            if (declarations == null)
            {
                declarations = Enumerable.Empty<IDeclaration>();
            }
            if (showGlobal)
            {
                // Other reasons, such as MethodTip from GetMethods, skip the global additions even
                // when showGlobal is set.
                switch(reason)
                {
                    case ParseReason.MemberSelect:
                    case ParseReason.MemberSelectAndHighlightBraces:
                    case ParseReason.CompleteWord:
                    case ParseReason.DisplayMemberList:
                    {
                        // The options come from the hosting package; when Site is not that
                        // package, no snippets, keywords, operators or macros are added.
                        UnrealScriptLanguageProviderPackage package = Language.Site as UnrealScriptLanguageProviderPackage;
                        IntelliSenseOptions intelliSenseOptions = package == null ? null : package.IntelliSenseOptions;

                        if (intelliSenseOptions != null)
                        {
                            if (showGlobal)
                            {
                                // Snippets are enumerated from the expansion manager for this
                                // language service's GUID, restricted to the Expansion type.
                                if (intelliSenseOptions.ShowCompletionAfterTypedChar ||
                                    intelliSenseOptions.CodeSnippetsInCompletionLists)
                                {
                                    var expansions =
                                        VSServices.ExpansionManager.EnumerateExpansions(typeof (UcLanguageService).GUID,
                                                                                        new[] {"Expansion"}, false);
                                    declarations = declarations.Concat(new SnippetDeclarations(expansions).Snippets);
                                }
                            }
                            // Keywords, operators and macros are added together when
                            // ShowCompletionAfterTypedChar or KeywordsInCompletionLists is on.
                            if (package.IntelliSenseOptions.ShowCompletionAfterTypedChar ||
                                package.IntelliSenseOptions.KeywordsInCompletionLists)
                            {
                                IEnumerable<IDeclaration> keywords = Language.Keywords.BaseKeywordDeclarations.Keywords;
                                IEnumerable<IDeclaration> operators = Language.Keywords.OperatorDeclarations.Operators;
                                IEnumerable<IDeclaration> macros = Language.Keywords.MacroDeclarations.Macros;

                                declarations = declarations.Concat(keywords).Concat(operators).Concat(macros);
                            }
                        }
                        break;
                    }
                }
            }

            // Entries with the same DisplayText collapse to their first occurrence, and the
            // evaluated or scoped declarations come before the appended globals, so a local named
            // like a keyword is the entry that remains.
            IDeclaration[] declArray = declarations.Distinct(new DeclarationDisplayTextEqualityComparer()).ToArray();
            // The list wrapper is chosen from the first entry only, so a list starting with an
            // OverrideDeclaration or NamedObjectDeclaration gets that wrapper even if later
            // entries are of other kinds.
            if (declArray.Length > 0 && declArray[0] is OverrideDeclaration)
            {
                return new OverrideDeclarations(declArray);
            }
            if(declArray.Length > 0 && declArray[0] is NamedObjectDeclaration)
            {
                return new NamedObjectDeclarations(declArray);
            }
            return new UcDeclarations(declArray);
        }

        /// <summary>
        /// Treats declarations as equal when their DisplayText strings are equal, using the string
        /// hash so Distinct groups them consistently.
        /// </summary>
        private struct DeclarationDisplayTextEqualityComparer : IEqualityComparer<IDeclaration>
        {
            public bool Equals(IDeclaration x, IDeclaration y)
            {
                return x.DisplayText.Equals(y.DisplayText);
            }

            public int GetHashCode(IDeclaration obj)
            {
                return obj.DisplayText.GetHashCode();
            }
        }

        /// <summary>
        /// Builds the parameter tip for the function called name. The token at line, col must have
        /// exactly that text; GetDeclarations is then called with MethodTip, which adds no globals,
        /// and the first UcFunction among the results is described.
        /// </summary>
        public override Methods GetMethods(int line, int col, string name)
        {
            if (!Enabled)
                return null;

            TokenInfoWalker tokenWalker = new TokenInfoWalker(Source, line, col);

            //if we couldn't instantiate the walker then return null
            if (!tokenWalker.IsValid)
                return null;

            //move the token walker along to look at the token we got from the caller's row and col values
            if (!tokenWalker.MoveNext())
                return null;

            //check if the name of the token at line, col is the same as our function name, return null if not
            string possibleFunctionName = tokenWalker.CurrentText;
            if (possibleFunctionName != name)
                return null;

            //get the declaration of the function as it exists in the unrealscript code
            UcDeclarations declarations = GetDeclarations(null, line, tokenWalker.Current.EndIndex, tokenWalker.Current, ParseReason.MethodTip) as UcDeclarations;
            // The column passed above is the token's EndIndex and no view is given; the as-cast
            // yields null for any other Declarations type, which ends the tip.
            if (declarations == null)
                return null;

            //return null if the declaration returned is not of type UcFunction
            UcFunction declaration = declarations.Declarations.OfType<UcFunction>().FirstOrDefault();
            if (declaration == null)
                return null;

            //new up the return type from the information we already looked up
            IMethod[] methods = new[]
                                    {
                                        new AntlrMethod
                                            {
                                                // Only one signature is ever listed, with a name
                                                // qualified by the parent; a function without
                                                // ReturnType shows an empty type string.
                                                Name = GetMethodName(declaration),
                                                Description = declaration.Description,
                                                Type = declaration.ReturnType == null ? string.Empty : declaration.ReturnType.InsertText,
                                                Parameters =
                                                    declaration.Parameters.Select(p => new AntlrParameter
                                                                                           {
                                                                                               Name = p.InsertText,
                                                                                               Description =
                                                                                                   GetParameterDescription(p),
                                                                                               Type =
                                                                                                   GetParameterModifiedType(p)
                                                                                           }).Cast<IParameter>().ToList()
                                            }
                                    };
            return new UcMethods(methods);
        }

        private string GetMethodName(UcFunction function)
        {
            // Qualifies the function with its parent's name, so a function Fire in a class Weapon
            // shows as Weapon.Fire.
            return string.Format("{0}.{1}", function.Parent.Name, function.InsertText);
        }

        private string GetParameterDescription(UcParameter parameter)
        {
            string description = parameter.Description;
            if (description == null)
                return null;

            // A leading (Parameter) label is removed, matched case-insensitively, before trimming,
            // so "(Parameter) int Count" becomes "int Count".
            if (description.StartsWith("(Parameter)", StringComparison.OrdinalIgnoreCase))
            {
                description = description.Substring("(Parameter)".Length);
            }
            return description.Trim();
        }

        private string GetParameterModifiedType(UcParameter parameter)
        {
            string modifiedType = "";
            // Modifier words are prefixed in a fixed order, optional, out, coerce, const, each
            // followed by a space; a parameter flagged Optional and Out with type int shows as
            // "optional out int".
            if ((parameter.CachedElement.Flags & UcCachedMember.MemberFlags.Optional) == UcCachedMember.MemberFlags.Optional)
                modifiedType += "optional ";

            if ((parameter.CachedElement.Flags & UcCachedMember.MemberFlags.Out) == UcCachedMember.MemberFlags.Out)
                modifiedType += "out ";

            if ((parameter.CachedElement.Flags & UcCachedMember.MemberFlags.Coerce) == UcCachedMember.MemberFlags.Coerce)
                modifiedType += "coerce ";

            if ((parameter.CachedElement.Flags & UcCachedMember.MemberFlags.Const) == UcCachedMember.MemberFlags.Const)
                modifiedType += "const ";
                        
            // The flags come from CachedElement, while the base type text comes from CachedVar.
            return string.Format("{0}{1}", modifiedType, parameter.CachedVar.ReturnTypeText);
        }

        /// <summary>
        /// Resolves the symbol at the caret to an object-library node for navigation. A UcMember
        /// contributes its cached UniqueName; if that is empty or the declaration is not a member,
        /// a UcType contributes its Name.
        /// </summary>
        public override IVsNavInfo GetNavInfo(IVsTextView view, int line, int col)
        {
            if (!Enabled)
                return null;

            IExpression expression = Source.GetExpression(line, col);
            if (expression != null)
            {
                IDeclaration declaration = expression.Evaluate2(line, col, ParseReason.Goto).FirstOrDefault();
                if (declaration != null)
                {
                    string uniqueName = null;

                    UcMember member = declaration as UcMember;
                    if (member != null)
                    {
                        uniqueName = member.CachedElement.UniqueName;
                    }

                    if (string.IsNullOrEmpty(uniqueName))
                    {
                        UcType type = declaration as UcType;
                        if (type != null)
                        {
                            uniqueName = type.Name;
                        }
                    }

                    if (!string.IsNullOrEmpty(uniqueName))
                    {
                        // The node is looked up in the library of the globally registered language
                        // service, not through the Language instance held by this scope.
                        UcLanguageService language = VSServices.GetGlobalService<UcLanguageService>();
                        if (language != null)
                        {
                            AntlrLibraryNode libraryNode = language.LibraryManager.Library.GetNodeByName(uniqueName);
                            if (libraryNode != null)
                            {
                                return libraryNode.NavInfo;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lists references from the first evaluated declaration that implements
        /// IReferenceProvider. No expression, no provider, an empty result or a
        /// NotImplementedException all fall through to the base implementation.
        /// </summary>
        public override References GetReferences(IVsTextView view, int line, int col)
        {
            if (!Enabled)
                return new AntlrReferences(new IReference[0]);

            try
            {
                IExpression expression = Source.GetExpression(line, col);
                if (expression != null)
                {
                    IEnumerable<IDeclaration> declarations = expression.Evaluate2(line, col, ParseReason.Goto);
                    if (declarations != null)
                    {
                        IReferenceProvider provider = declarations.OfType<IReferenceProvider>().FirstOrDefault();
                        if (provider != null)
                        {
                            // A provider that returns null is treated as having no references.
                            IReference[] references = (provider.GetReferences() ?? Enumerable.Empty<IReference>()).ToArray();
                            if (references.Length > 0)
                            {
                                return new AntlrReferences(references);
                            }
                        }
                    }
                }
            }
            catch (NotImplementedException)
            {
            }
            return base.GetReferences(view, line, col);
        }

        /// <summary>
        /// Handles the go-to commands. GotoDefn on a native function opens native source and
        /// returns no file; GotoDefn and GotoDecl otherwise use DefinitionLocation, and the config
        /// command uses a variable's ConfigLocation. Every path that finds nothing returns null
        /// with an empty span.
        /// </summary>
        public override string Goto(VSConstants.VSStd97CmdID cmd, IVsTextView textView, int line, int col, out TextSpan span)
        {
            if (!Enabled)
            {
                span = new TextSpan();
                return null;
            }

            IExpression expression = Source.GetExpression(line, col);
            if (expression != null)
            {
                IDeclaration declaration = expression.Evaluate2(line, col, ParseReason.Goto).FirstOrDefault();

                if (declaration != null)
                {
                    UcFunction function = declaration as UcFunction;
                    if ((cmd == VSConstants.VSStd97CmdID.GotoDefn) && function != null && function.IsNative)
                    {
                        span = new TextSpan();
                        // The result of GotoNativeDefinition is not used, and null is returned
                        // either way, so this path never moves to the UnrealScript definition.
                        GotoNativeDefinition(function);
                        return null;
                    }

                    //look up the declaration
                    if ((cmd == VSConstants.VSStd97CmdID.GotoDefn) ||
                        (cmd == VSConstants.VSStd97CmdID.GotoDecl))
                    {
                        // Non-native functions and every other declaration use the same
                        // DefinitionLocation for both GotoDefn and GotoDecl.
                        CodeSpan declarationLocation = declaration.Location.DefinitionLocation;

                        if (declarationLocation != null)
                        {
                            span = declarationLocation.Seek;
                            return declarationLocation.FileName;
                        }
                    }

                    UcVar var = declaration as UcVar;
                    // Only variables carry a config location; other declarations reach the empty
                    // result below.
                    if (var != null && cmd == GotoConfigCommand)
                    {
                        CodeSpan configLocation = var.ConfigLocation;

                        if (configLocation != null)
                        {
                            span = configLocation.Seek;
                            return configLocation.FileName;
                        }
                    }
                }
            }

            span = new TextSpan();
            return null;
        }

        /// <summary>
        /// Opens a native member's definition through the object browser, searching for the
        /// parent's NativeTypeName joined to the member's InsertText with a dot. Returns false when
        /// the member is null or not native, DTE is unavailable, no library lists the symbol, or
        /// GoToSource fails.
        /// </summary>
        private bool GotoNativeDefinition(UcMember member)
        {
            if (member == null || !(member.IsNative))
                return false;

            DTE2 dte = VSServices.DTE2;
            if (dte == null)
                return false;

            uint index;
            string parentName = member.Parent.NativeTypeName;
            string searchString = string.Format("{0}.{1}", parentName, member.InsertText);
            IVsObjectList2 symbolList = FindSymbol(dte, searchString, out index);
            if ((symbolList != null) && ErrorHandler.Succeeded(symbolList.GoToSource(index, VSOBJGOTOSRCTYPE.GS_DEFINITION)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Searches each library in the order GetIVsLibraries yields them, C#, C++ then Visual
        /// Basic, replacing dots with the library's separator, so Outer.Inner is searched in C++ as
        /// Outer::Inner. Members are tried before classes in each library, the first exact match
        /// wins, and index then points at that item in the returned list.
        /// </summary>
        internal static IVsObjectList2 FindSymbol(DTE2 dte, string symbol, out uint index)
        {
            index = 0;
            foreach (KeyValuePair<IVsLibrary2, string> library in GetIVsLibraries(dte))
            {
                IVsLibrary2 libraryInstance = library.Key;
                string memberSeparator = library.Value;

                // A library that FindLibrary did not return is null and is skipped.
                if (libraryInstance != null)
                {
                    string symbolName = symbol;
                    if (memberSeparator != ".")
                    {
                        symbolName = symbol.Replace(".", memberSeparator);
                    }

                    // The prefix search is case-sensitive; exact matching is done afterwards by
                    // comparing full names in the overload below.
                    VSOBSEARCHCRITERIA2[] search = { new VSOBSEARCHCRITERIA2 
													 {
													      eSrchType = VSOBSEARCHTYPE.SO_PRESTRING, 
													      grfOptions = (uint) _VSOBSEARCHOPTIONS.VSOBSO_CASESENSITIVE, 
														  szName = symbolName
													 }
												   };

                    IVsObjectList2 symbolList = FindSymbol(libraryInstance, search, _LIB_LISTTYPE.LLT_MEMBERS, out index);
                    if (symbolList != null)
                        return symbolList;

                    symbolList = FindSymbol(libraryInstance, search, _LIB_LISTTYPE.LLT_CLASSES, out index);
                    if (symbolList != null)
                        return symbolList;
                }
            }
            return null;
        }

        /// <summary>
        /// Requests a filtered list of the given type and scans it for an item whose full name,
        /// with any parameter list cut off, equals the searched name. On a match index is left at
        /// that item; when nothing matches, null is returned and index ends equal to the item
        /// count.
        /// </summary>
        internal static IVsObjectList2 FindSymbol(IVsLibrary2 library, VSOBSEARCHCRITERIA2[] search, _LIB_LISTTYPE listType, out uint index)
        {
            index = 0;
            IVsObjectList2 symbolList = null;
            _LIB_LISTFLAGS listFlags = _LIB_LISTFLAGS.LLF_USESEARCHFILTER;

            string symbolName = search[0].szName;
            library.GetList2((uint)listType, (uint)listFlags, search, out symbolList);
            if (symbolList != null)
            {
                uint itemCount;
                symbolList.GetItemCount(out itemCount);
                for (index = 0; index < itemCount; index++)
                {
                    // The VSOBJLISTELEMPROPID_FULLNAME property is taken as the item's name; the loop
                    // compares it with the searched name after any parameter list is stripped.
                    const _VSOBJLISTELEMPROPID namePropertyId = _VSOBJLISTELEMPROPID.VSOBJLISTELEMPROPID_FULLNAME;
                    object nameProperty;
                    symbolList.GetProperty(index, (int)namePropertyId, out nameProperty);
                    string name = nameProperty as string;

                    // strip any parameter list from the returned name before comparing
                    if (name.Contains("("))
                    {
                        // Everything from the first '(' onward is removed, so "Outer::Inner(int
                        // a)" is compared as "Outer::Inner".
                        name = name.Substring(0, name.IndexOf('('));
                    }

                    if (symbolName.Equals(name))
                    {
                        return symbolList;
                    }
                }
            }
            return null;
        }

        private static IVsObjectManager2 GetIVsObjectManager2(DTE2 dte)
        {
            // The DTE object is cast to the OLE service provider interface to reach the object
            // manager service.
            return VSServices.GetService<SVsObjectManager, IVsObjectManager2>((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte);
        }

        private static IVsLibrary2 GetIVsLibrary2(DTE2 dte, Guid guid)
        {
            IVsObjectManager2 objectManager = GetIVsObjectManager2(dte);
            IVsLibrary2 library;
            // FindLibrary's out value is returned as is; FindSymbol skips it when it is null.
            objectManager.FindLibrary(ref guid, out library);
            return library;
        }

        /// <summary>
        /// Pairs each language library with its member separator. Because this is an iterator, a
        /// library is only fetched when the loop in FindSymbol reaches it, so a match in the C#
        /// library means the other two are never requested.
        /// </summary>
        private static IEnumerable<KeyValuePair<IVsLibrary2, string>> GetIVsLibraries(DTE2 dte)
        {
            yield return new KeyValuePair<IVsLibrary2,string>(GetIVsLibrary2(dte, CSharpLibrary), ".");
            yield return new KeyValuePair<IVsLibrary2, string>(GetIVsLibrary2(dte, CPPLibrary), "::");
            yield return new KeyValuePair<IVsLibrary2, string>(GetIVsLibrary2(dte, VBLibrary), ".");
        }

        /// <summary>
        /// These GUIDs are the keys passed to FindLibrary for the three libraries searched by
        /// GetIVsLibraries.
        /// </summary>
        public static readonly Guid CSharpLibrary = new Guid("58f1bad0-2288-45b9-ac3a-d56398f7781d");
        public static readonly Guid VBLibrary = new Guid("414AC972-9829-4B6A-A8D7-A08152FEB8AA");
        public static readonly Guid CPPLibrary = new Guid("6C1AC90E-09FC-4F23-90FF-87F8CFC2A445");
    }
}

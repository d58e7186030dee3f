/*
 * Wraps one cached UnrealScript element (a method, variable, enum member or constant) as a node
 * for the Visual Studio library browser and call hierarchy. The constructor fixes the icon from
 * the element's kind and access, and most properties answer by testing that kind. References,
 * CallsFrom, CallsTo, Overrides and OverriddenBy build child nodes by searching UcCache and the
 * active UcLibrary. CallsFrom may open the defining document so it can walk its tokens, and it
 * closes that frame again before returning. UpdateCount follows the cache revision, so the
 * browser's view of these lists is tied to cache changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using Pimp.VisualStudio.Utility;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    public class UcLibraryMemberNode : LibraryMemberNode
    {
        internal UcLibraryMemberNode(AntlrLanguageService languageService, UcCachedElementBase cachedElement)
            : base(languageService, cachedElement.Name)
        {
            // CachedElement must be assigned first, because the location and glyph below are both
            // read from it.
            CachedElement = cachedElement;
            Location = new CodeElementLocation
            {
                DefinitionLocation = cachedElement.Location
            };

            // Each recognised kind starts from its public icon; any other kind, such as a state,
            // gets ErrorText.
            if (CachedElement is UcCachedMethod)
            {
                Glyph = IconImageIndex.MethodPublic;
            }
            else if (CachedElement is UcCachedVar)
            {
                Glyph = IconImageIndex.FieldPublic;
            }
            else if (CachedElement is UcCachedEnumMember)
            {
                Glyph = IconImageIndex.EnumItemPublic;
            }
            else if (CachedElement is UcCachedConst)
            {
                Glyph = IconImageIndex.ConstantPublic;
            }
            else
            {
                Glyph = IconImageIndex.ErrorText;
            }

            if (Glyph != IconImageIndex.ErrorText)
            {
                // The member's access value, cast to int, is added as an offset to the public icon
                // of its kind. This cast relies on every kind matched above being a
                // UcCachedMember. ErrorText is never shifted.
                Glyph += (int)(CachedElement as UcCachedMember).MemberAccess;
            }

            // The same icon is used whether the node is collapsed or expanded.
            ExpandedGlyph = Glyph;
        }

        /// <summary>
        /// The element this node stands for; it is set only in the constructor and is read by
        /// nearly every member below.
        /// </summary>
        internal UcCachedElementBase CachedElement
        {
            get;
            private set;
        }

        #region Common properties

        public override bool SupportsPropertyBrowsing
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A new properties object is built on every read, picked by the element's kind; kinds not
        /// listed fall back to MemberNodeProperties.
        /// </summary>
        public override object PropertyBrowseObject
        {
            get
            {
                if (CachedElement is UcCachedMethod)
                {
                    return new FunctionNodeProperties(this);
                }
                else if (CachedElement is UcCachedVar)
                {
                    return new VarNodeProperties(this);
                }
                else if (CachedElement is UcCachedState)
                {
                    return new ConstNodeProperties(this);
                }
                else if (CachedElement is UcCachedEnumMember)
                {
                    return new EnumMemberNodeProperties(this);
                }
                else
                {
                    return new MemberNodeProperties(this);
                }
            }
        }

        /// <summary>
        /// Returns null for kinds with no library member type, so callers must handle an absent
        /// value.
        /// </summary>
        public override LibraryMemberType? MemberType
        {
            get
            {
                if (CachedElement is UcCachedMethod)
                {
                    return LibraryMemberType.Method;
                }
                else if (CachedElement is UcCachedVar)
                {
                    return LibraryMemberType.Field;
                }
                else if (CachedElement is UcCachedEnumMember)
                {
                    return LibraryMemberType.EnumMember;
                }
                else if (CachedElement is UcCachedConst)
                {
                    return LibraryMemberType.Constant;
                }


                return null;
            }
        }

        /// <summary>
        /// The stored access is held as class icon values and mapped here to library access. Any
        /// unrecognised value counts as Public, and elements that are not members defer to the base
        /// class.
        /// </summary>
        public override LibraryMemberAccess? MemberAccess
        {
            get
            {
                if (CachedElement is UcCachedMember)
                {
                    switch ((CachedElement as UcCachedMember).MemberAccess)
                    {
                    case IconImageIndex.ClassProtected:
                        return LibraryMemberAccess.Protected;
                    case IconImageIndex.ClassPrivate:
                        return LibraryMemberAccess.Private;
                    case IconImageIndex.ClassPublic:
                    default:
                        return LibraryMemberAccess.Public;
                    }
                }

                return base.MemberAccess;
            }
        }

        #endregion

        #region Library browser call-hierarchy properties

        /// <summary>
        /// Lazily yields the definition first, but only when its file exists on disk, and then
        /// every textual match in files the cache lists as referencing the name.
        /// </summary>
        public override IEnumerable<AntlrLibraryNode> References
        {
            get
            {
                if (CachedElement != null && CachedElement.Location != null)
                {
                    string fileName = CachedElement.Location.FileName;
                    if (fileName != null && File.Exists(fileName))
                    {
                        // The definition node uses the seek start line and, unlike the text
                        // matches below, carries the node's glyph and is marked valid.
                        int line = CachedElement.Location.Seek.iStartLine;
                        yield return new LibraryReferenceNode(Language, this, fileName, line)
                        {
                            Glyph = Glyph,
                            ExpandedGlyph = Glyph,
                            ValidReference = true,
                        };
                    }
                }

                // The lowercased name serves both as the cache key and as a case-insensitive
                // substring test. For example, the name "Tick" matches any line containing "tick",
                // including "TickCount".
                string name = DisplayText.ToLowerInvariant();
                int[] fileIndices = UcCache.GetFilesThatReference(name);
                foreach (int fileIndex in fileIndices)
                {
                    string fileName = UcCache.GetFileName(fileIndex);
                    if (!File.Exists(fileName))
                        continue;

                    // Each enumeration rereads whole files from disk; i is the zero-based line
                    // index handed to the reference node.
                    string[] lines = File.ReadAllLines(fileName);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (lines[i].ToLowerInvariant().Contains(name))
                            yield return new LibraryReferenceNode(Language, this, fileName, i);
                    }
                }

                yield break;
            }
        }

        #endregion

        #region Call-hierarchy properties

        /// <summary>
        /// All four call-hierarchy features are offered only for methods.
        /// </summary>
        public override bool SupportsCallsFrom
        {
            get
            {
                return (CachedElement is UcCachedMethod);
            }
        }

        public override bool SupportsCallsTo
        {
            get
            {
                return (CachedElement is UcCachedMethod);
            }
        }

        public override bool SupportsCallOverriddenBy
        {
            get
            {
                return (CachedElement is UcCachedMethod);
            }
        }

        public override bool SupportsCallOverrides
        {
            get
            {
                return (CachedElement is UcCachedMethod);
            }
        }

        /// <summary>
        /// Ties the node's update count to the cache revision, cast to uint.
        /// </summary>
        public override uint UpdateCount
        {
            get
            {
                return (uint)UcCache.Revision;
            }
        }

        /// <summary>
        /// Resolves a function to its library node through the cached element's unique name.
        /// </summary>
        private AntlrLibraryNode LocateMethodNode(AntlrLibrary library, UcFunction function)
        {
            return library.GetNodeByName(function.CachedElement.UniqueName);
        }

        /// <summary>
        /// Finds the methods this method calls by walking the tokens of its definition span and
        /// resolving each call-shaped identifier.
        /// </summary>
        public override IEnumerable<AntlrLibraryNode> CallsFrom
        {
            get
            {
                if (!(CachedElement is UcCachedMethod))
                    return base.CallsFrom;

                UcLibrary library = Language.LibraryManager.Library as UcLibrary;
                if (library == null)
                    return base.CallsFrom;

                // If the file has no open source, the document is opened so a source exists. The
                // frame is remembered so the finally block can close only what was opened here.
                string fileName = Location.DefinitionLocation.FileName;
                IVsWindowFrame frame = null;
                UcSource source = Language.GetSource(fileName) as UcSource;
                if (source == null)
                {
                    frame = library.OpenDocument(fileName);
                    source = Language.GetSource(fileName) as UcSource;
                }

                try
                {
                    if (source != null)
                    {
                        List<UcFunction> functions = new List<UcFunction>();

                        TextSpan span = Location.DefinitionLocation.Span;
                        // The flag turns on at the first "(" that starts after the definition
                        // begins. For "function Foo(int a) { Bar(a); }", the "(" after Foo sets
                        // it, and "Bar", being followed by "(", is resolved as a call; "int" and
                        // "a" are not.
                        bool inparens = false;
                        TokenInfoWalker walker = new TokenInfoWalker(source, span.iStartLine, span.iStartIndex);
                        // Walks tokens from the definition start until the walker passes the end
                        // of the definition or becomes invalid.
                        while (walker.Line < span.iEndLine || (walker.Line == span.iEndLine && walker.CurrentSpan.iStartIndex <= span.iEndIndex))
                        {
                            if (!walker.IsValid)
                                break;
                            if (walker.CurrentText != null)
                            {
                                if (!inparens)
                                {
                                    if (walker.CurrentText == "(" && TextSpanHelper.StartsAfterStartOf(walker.CurrentSpan, span))
                                    {
                                        string previousText = walker.Previous.CurrentText;
                                        // A parenthesis that follows var or native does not turn
                                        // the call search on.
                                        if (!previousText.Equals("var", StringComparison.OrdinalIgnoreCase) && !previousText.Equals("native", StringComparison.OrdinalIgnoreCase))
                                            inparens = true;
                                    }
                                }
                                else if (Regex.IsMatch(walker.CurrentText, "^[\\p{L}_][\\w]*$") && "(" == walker.Next.CurrentText)
                                {
                                    int line = walker.CurrentSpan.iStartLine;
                                    int index = walker.CurrentSpan.iStartIndex;
                                    // The expression is fetched one character into the identifier
                                    // and evaluated for Goto. Only the first UcFunction result is
                                    // kept, and unresolved names are skipped.
                                    IExpression expression = source.GetExpression(line, index + 1, true);
                                    if (expression != null)
                                    {
                                        UcFunction function = expression.Evaluate2(line, index, ParseReason.Goto).OfType<UcFunction>().FirstOrDefault();
                                        if (function != null)
                                            functions.Add(function);
                                    }
                                }
                            }

                            // The walker is advanced at the end of every iteration; the loop ends
                            // once it passes the span end or becomes invalid.
                            walker.MoveNext();
                        }

                        // Each called method appears once, keyed by its cached unique id, however
                        // many times it is called.
                        return functions
                            .DistinctBy(f => f.CachedElement.UniqueId)
                            .Select(f => new CallBrowserNode(Language, LocateMethodNode(library, f)))
                            .OfType<AntlrLibraryNode>();
                    }
                }
                finally
                {
                    // Closes the frame opened above, prompting to save, whether the walk returned
                    // or threw.
                    if (frame != null)
                        frame.CloseFrame((uint)__FRAMECLOSE.FRAMECLOSE_PromptSave);
                }

                // Reached only when no UcSource could be obtained even after opening the file; one
                // fixed text node with the application icon is returned.
                return new AntlrLibraryNode[]
                {
                    new SimpleReferenceNode(Language, "This is a test FROM", null)
                    {
                        Glyph = IconImageIndex.AppIcon,
                        ExpandedGlyph = IconImageIndex.AppIcon,
                    }
                };
            }
        }

        /// <summary>
        /// Every reference to this method is mapped to the method scope that contains it.
        /// References outside any method are dropped, and each calling method is listed once.
        /// </summary>
        public override IEnumerable<AntlrLibraryNode> CallsTo
        {
            get
            {
                if (!(CachedElement is UcCachedMethod))
                    return base.CallsTo;

                UcLibrary library = Language.LibraryManager.Library as UcLibrary;
                if (library == null)
                    return base.CallsTo;
                
                return library
                    .FindAllReferences(CachedElement)
                    .Select(a => new {Address = a, Scope = UcCache.GetElementScope(a) as UcCachedMethod})
                    .Where(a => a.Scope != null)
                    .Select(a => new UcFunction(a.Scope))
                    .DistinctBy(f => f.CachedElement.UniqueId)
                    .Select(f => new CallBrowserNode(Language, LocateMethodNode(library, f)))
                    .OfType<AntlrLibraryNode>();
            }
        }

        public override IEnumerable<AntlrLibraryNode> Overrides
        {
            get
            {
                UcCachedMethod cachedMethod = CachedElement as UcCachedMethod;
                if (cachedMethod == null)
                    return base.Overrides;

                UcLibrary library = Language.LibraryManager.Library as UcLibrary;
                if (library == null)
                    return base.Overrides;
                
                // Candidate files are those that mention the name. A method matches when its name
                // equals this one, ignoring case, and this method's class derives from its class;
                // methods with no library node are dropped.
                return UcCache.GetFilesThatReference(DisplayText)
                    .SelectMany(file => UcCache.GetScopesForFile(file).OfType<UcCachedMethod>(), (file, method) => new { file, method })
                    .Where(a => a.method.Name.Equals(DisplayText, StringComparison.OrdinalIgnoreCase))
                    .Where(a => cachedMethod.Parent.IsDerivedFrom(a.method.Parent))
                    .Select(a => new { a, node = library.GetNodeByName(a.method.UniqueName) })
                    .Where(a => a.node != null)
                    .Select(a => (AntlrLibraryNode)new CallBrowserNode(Language, a.node));
            }
        }

        public override IEnumerable<AntlrLibraryNode> OverriddenBy
        {
            get
            {
                UcCachedMethod cachedMethod = CachedElement as UcCachedMethod;
                if (cachedMethod == null)
                    return base.OverriddenBy;

                UcLibrary library = Language.LibraryManager.Library as UcLibrary;
                if (library == null)
                    return base.OverriddenBy;
                
                // Same search as Overrides with the derivation reversed: the candidate's class must
                // derive from this method's class.
                return UcCache.GetFilesThatReference(DisplayText)
                    .SelectMany(file => UcCache.GetScopesForFile(file).OfType<UcCachedMethod>(), (file, method) => new { file, method })
                    .Where(a => a.method.Name.Equals(DisplayText, StringComparison.OrdinalIgnoreCase))
                    .Where(a => a.method.Parent.IsDerivedFrom(cachedMethod.Parent))
                    .Select(a => new { a, node = library.GetNodeByName(a.method.UniqueName) })
                    .Where(a => a.node != null)
                    .Select(a => (AntlrLibraryNode)new CallBrowserNode(Language, a.node));
            }
        }

        public override string FullName
        {
            get
            {
                return CachedElement.UniqueName;
            }
        }

        #endregion

        /// <summary>
        /// Going to the definition is allowed only when the element has a file name. Declaration
        /// and reference lookups are refused, and any other request defers to the base class.
        /// </summary>
        public override bool CanGoToSource(VSOBJGOTOSRCTYPE type)
        {
            switch (type)
            {
            case VSOBJGOTOSRCTYPE.GS_DEFINITION:
                return !string.IsNullOrEmpty(CachedElement.Filename);
            case VSOBJGOTOSRCTYPE.GS_DECLARATION:
            case VSOBJGOTOSRCTYPE.GS_REFERENCE:
                return false;
            case VSOBJGOTOSRCTYPE.GS_ANY:
            default:
                return base.CanGoToSource(type);
            }
        }

        /// <summary>
        /// The child list types come from this node's list-type category field.
        /// </summary>
        public override LibraryListType GetChildListTypes()
        {
            return (LibraryListType)GetCategoryField(LibraryCategory.ListType).Value;
        }

        /// <summary>
        /// Description and any unlisted option jump to the DisplayText case, so they return the
        /// plain display text.
        /// </summary>
        public override string GetText(TreeTextOptions type)
        {
            switch (type)
            {
            default:
            case TreeTextOptions.Description:
                goto case TreeTextOptions.DisplayText;

            case TreeTextOptions.Prefix:
            case TreeTextOptions.InformationTypeName:
                // The prefix and the type name shown are the enclosing class name; element kinds
                // not listed here get an empty string.
                if (CachedElement is UcCachedMethod)
                    return (CachedElement as UcCachedMethod).Parent.Name;
                else if (CachedElement is UcCachedVar)
                    return (CachedElement as UcCachedVar).Parent.Name;
                else if (CachedElement is UcCachedEnumMember)
                    return (CachedElement as UcCachedEnumMember).Parent.Name;
                else if (CachedElement is UcCachedConst)
                    return (CachedElement as UcCachedConst).Parent.Name;

                return string.Empty;

            // Prefix2 and EditText are always empty.
            case TreeTextOptions.Prefix2:
            case TreeTextOptions.EditText:
                return string.Empty;

            case TreeTextOptions.DisplayText:
            case TreeTextOptions.Name:
            case TreeTextOptions.ToolTipText:
                return base.DisplayText;
            }
        }

        /// <summary>
        /// For a variable, the tooltip reads "type Class.Name", with the description on a new line
        /// when there is one; for example, "int Pawn.Health". Other kinds use the base tooltip.
        /// </summary>
        public override string GetTooltip(TreeTooltipType type)
        {
            if (CachedElement is UcCachedVar)
            {
                UcCachedVar varSymbol = CachedElement as UcCachedVar;
                return string.Format("{0} {1}.{2}{3}",
                    varSymbol.ReturnTypeText,
                    varSymbol.Parent.Name,
                    varSymbol.Name,
                    string.IsNullOrEmpty(varSymbol.Description) ? string.Empty : "\n" + varSymbol.Description);
            }

            return base.GetTooltip(type);
        }

        /// <summary>
        /// Mirrors CanGoToSource: only a definition request returns the cached location, and any
        /// other type gets an empty span.
        /// </summary>
        public override CodeSpan GoToSource(VSOBJGOTOSRCTYPE type)
        {
            if (type == VSOBJGOTOSRCTYPE.GS_DEFINITION)
                return CachedElement.Location;

            return CodeSpan.Empty;
        }
    }
}

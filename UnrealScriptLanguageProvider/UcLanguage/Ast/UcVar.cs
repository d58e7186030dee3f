/*
 * Presents a cached variable to the editor: its glyph, tooltip text, insertion text, parent type,
 * const, editconst and transient flags, and member completion through its declared type.
 * ConfigLocation finds the variable's line in a Default ini file under a Config folder near the
 * solution, inside the owning class's section. GetReferences asks the language service library for
 * every use and turns each into a span. Parent and GetDeclarations both go through
 * UcType.FromCache.
 */
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using Antlr.VisualStudio.Package;
using System.Collections.Generic;
using System.Diagnostics;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;
using System.Linq;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class UcVar : UcMember, IDeclaration, IDeclarationProvider
    {
        /// <summary>
        /// Rejecting null keeps CachedVar, and so CachedElement, always set for every other member.
        /// </summary>
        internal UcVar(UcCachedVar cachedElement)
        {
            if(cachedElement == null)
                throw new System.ArgumentNullException("cachedElement");

            this.CachedVar = cachedElement;
        }

        internal UcCachedVar CachedVar { get; private set; }
        /// <summary>
        /// Returns the same object as CachedVar, so base-class code working on UcCachedMember sees
        /// this variable.
        /// </summary>
        internal override UcCachedMember CachedElement { get { return this.CachedVar; } }

        public override IconImageIndex Access
        {
            get { return CachedElement.MemberAccess; }
        }

        public override CodeElementLocation Location
        {
            get {
                return new CodeElementLocation {
                    DefinitionLocation = CachedElement.Location
                };
            }
        }

        /// <summary>
        /// Reading this property touches the disk, and the attribute keeps the debugger from
        /// evaluating it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CodeSpan ConfigLocation
        {
            get
            {
                // A location is produced only for a config variable whose parent is a class with a
                // non-empty ConfigName.
                if(!CachedVar.IsConfig)
                    return null;

                var parent = Parent;
                if(parent == null)
                    return null;
                var cachedClass = parent.CachedType as UcCachedClass;
                if(cachedClass == null)
                    return null;

                if(string.IsNullOrEmpty(cachedClass.ConfigName))
                    return null;
                // Example: with ConfigName "Game" and class Pkg.MyClass, this searches
                // DefaultGame.ini for the line "[Pkg.MyClass]".
                var configFileName = string.Format("Default{0}.ini", cachedClass.ConfigName);
                var configSectionHeader = string.Format("[{0}.{1}]", cachedClass.Package, cachedClass.Name);
                var configFilePath = FindConfigPath(configFileName);
                if(configFilePath != null && System.IO.File.Exists(configFilePath))
                {
                    var lines = System.IO.File.ReadAllLines(configFilePath);
                    // The header must match a whole line, ignoring case, so leading or trailing
                    // spaces stop the match.
                    var configSectionHeaderLineIndex = System.Array.FindIndex(lines, i => string.Equals(i, configSectionHeader, System.StringComparison.OrdinalIgnoreCase));
                    if(configSectionHeaderLineIndex == -1)
                        return null; // Section not found

                    // The section runs up to the next line that starts with '[', or to the end of
                    // the file.
                    var configSectionFooterLineIndex = System.Array.FindIndex(lines, configSectionHeaderLineIndex + 1, i => i.StartsWith("["));
                    if(configSectionFooterLineIndex == -1)
                        configSectionFooterLineIndex = lines.Length;
                    var varName = CachedElement.Name;
                    var configItemLineIndex = System.Array.FindIndex(lines, configSectionHeaderLineIndex + 1, configSectionFooterLineIndex - configSectionHeaderLineIndex - 1, i => i.StartsWith(varName + "=") || i.StartsWith("+" + varName + "="));
                    // When the variable has no entry, the span points at the section header
                    // instead.
                    if(configItemLineIndex == -1)
                        configItemLineIndex = configSectionHeaderLineIndex;

                    // A zero-width span at the start of the line, using the zero-based line index
                    // from ReadAllLines.
                    return new CodeSpan(configFilePath, new TextSpan {iStartLine = configItemLineIndex, iStartIndex = 0, iEndLine = configItemLineIndex, iEndIndex = 0});
                }
                return null;
            }
        }

        public override IconImageIndex Glyph
        {
            // The access value is added to the Variable index, so the icon depends on the access
            // variants of IconImageIndex directly following Variable.
            get { return (IconImageIndex)((int)IconImageIndex.Variable + (int)CachedElement.MemberAccess); }
        }

        public override string DataTipText
        {
            get
            {
                string rtype = CachedVar.ReturnTypeText;
                string endings = string.Empty;

                // Moves an array suffix after the name. Example: type text "int[4]" with name Foo
                // gives "int Foo[4]".
                if(rtype.Contains("["))
                {
                    int oBrackPos = rtype.IndexOf("[");
                    endings = rtype.Substring(oBrackPos);
                    rtype = rtype.Substring(0, oBrackPos);
                }

                var memberName = string.Format("{0} {1}{2}", rtype, CachedElement.UniqueName, endings);
                var docComment = CachedElement.Description;
                // The description, when there is one, goes on the line after the signature.
                if(docComment != null)
                {
                    memberName = string.Format("{0}\n{1}", memberName, docComment);
                }
                return memberName;
            }
        }

        public override string InsertText
        {
            get { return CachedElement.Name; }
        }

        public override UcType Parent
        {
            get
            {
                // Only a parent that is a cached type yields a wrapper; any other parent gives
                // null.
                var parent = CachedVar.Parent as UcCachedType;
                if(parent == null)
                return null;
                return UcType.FromCache(parent);
            }
        }

        public string Category { get { return string.Empty; } }

        public bool IsConst { get { return (CachedVar.Flags & UcCachedMember.MemberFlags.Const) != 0; } }

        public bool IsEditConst { get { return (CachedVar.Flags & UcCachedMember.MemberFlags.EditConst) != 0; } }

        public bool IsTransient { get { return (CachedVar.Flags & UcCachedMember.MemberFlags.Transient) != 0; } }

        /// <summary>
        /// Looks two directories above the solution directory and checks each immediate
        /// subdirectory's Config folder. The first existing file, in GetDirectories order, wins.
        /// </summary>
        static string FindConfigPath(string configFileName)
        {
            var solutionDir = VSServices.Solution.SolutionDirectory();
            if(string.IsNullOrEmpty(solutionDir) || !System.IO.Directory.Exists(solutionDir))
                return null;
            foreach(var dir in System.IO.Directory.GetDirectories(System.IO.Path.GetFullPath(System.IO.Path.Combine(solutionDir, @"..\.."))))
            {
                var configFileCandidate = System.IO.Path.Combine(System.IO.Path.Combine(dir, "Config"), configFileName);
                if(System.IO.File.Exists(configFileCandidate))
                    return configFileCandidate;
            }
            return null;
        }

        public override IEnumerable<IDeclaration> GetDeclarations(string op)
        {
            // Completion after the variable goes to its declared type; an unresolved type yields
            // nothing, and a missing type gives EmptyDeclarations.
            var varType = UcType.FromCache(CachedVar.Type);
            if (varType == null)
                return EmptyDeclarations;
            return varType.GetDeclarations(op);
        }

        public override IEnumerable<IReference> GetReferences()
        {
            // Location sets only DefinitionLocation here, so that is what gets used. Without any
            // location, the base behaviour applies.
            var location = this.Location.DeclarationLocation ?? this.Location.DefinitionLocation;
            if(location == null)
                return base.GetReferences();

            // The cast requires the service's library to be a UcLibrary.
            var lib = (UcLibrary)VSServices.GetGlobalService<UcLanguageService>().LibraryManager.Library;
            // Each hit becomes a zero-width seek point and a span as long as the variable's name.
            // A hit inside the variable's own location gets the variable glyph, which marks the
            // declaration. ToArray runs the whole query at once.
            return lib.FindAllReferences(CachedElement)
                .Select(r => new
                {
                    r,
                    span = new CodeSpan {
                        FileName = r.FileName,
                        Seek = new TextSpan{ iStartLine = r.Line, iStartIndex = r.Column, iEndLine = r.Line, iEndIndex = r.Column},
                        Span = new TextSpan { iStartLine = r.Line, iStartIndex = r.Column, iEndLine = r.Line, iEndIndex = r.Column + InsertText.Length },
                    }
                })
                .Select(a => new AntlrReference(a.span, true) {
                    Glyph =
                            location.ContainsInclusive(a.r.Line, a.r.Column)
                                ? Glyph
                                : IconImageIndex.Reference})
                .Cast<IReference>()
                .ToArray();
        }
    }
}

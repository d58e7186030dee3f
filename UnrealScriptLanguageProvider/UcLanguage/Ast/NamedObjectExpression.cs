/*
 * Turns text of the form Type'Name' into completion, quick-info and go-to results. A regular
 * expression splits the text into a type and a name. When the type is class, the results come from
 * the global type cache. Otherwise they come from the exports of that type, found by the package
 * scanner of the project that owns the edited document. Text that does not match, a missing cache
 * or scanner, and any parse reason not handled below all yield the empty declaration list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Antlr.VisualStudio.Package;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Package.Automation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using VelraVik.UnrealScriptLanguageProvider.UcProject;
using Export = VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache.PackageScanner.Export;
using Source = Microsoft.VisualStudio.Package.Source;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class NamedObjectExpression : IExpression
    {
        private readonly Source _source;
        private readonly TextSpan _span;
        private readonly string _text;

        public NamedObjectExpression(Source source, TextSpan span, string text)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            _source = source;
            _span = span;
            _text = text;
        }

        public TextSpan Span
        {
            get { return _span; }
        }

        #region IExpression Members

        public IEnumerable<IDeclaration> Evaluate2(int line, int col, ParseReason reason)
        {
            string name, type;
            bool complete;
            if (!TryParseName(_text, out type, out name, out complete))
            {
                return UcElementBase.EmptyDeclarations;
            }
            
            // The type is compared ignoring case, so Class'Engine.Actor' and class'Engine.Actor'
            // both take this branch.
            if (string.Equals(type, "class", StringComparison.OrdinalIgnoreCase))
            {
                switch (reason)
                {
                    case ParseReason.MemberSelect:
                    case ParseReason.MemberSelectAndHighlightBraces:
                    case ParseReason.CompleteWord:
                    case ParseReason.DisplayMemberList:
                        // Member-list reasons offer every cached global type, whatever part of the
                        // name has been typed so far.
                        var types = UcCache.GlobalTypes;
                        if (types == null)
                        {
                            return UcElementBase.EmptyDeclarations;
                        }

                        return types.Select(global => (IDeclaration)UcType.FromCache(global));
                    case ParseReason.QuickInfo:
                    case ParseReason.Goto:
                        // Quick info and go-to resolve the whole name to one cached type, or to
                        // nothing if the cache does not know it.
                        UcCachedType cachedType = UcCache.ResolveType(name);
                        if (cachedType == null)
                        {
                            return UcElementBase.EmptyDeclarations;
                        }

                        return new IDeclaration[] { UcType.FromCache(cachedType) };
                }
            }
            else
            {
                PackageScanner packageScanner = GetPackageScanner();
                if (packageScanner == null)
                {
                    return UcElementBase.EmptyDeclarations;
                }

                // The exports are fetched once and serve both the list reasons and quick info.
                var exports = packageScanner.GetExportsOfType(type);

                switch (reason)
                {
                    case ParseReason.MemberSelect:
                    case ParseReason.MemberSelectAndHighlightBraces:
                    case ParseReason.CompleteWord:
                    case ParseReason.DisplayMemberList:

                        return exports.Select(i => (IDeclaration)new NamedObjectDeclaration(i));

                    case ParseReason.QuickInfo:
                        // Quick info needs the export whose full name matches the typed name,
                        // ignoring case. Goto is not handled here and falls through to the empty
                        // result.
                        Export export = exports.FirstOrDefault(i => string.Equals(i.FullName, name, StringComparison.OrdinalIgnoreCase));
                        if (export != null)
                        {
                            return new IDeclaration[] { new NamedObjectDeclaration(export) };
                        }
                        break;
                }
            }
            
            return UcElementBase.EmptyDeclarations;
        }

        /// <summary>
        /// Finds the project that owns this source. It scans the running document table for the
        /// entry whose document data is the same COM object as this source's text buffer. It then
        /// follows that item's automation object to a ProjectItem, to its containing OAProject, and
        /// to the underlying UcProjectNode. Returns null if no document matches or any link in that
        /// chain has a different type.
        /// </summary>
        private PackageScanner GetPackageScanner()
        {
            foreach (RunningDocumentInfo running in new RunningDocumentTable(_source.LanguageService.Site))
            {
                if (ComUtilities.IsSameComObject(running.DocData, _source.GetTextLines()))
                {
                    IVsHierarchy hierarchy = running.Hierarchy;
                    UcProjectNode project = null;

                    if (project == null)
                    {
                        object obj;
                        // A failing GetProperty call throws here instead of returning null.
                        ErrorHandler.ThrowOnFailure(hierarchy.GetProperty(running.ItemId,
                                                                          (int) __VSHPROPID.VSHPROPID_ExtObject,
                                                                          out obj));

                        var dteItem = obj as ProjectItem;
                        if (dteItem != null)
                        {
                            var dteProject = dteItem.ContainingProject as OAProject;
                            if (dteProject != null)
                            {
                                project = dteProject.Project as UcProjectNode;
                            }
                        }
                    }

                    if (project == null)
                    {
                        return null;
                    }

                    return project.PackageScanner;
                }
            }
            
            return null;
        }

        /// <summary>
        /// Group 1 is the type, group 2 the name (possibly partial), and group 3 an optional
        /// closing apostrophe. The pattern is anchored to the whole text, so the text must hold
        /// exactly the reference.
        /// </summary>
        private static readonly Regex _regex = new Regex(@"^([a-z0-9\._]+)\s*'([a-z0-9\._-]*)('?)$",
                                                         RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// For example, StaticMesh'Pkg.Rock gives type StaticMesh, name Pkg.Rock and complete
        /// false, while StaticMesh 'Pkg.Rock' gives complete true. Text without an apostrophe fails
        /// to match and leaves the outputs null and false.
        /// </summary>
        static bool TryParseName(string text, out string type, out string name, out bool complete)
        {
            type = null;
            name = null;
            complete = false;

            Match match = _regex.Match(text);
            if (!match.Success)
            {
                return false;
            }

            type = match.Groups[1].Value;
            name = match.Groups[2].Value;
            complete = !string.IsNullOrEmpty(match.Groups[3].Value);

            return true;
        }

        #endregion
    }
}

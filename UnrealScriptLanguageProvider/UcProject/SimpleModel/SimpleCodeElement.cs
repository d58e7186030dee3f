/*
 * Base class for the EnvDTE code-model wrappers over the UnrealScript cache. Each instance stores
 * only the DTE, its owning collection, the id of a cached type and, for members, a member name.
 * CachedElement turns these back into the live cached object on every read, so Name, FullName,
 * StartPoint and EndPoint reflect the cache as it is now. Subclasses supply Children, IsCodeType
 * and Kind, and cast CachedElement to their own cached type.
 */
using System;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

using EnvDTE;
using EnvDTE80;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel
{
    public abstract class SimpleCodeElement : CodeElement, CodeElement2
    {
        private DTE _dte;
        private WeakReference<CodeElements> _collection;
        /// <summary>
        /// Holds the UniqueId of the type itself for a type wrapper, or of the member's parent type
        /// for a member wrapper.
        /// </summary>
        private int _typeid;
        /// <summary>
        /// Stays null for type wrappers, and CachedElement uses that to choose between returning
        /// the type and looking up one of its members.
        /// </summary>
        private string _memberName;

        internal SimpleCodeElement(DTE dte, CodeElements collection, UcCachedType element)
        {
            _dte = dte;
            _collection = new WeakReference<CodeElements>(collection);
            _typeid = element.UniqueId;
        }

        internal SimpleCodeElement(DTE dte, CodeElements collection, UcCachedConst element)
        {
            _dte = dte;
            _collection = new WeakReference<CodeElements>(collection);
            // A member is found again later by its parent type's id plus its name, not by an id of
            // its own.
            _typeid = element.Parent.UniqueId;
            _memberName = element.Name;
        }

        internal SimpleCodeElement(DTE dte, CodeElements collection, UcCachedMethod element)
        {
            _dte = dte;
            _collection = new WeakReference<CodeElements>(collection);
            _typeid = element.Parent.UniqueId;
            _memberName = element.Name;
        }

        internal SimpleCodeElement(DTE dte, CodeElements collection, UcCachedVar element)
        {
            _dte = dte;
            _collection = new WeakReference<CodeElements>(collection);
            _typeid = element.Parent.UniqueId;
            _memberName = element.Name;
        }

        protected ICachedElement CachedElement
        {
            get
            {
                // Returns null when the id is no longer in the cache. StartPoint and EndPoint
                // check for this and return null in turn.
                UcCachedType type = UcCache.GetType(_typeid);
                if (type == null)
                    return null;

                if (string.IsNullOrEmpty(_memberName))
                    return type;

                // Member names are matched ignoring case, so a wrapper built for Tick still
                // resolves if the cache lists tick.
                return type.FindMember(_memberName, StringComparison.OrdinalIgnoreCase);
            }
        }

        public CodeElements Collection
        {
            get { return _collection.Target; }
        }

        public DTE DTE
        {
            get { return _dte; }
        }

        public TextPoint EndPoint
        {
            get
            {
                var element = this.CachedElement;
                if (element == null)
                    return null;

                // Only a UcCachedElementBase carries a Location. Any other cached element goes
                // straight to the GetLocation fallback below.
                UcCachedElementBase elementBase = element as UcCachedElementBase;
                if (elementBase != null)
                {
                    Antlr.VisualStudio.Package.CodeSpan span = elementBase.Location;
                    // A default TextSpan counts as no location. The end is taken from Span first
                    // and from Seek second. TextSpan lines are zero-based, so one is added to get
                    // the TextPoint line, while the column index is passed on unchanged.
                    if (span != null && !Microsoft.VisualStudio.Package.TextSpanHelper.IsSameSpan(span.Span, new Microsoft.VisualStudio.TextManager.Interop.TextSpan()))
                        return new SimpleTextPoint(this.DTE, span.Span.iEndLine + 1, span.Span.iEndIndex);
                    if (span != null && !Microsoft.VisualStudio.Package.TextSpanHelper.IsSameSpan(span.Seek, new Microsoft.VisualStudio.TextManager.Interop.TextSpan()))
                        return new SimpleTextPoint(this.DTE, span.Seek.iEndLine + 1, span.Seek.iEndIndex);
                }

                // Falls back to the go-to-declaration location, and to the go-to-definition
                // location when the declaration span is empty too.
                var endSpan = element.GetLocation(Microsoft.VisualStudio.VSConstants.VSStd97CmdID.GotoDecl);
                if (Microsoft.VisualStudio.Package.TextSpanHelper.IsSameSpan(endSpan, new Microsoft.VisualStudio.TextManager.Interop.TextSpan()))
                    endSpan = element.GetLocation(Microsoft.VisualStudio.VSConstants.VSStd97CmdID.GotoDefn);

                return new SimpleTextPoint(this.DTE, endSpan.iEndLine + 1, endSpan.iEndIndex);
            }
        }

        public string ExtenderCATID
        {
            get { throw new NotImplementedException(); }
        }

        public object ExtenderNames
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// FullName and ElementID both return the cached UniqueName, while Name returns the plain
        /// Name.
        /// </summary>
        public string FullName
        {
            get { return this.CachedElement.UniqueName; }
        }

        public TextPoint GetEndPoint(vsCMPart Part)
        {
            throw new NotImplementedException();
        }

        public TextPoint GetStartPoint(vsCMPart Part)
        {
            throw new NotImplementedException();
        }

        public vsCMInfoLocation InfoLocation
        {
            get { return vsCMInfoLocation.vsCMInfoLocationProject; }
        }

        /// <summary>
        /// Every wrapper reports the same language string.
        /// </summary>
        public string Language
        {
            get { return "UnrealScript"; }
        }

        public string Name
        {
            get { return this.CachedElement.Name; }
            set { throw new NotImplementedException(); }
        }

        public ProjectItem ProjectItem
        {
            get { throw new NotImplementedException(); }
        }

        public TextPoint StartPoint
        {
            get
            {
                var element = this.CachedElement;
                if (element == null)
                    return null;

                UcCachedElementBase elementBase = element as UcCachedElementBase;
                if (elementBase != null)
                {
                    Antlr.VisualStudio.Package.CodeSpan span = elementBase.Location;
                    if (span != null && !Microsoft.VisualStudio.Package.TextSpanHelper.IsSameSpan(span.Seek, new Microsoft.VisualStudio.TextManager.Interop.TextSpan()))
                        return new SimpleTextPoint(this.DTE, span.Seek.iStartLine + 1, span.Seek.iStartIndex);
                }

                // Uses the same declaration-then-definition fallback as EndPoint, but takes the
                // start of the span.
                var startSpan = element.GetLocation(Microsoft.VisualStudio.VSConstants.VSStd97CmdID.GotoDecl);
                if (Microsoft.VisualStudio.Package.TextSpanHelper.IsSameSpan(startSpan, new Microsoft.VisualStudio.TextManager.Interop.TextSpan()))
                    startSpan = element.GetLocation(Microsoft.VisualStudio.VSConstants.VSStd97CmdID.GotoDefn);

                return new SimpleTextPoint(this.DTE, startSpan.iStartLine + 1, startSpan.iStartIndex);
            }
        }

        public object get_Extender(string ExtenderName)
        {
            throw new NotImplementedException();
        }

        public string ElementID
        {
            get { return this.CachedElement.UniqueName; }
        }
        #region CodeElement2 Members

        public void RenameSymbol(string NewName)
        {
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// Each concrete wrapper supplies these. Class and struct wrappers return their Members,
        /// and function wrappers return an empty collection.
        /// </summary>
        public abstract CodeElements Children { get; }
        public abstract bool IsCodeType { get; }
        public abstract vsCMElement Kind { get; }
    }
}

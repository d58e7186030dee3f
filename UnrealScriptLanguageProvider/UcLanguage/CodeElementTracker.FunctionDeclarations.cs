namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Antlr.VisualStudio.Package;
    using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
    using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

    internal partial class CodeElementTracker
    {
        /// <summary>
        /// Finds the cached method of the given name in the class declared by the source's file,
        /// inherited methods included. Null when the file's class is not cached or has no such
        /// method.
        /// </summary>
        private static UcCachedMethod FindCachedMethod(UcSource source, string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            var currentType = UcCache.GetScopesForFile(source.GetFilePath()).FirstOrDefault(e => e is UcCachedClass) as UcCachedType;
            if (currentType == null)
                return null;

            return currentType.FindMember(name, StringComparison.OrdinalIgnoreCase, true) as UcCachedMethod;
        }

        internal sealed partial class FunctionInfo
        {
            #region IDeclaration Members

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeElementLocation Location
            {
                get
                {
                    return new CodeElementLocation { DefinitionLocation = new CodeSpan(FileName, _location) };
                }
            }

            IconImageIndex IDeclaration.Glyph
            {
                get
                {
                    return IconImageIndex.Method;
                }
            }

            string IDeclaration.DropDownText
            {
                get
                {
                    return ((IDeclaration)this).InsertText;
                }
            }

            string IDeclaration.DataTipText
            {
                get
                {
                    UcCachedType returnType = ReturnType;
                    if (returnType != null)
                        return string.Format("(function) {0} {1}()", returnType.Name, Name);
                    else
                        return string.Format("(function) {0}()", Name);
                }
            }

            string IDeclaration.Description
            {
                get
                {
                    return ((IDeclaration)this).DataTipText;
                }
            }

            #endregion

            /// <summary>
            /// The return type of the cached method of this name in the file's class; null when
            /// the method is not cached.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public UcCachedType ReturnType
            {
                get
                {
                    UcCachedMethod method = FindCachedMethod(_source, Name);
                    return method == null ? null : method.ReturnType;
                }
            }

            #region IScopedDeclarationProvider Members

            /// <summary>
            /// The declarations in scope at the position are those of the cached function: its
            /// parameters, the locals declared before the position and the members of its class.
            /// </summary>
            IEnumerable<IDeclaration> IScopedDeclarationProvider.GetScopedDeclarations(int line, int col)
            {
                UcCachedMethod method = FindCachedMethod(_source, Name);
                var function = method == null ? null : UcMember.FromCache(method) as IScopedDeclarationProvider;
                if (function == null)
                    return UcElementBase.EmptyDeclarations;

                return function.GetScopedDeclarations(line, col);
            }

            #endregion
        }

        internal sealed partial class FunctionParameterInfo
        {
            /// <summary>
            /// The type of the parameter of this name in the cached function whose span holds the
            /// parameter's line; null when that function or parameter is not cached.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public UcCachedType ParameterType
            {
                get
                {
                    var func = _source.FunctionSpans.LastOrDefault(map => map._startLine <= Line && map._endLine >= Line);
                    if (func == null)
                        return null;

                    UcCachedMethod method = FindCachedMethod(_source, func._functionName);
                    if (method == null || method.Parameters == null)
                        return null;

                    var parameter = method.Parameters.OfType<UcCachedVar>().FirstOrDefault(i => string.Equals(i.Name, Name, StringComparison.OrdinalIgnoreCase));
                    return parameter == null ? null : parameter.Type;
                }
            }
        }
    }
}

/*
 * Represents a class reference such as class'Pawn', identified by its class name. After "." it
 * offers the const, static and default keywords. The referenced type is either supplied at
 * construction or resolved lazily by name through UcCache and then kept. Equality and hashing use
 * the name case-insensitively, and a class reference is never a scope.
 */
using System;
using System.Collections.Generic;
using Antlr.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class UcClassRef : UcType
    {
        /// <summary>
        /// Shared by all instances; "." on any class reference lists these three keywords whatever
        /// the class is.
        /// </summary>
        private static IDeclaration[] ClassRefMembers;

        private UcType _classType;

        static UcClassRef()
        {
            ClassRefMembers = new List<IDeclaration>
            {
                new AntlrDeclaration
                {
                    InsertText = "const",
                    DataTipText = "Access constants of the class",
                    Description = "Access constants of the class",
                    DisplayText = "const",
                    Glyph = IconImageIndex.const_field
                },
                new AntlrDeclaration
                {
                    InsertText = "static",
                    DataTipText = "Access static members of the class",
                    Description = "Access static members of the class",
                    DisplayText = "static",
                    Glyph = IconImageIndex.const_field
                },
                new AntlrDeclaration
                {
                    InsertText = "default",
                    DataTipText = "The default instance of this type",
                    Description = "The default instance of this type",
                    DisplayText = "default",
                    Glyph = IconImageIndex.const_field
                }
            }.ToArray();
        }

        internal UcClassRef(string className)
        {
            ClassName = className;
        }

        internal UcClassRef(UcType classType)
        {
            _classType = classType;
            // The name comes from the type's InsertText, which for a UcClass is the class name.
            ClassName = classType.InsertText;
        }

        private string ClassName { get; set; }

        private UcType ClassType
        {
            get
            {
                // Resolution is tried only while nothing is stored and a name exists. A failed
                // lookup leaves the field null, so the next access tries again.
                if (_classType == null && !string.IsNullOrEmpty(ClassName))
                {
                    var cachedClassType = UcCache.ResolveType(ClassName);
                    if (cachedClassType != null)
                        _classType = FromCache(cachedClassType);
                }

                return _classType;
            }
        }

        public override IconImageIndex Glyph { get { return IconImageIndex.ExternalType; } }

        /// <summary>
        /// A reference to Pawn is inserted and displayed as class'Pawn'.
        /// </summary>
        public override string InsertText { get { return "class'" + ClassName + "'"; } }

        public override string Name { get { return InsertText; } }

        public override string NativeTypeName { get { return null; } }

        public override string Package { get { return null; } }

        public override int GetHashCode()
        {
            // Case-insensitive hashing matches Equals, so class'pawn' and class'Pawn' act as the
            // same key.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(ClassName);
        }

        public override bool Equals(object obj)
        {
            var other = obj as UcClassRef;
            if (other == null)
                return false;

            return StringComparer.OrdinalIgnoreCase.Equals(ClassName, other.ClassName);
        }

        public override IEnumerable<IDeclaration> GetDeclarations(string op)
        {
            switch (op)
            {
            case ".":
                return ClassRefMembers;

            default:
                return EmptyDeclarations;
            }
        }

        public override IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
        {
            // A class reference holds no names at a position, so reaching this method is a caller
            // error.
            throw new InvalidOperationException("a class reference is not a scope");
        }
    }
}

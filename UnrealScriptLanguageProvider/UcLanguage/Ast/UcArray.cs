/*
 * Models an UnrealScript array type for code completion by wrapping a cached TypeArray. Its names,
 * member lists and equality all come from the element type, which is resolved through FromCache.
 * Indexing with "[]" yields the element type as the only declaration, while "." offers a fixed set
 * of built-in members, but only for dynamic arrays. An array cannot act as a lexical scope, and
 * two arrays are equal when their element types are.
 */
using System;
using System.Collections.Generic;
using Antlr.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class UcArray : UcType
    {
        /// <summary>
        /// Built once in the static constructor and shared by every instance, since the built-in
        /// members do not depend on the element type.
        /// </summary>
        private static IDeclaration[] ArrayMembers;

        private TypeArray _cachedType;

        static UcArray()
        {
            // The list is turned into an array so that GetDeclarations can return the same
            // instance on every "." request.
            ArrayMembers = new List<IDeclaration>
            {
                new AntlrDeclaration
                {
                    InsertText = "Length",
                    DataTipText = "int array.Length\nThe length of the array",
                    Description = "The length of the array",
                    DisplayText = "Length",
                    Glyph = IconImageIndex.Property
                },
                new AntlrDeclaration
                {
                    InsertText = "Add",
                    DataTipText = "Add(int Count)",
                    Description = "Add",
                    DisplayText = "Add",
                    Glyph = IconImageIndex.Method
                },
                new AntlrDeclaration
                {
                    InsertText = "Insert",
                    DataTipText = "Insert(int Index, int Count)",
                    Description = "Insert",
                    DisplayText = "Insert",
                    Glyph = IconImageIndex.Method
                },
                new AntlrDeclaration
                {
                    InsertText = "Remove",
                    DataTipText = "Remove(int Index, int Count)",
                    Description = "Remove",
                    DisplayText = "Remove",
                    Glyph = IconImageIndex.Method
                },
                new AntlrDeclaration
                {
                    InsertText = "AddItem",
                    DataTipText = "AddItem(Item)",
                    Description = "AddItem",
                    DisplayText = "AddItem",
                    Glyph = IconImageIndex.Method
                },
                new AntlrDeclaration
                {
                    InsertText = "RemoveItem",
                    DataTipText = "RemoveItem(Item)",
                    Description = "RemoveItem",
                    DisplayText = "RemoveItem",
                    Glyph = IconImageIndex.Method
                },
                new AntlrDeclaration
                {
                    InsertText = "InsertItem",
                    DataTipText = "InsertItem(int Index, Item)",
                    Description = "InsertItem",
                    DisplayText = "InsertItem",
                    Glyph = IconImageIndex.Method
                },
                new AntlrDeclaration
                {
                    InsertText = "Find",
                    DataTipText = "Find(Value) (+1 overload)",
                    Description = "Find",
                    DisplayText = "Find",
                    Glyph = IconImageIndex.Method
                }
            }.ToArray();
        }

        internal UcArray(TypeArray cachedType)
        {
            _cachedType = cachedType;
        }

        /// <summary>
        /// Resolved on each access rather than stored. Returns null when either the cached array or
        /// its element type is missing, so callers must handle null.
        /// </summary>
        private UcType ElementType
        {
            get
            {
                if (_cachedType == null)
                    return null;

                var elementType = _cachedType.ElementType;
                if (elementType == null)
                    return null;

                return FromCache(elementType);
            }
        }

        /// <summary>
        /// Builds the native spelling from the element's native name: an element whose
        /// NativeTypeName is "int" gives "TArrayNoInit&lt;int&gt;".
        /// </summary>
        public override string NativeTypeName { get { return "TArrayNoInit<" + ElementType.NativeTypeName + ">"; } }

        /// <summary>
        /// Wraps the element's script name, so an array of Pawn reads "array&lt;Pawn&gt;".
        /// </summary>
        public override string Name { get { return "array<" + ElementType.Name + ">"; } }

        public override string Package { get { return null; } }

        public override IconImageIndex Glyph { get { return IconImageIndex.ExternalType; } }

        public override string InsertText { get { return "array<" + ElementType.InsertText + ">"; } }

        public override IEnumerable<IDeclaration> GetDeclarations(string op)
        {
            switch (op)
            {
            case "[]":
				var element = ElementType;
				// Indexing produces one element, so completion after "[]" offers the element type
				// itself, or nothing when it cannot be resolved.
				return element != null ? new IDeclaration[] { element } : EmptyDeclarations;

			case ".":
				// Only dynamic arrays expose Length, Add, Find and the other built-ins; a static
				// array gets an empty list after ".".
				if (_cachedType != null && _cachedType.IsDynamic)
					return ArrayMembers;

                return EmptyDeclarations;

            default:
                return EmptyDeclarations;
            }
        }

        public override IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
        {
            // An array contains no declarations of its own, so asking for the names at a position
            // inside one is treated as a caller error.
            throw new InvalidOperationException("can't be inside an array scope");
        }

        public override bool Equals(object obj)
        {
            var other = obj as UcArray;
            if (other == null)
                return false;

            // Two arrays whose element types are both unresolved count as equal, which matches
            // GetHashCode returning 0 for that case.
            if (ElementType == null)
                return other.ElementType == null;

            return ElementType.Equals(other.ElementType);
        }

        public override int GetHashCode()
        {
            return ElementType != null ? ElementType.GetHashCode() : 0;
        }
    }
}

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeModel
{
    using System.Collections.Generic;
    using System.Linq;

    using Pimp.CodeDom.Analysis;
    using Pimp.CodeDom;

    /// <summary>
    /// Writes types: a type declaration handed to WriteTypeDeclaration as a class, interface or
    /// struct, and every other type as its UnrealScript name. Types the script has no form for are
    /// written as the "&lt;badtype&gt;" placeholder.
    /// </summary>
    public class UnrealScriptTypeWriter : TypeHandler
    {
        /// <summary>
        /// The .NET types that UnrealScript spells with a keyword.
        /// </summary>
        private static readonly Dictionary<string, string> _keywordTypes = new Dictionary<string, string>
        {
            { "System.Boolean", "bool" },
            { "System.Byte", "byte" },
            { "System.Int32", "int" },
            { "System.Single", "float" },
            { "System.Double", "float" },
            { "System.String", "string" },
            { "System.Object", "Object" },
        };

        /// <summary>
        /// Set while a type is written as a name, so a declaration met there is not written whole.
        /// </summary>
        private bool _nameOnly;

        public UnrealScriptTypeWriter(UnrealScriptLanguageWriter languageWriter)
        {
            Writer = languageWriter;
        }
        private UnrealScriptLanguageWriter Writer { get; set; }
        private IFormatter Formatter { get { return Writer.Formatter; } }
        private Pimp.CodeDom.ILanguageWriterConfiguration Configuration { get { return Writer.Configuration; } }

        public void WriteTypeName(IType type)
        {
            bool nameOnly = _nameOnly;
            _nameOnly = true;
            try
            {
                HandleType(type);
            }
            finally
            {
                _nameOnly = nameOnly;
            }
        }

        protected override void HandleNullType()
        {
            Formatter.Write("<nulltype>");
        }
        protected override void HandleCustomType(IType type)
        {
            Formatter.Write("<badtype>");
        }
        protected override void OnArrayType(IArrayType type)
        {
            // Only dynamic one-dimensional arrays exist in the script.
            Formatter.WriteKeyword("array");
            Formatter.Write("<");
            WriteTypeName(type.ElementType);
            Formatter.Write(">");
        }
        protected override void OnDefaultConstructorConstraint(IDefaultConstructorConstraint type)
        {
            Formatter.Write("<badtype>");
        }
        protected override void OnFunctionPointer(IFunctionPointer type)
        {
            Formatter.Write("<badtype>");
        }
        protected override void OnGenericArgument(IGenericArgument type)
        {
            Formatter.Write("<badtype>");
        }
        /// <summary>
        /// Modifiers have no spelling in the script; the modified type is written.
        /// </summary>
        protected override void OnOptionalModifier(IOptionalModifier type)
        {
            WriteTypeName(type.ElementType);
        }
        protected override void OnPointerType(IPointerType type)
        {
            Formatter.Write("<badtype>");
        }
        /// <summary>
        /// A by-reference type is its element type; the parameter writer adds "out".
        /// </summary>
        protected override void OnReferenceType(IReferenceType type)
        {
            WriteTypeName(type.ElementType);
        }
        protected override void OnReferenceTypeConstraint(IReferenceTypeConstraint type)
        {
            Formatter.Write("<badtype>");
        }
        protected override void OnRequiredModifier(IRequiredModifier type)
        {
            WriteTypeName(type.ElementType);
        }
        protected override void OnTypeReference(ITypeReference type)
        {
            ITypeDeclaration declaration = type as ITypeDeclaration;
            if (declaration != null && !_nameOnly)
            {
                WriteDeclaration(declaration);
                return;
            }

            string keyword;
            if (_keywordTypes.TryGetValue(type.Namespace + "." + type.Name, out keyword))
            {
                Formatter.WriteKeyword(keyword);
                return;
            }
            Formatter.WriteReference(type.Name, type.Namespace, type);
        }
        protected override void OnValueTypeConstraint(IValueTypeConstraint type)
        {
            Formatter.Write("<badtype>");
        }

        /// <summary>
        /// A value type becomes a struct, an interface an interface, anything else a class. The
        /// body holds the structs, then the variables and delegates, then the functions.
        /// </summary>
        private void WriteDeclaration(ITypeDeclaration type)
        {
            Writer.WriteDocumentationAndAttributes(type);

            bool isStruct = type.ValueType && !type.Interface;
            Formatter.WriteKeyword(isStruct ? "struct" : type.Interface ? "interface" : "class");
            Formatter.Write(" ");
            Formatter.WriteDeclaration(type.Name, type);

            ITypeReference baseType = type.Interface ? type.Interfaces.FirstOrDefault() : type.BaseType;
            if (baseType != null && !(baseType.Namespace == "System" && (baseType.Name == "Object" || baseType.Name == "ValueType")))
            {
                Formatter.Write(" ");
                Formatter.WriteKeyword("extends");
                Formatter.Write(" ");
                WriteTypeName(baseType);
            }
            if (type.Abstract && !type.Interface)
            {
                Formatter.Write(" ");
                Formatter.WriteKeyword("abstract");
            }
            if (!type.Interface && !isStruct && type.Interfaces.Count > 0)
            {
                Formatter.Write(" ");
                Formatter.WriteKeyword("implements");
                Formatter.Write("(");
                bool first = true;
                foreach (ITypeReference implemented in type.Interfaces)
                {
                    if (!first)
                        Formatter.Write(",");
                    first = false;
                    WriteTypeName(implemented);
                }
                Formatter.Write(")");
            }

            if (isStruct)
            {
                Formatter.WriteLine();
                Formatter.Write("{");
                Formatter.WriteLine();
                Formatter.WriteIndent();
            }
            else
            {
                Formatter.Write(";");
                Formatter.WriteLine();
            }

            if (Writer.Option(UnrealScriptLanguageWriter.ShowTypeDeclarationBody))
            {
                WriteMembers(type.NestedTypes.Cast<ITypeReference>(), t => WriteDeclaration((ITypeDeclaration)t), !isStruct);
                WriteMembers(type.Fields, f => Writer.WriteFieldDeclaration((IFieldDeclaration)f), !isStruct);
                WriteMembers(type.Properties, p => Writer.WritePropertyDeclaration((IPropertyDeclaration)p), !isStruct);
                WriteMembers(type.Events, e => Writer.WriteEventDeclaration((IEventDeclaration)e), !isStruct);
                WriteMembers(type.Methods, m => { Formatter.WriteLine(); Writer.WriteMethodDeclaration((IMethodDeclaration)m); }, false);
            }

            if (isStruct)
            {
                Formatter.WriteOutdent();
                Formatter.Write("};");
                Formatter.WriteLine();
            }
        }

        /// <summary>
        /// Writes one group of members, sorted by name when the option is set, after a blank line
        /// when asked for (functions are written each after a blank line).
        /// </summary>
        private void WriteMembers<T>(IEnumerable<T> members, System.Action<T> write, bool blankLine)
        {
            if (!members.Any())
                return;
            if (Writer.Option(UnrealScriptLanguageWriter.SortAlphabetically))
                members = members.OrderBy(m => Name(m), System.StringComparer.OrdinalIgnoreCase);
            if (blankLine)
                Formatter.WriteLine();
            foreach (T member in members)
            {
                write(member);
            }
        }

        private static string Name(object member)
        {
            IMemberReference reference = member as IMemberReference;
            return reference != null ? reference.Name : ((ITypeReference)member).Name;
        }
    }
}

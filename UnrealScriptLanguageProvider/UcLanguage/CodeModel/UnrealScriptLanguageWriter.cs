/*
 * Renders a code model as UnrealScript text through an IFormatter, with the configuration
 * switching optional parts on by name. The constructor builds one handler each for expressions,
 * statements, members and types, and hands each one this writer. The public Write methods only
 * route to those handlers, and the handlers call back through Option, WriteTypeName and
 * WriteDocumentationAndAttributes. Assemblies, modules, references, namespaces and resources have
 * no script form, so they are written as line comments. Modules, and namespaces when their body is
 * shown, then write their types in turn.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeModel
{
    using System.Linq;

    using Pimp.CodeDom;
    using Pimp.CodeDom.Analysis;

    public class UnrealScriptLanguageWriter : ILanguageWriter
    {
        /// <summary>
        /// Configuration option names, read through Option by the handlers.
        /// </summary>
        internal const string ShowCustomAttributes = "ShowCustomAttributes";
        internal const string ShowNamespaceBody = "ShowNamespaceBody";
        internal const string SortAlphabetically = "SortAlphabetically";
        internal const string ShowMethodDeclarationBody = "ShowMethodDeclarationBody";
        internal const string ShowTypeDeclarationBody = "ShowTypeDeclarationBody";
        internal const string ShowNamespaceImports = "ShowNamespaceImports";
        internal const string ShowDocumentation = "ShowDocumentation";

        /// <summary>
        /// Set only by the constructor; the handlers read both through this writer.
        /// </summary>
        public IFormatter Formatter { get; private set; }
        public ILanguageWriterConfiguration Configuration { get; private set; }

        private IExpressionHandler _expressionWriter;
        private IStatementHandler _statementWriter;
        private IMemberHandler _memberWriter;
        private UnrealScriptTypeWriter _typeHandler;

        /// <summary>
        /// Every handler receives this writer, so handlers share one formatter and configuration
        /// and can reach each other through its methods.
        /// </summary>
        public UnrealScriptLanguageWriter(IFormatter formatter, ILanguageWriterConfiguration configuration)
        {
            Formatter = formatter;
            Configuration = configuration;

            _expressionWriter = new UnrealScriptExpressionWriter(this);
            _statementWriter = new UnrealScriptStatementWriter(this);
            _memberWriter = new UnrealScriptMemberWriter(this);
            _typeHandler = new UnrealScriptTypeWriter(this);
        }

        /// <summary>
        /// True when the configuration sets the named option to "true"; without a configuration
        /// every option is off.
        /// </summary>
        internal bool Option(string name)
        {
            // The match ignores case, so "TRUE" also counts; a missing option or any other value,
            // such as "yes", reads as off.
            return Configuration != null && string.Equals(Configuration[name], "true", System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes a type as it is named in a declaration or an expression, never its body.
        /// </summary>
        internal void WriteTypeName(IType value)
        {
            _typeHandler.WriteTypeName(value);
        }

        #region ILanguageWriter Members

        /// <summary>
        /// UnrealScript has no assemblies: an assembly is written as a comment naming its package,
        /// followed by its modules.
        /// </summary>
        public void WriteAssembly(IAssembly value)
        {
            // A null version leaves only the name, as in "// package Engine"; otherwise the
            // version follows after one space.
            Formatter.WriteComment("// package " + value.Name + (value.Version == null ? string.Empty : " " + value.Version));
            Formatter.WriteLine();
            foreach (IModule module in value.Modules)
            {
                WriteModule(module);
            }
        }
        public void WriteAssemblyReference(IAssemblyReference value)
        {
            Formatter.WriteComment("// uses package " + value.Name);
            Formatter.WriteLine();
        }
        /// <summary>
        /// Writes each type of the module, one after another.
        /// </summary>
        public void WriteModule(IModule value)
        {
            Formatter.WriteComment("// module " + value.Name);
            Formatter.WriteLine();
            // Each type is preceded by a blank line from WriteTypes.
            WriteTypes(value.Types);
        }
        public void WriteModuleReference(IModuleReference value)
        {
            Formatter.WriteComment("// uses module " + value.Name);
            Formatter.WriteLine();
        }
        /// <summary>
        /// UnrealScript has no namespaces: the name is a comment, the packages the types extend
        /// from are the imports, and the types follow when the body is shown.
        /// </summary>
        public void WriteNamespace(INamespace value)
        {
            Formatter.WriteComment("// namespace " + value.Name);
            Formatter.WriteLine();
            if (Option(ShowNamespaceImports))
            {
                // Only base types from another namespace count, once each in first-seen order: in
                // namespace Game, bases Engine.Actor, Engine.Pawn, Game.Base and none give the
                // single line "// uses Engine".
                foreach (string import in value.Types.Select(t => t.BaseType).Where(t => t != null && t.Namespace != value.Name).Select(t => t.Namespace).Distinct())
                {
                    Formatter.WriteComment("// uses " + import);
                    Formatter.WriteLine();
                }
            }
            // Imports and body are independent options, so imports can be listed without the
            // types.
            if (Option(ShowNamespaceBody))
                WriteTypes(value.Types);
        }
        private void WriteTypes(System.Collections.Generic.IEnumerable<ITypeDeclaration> types)
        {
            foreach (ITypeDeclaration type in types)
            {
                // The blank line comes before each type, which separates consecutive declarations
                // and the header comment from the first one.
                Formatter.WriteLine();
                WriteTypeDeclaration(type);
            }
        }
        public void WriteResource(IResource value)
        {
            Formatter.WriteComment("// resource " + value.Name);
            Formatter.WriteLine();
        }

        /// <summary>
        /// Events, fields, methods and properties all go to the one member handler; these methods
        /// only route to it.
        /// </summary>
        public void WriteEventDeclaration(Pimp.CodeDom.IEventDeclaration value)
        {
            _memberWriter.HandleMember(value);
        }
        public void WriteExpression(Pimp.CodeDom.IExpression value)
        {
            _expressionWriter.HandleExpression(value);
        }
        public void WriteFieldDeclaration(Pimp.CodeDom.IFieldDeclaration value)
        {
            _memberWriter.HandleMember(value);
        }
        public void WriteMethodDeclaration(Pimp.CodeDom.IMethodDeclaration value)
        {
            _memberWriter.HandleMember(value);
        }
        public void WritePropertyDeclaration(Pimp.CodeDom.IPropertyDeclaration value)
        {
            _memberWriter.HandleMember(value);
        }
        public void WriteStatement(Pimp.CodeDom.IStatement value)
        {
            _statementWriter.HandleStatement(value);
        }
        public void WriteTypeDeclaration(Pimp.CodeDom.ITypeDeclaration value)
        {
            // The type handler's HandleType writes the whole declaration here, because no
            // name-only write is in progress on this path.
            _typeHandler.HandleType(value);
        }
        /// <summary>
        /// Writes the documentation and custom attributes of a declaration as comments, each when
        /// its option is set.
        /// </summary>
        internal void WriteDocumentationAndAttributes(object value)
        {
            // Documentation is written before attributes; a value that provides neither writes
            // nothing.
            IDocumentationProvider documented = value as IDocumentationProvider;
            if (documented != null && Option(ShowDocumentation) && !string.IsNullOrEmpty(documented.Documentation))
            {
                Formatter.WriteComment("/** " + documented.Documentation + " */");
                Formatter.WriteLine();
            }
            ICustomAttributeProvider attributed = value as ICustomAttributeProvider;
            if (attributed != null && Option(ShowCustomAttributes))
            {
                foreach (ICustomAttribute attribute in attributed.Attributes)
                {
                    // An attribute without a constructor, or whose declaring type is not a type
                    // reference, is written as "// [?]"; one whose constructor is declared on a
                    // type named Transient gives "// [Transient]".
                    ITypeReference type = attribute.Constructor == null ? null : attribute.Constructor.DeclaringType as ITypeReference;
                    Formatter.WriteComment("// [" + (type == null ? "?" : type.Name) + "]");
                    Formatter.WriteLine();
                }
            }
        }

        #endregion
    }
}

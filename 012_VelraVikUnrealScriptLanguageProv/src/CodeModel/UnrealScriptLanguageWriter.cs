namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeModel
{
    using Pimp.CodeDom;
    using Pimp.CodeDom.Analysis;

    /// <summary>
    /// Dispatches each code model element to the matching handler; all four handlers share this
    /// writer's Formatter and Configuration.
    /// </summary>
    public class UnrealScriptLanguageWriter : ILanguageWriter
    {
        /// <summary>
        /// Configuration option names; none are read anywhere in this class.
        /// </summary>
        private const string ShowCustomAttributes = "ShowCustomAttributes";
        private const string ShowNamespaceBody = "ShowNamespaceBody";
        private const string SortAlphabetically = "SortAlphabetically";
        private const string ShowMethodDeclarationBody = "ShowMethodDeclarationBody";
        private const string ShowTypeDeclarationBody = "ShowTypeDeclarationBody";
        private const string ShowNamespaceImports = "ShowNamespaceImports";
        private const string ShowDocumentation = "ShowDocumentation";

        public IFormatter Formatter { get; private set; }
        public ILanguageWriterConfiguration Configuration { get; private set; }

        private IExpressionHandler _expressionWriter;
        private IStatementHandler _statementWriter;
        private IMemberHandler _memberWriter;
        private ITypeHandler _typeHandler;

        public UnrealScriptLanguageWriter(IFormatter formatter, ILanguageWriterConfiguration configuration)
        {
            Formatter = formatter;
            Configuration = configuration;

            // Handlers receive this instance, so Formatter and Configuration must be assigned
            // before they are created and used.
            _expressionWriter = new UnrealScriptExpressionWriter(this);
            _statementWriter = new UnrealScriptStatementWriter(this);
            _memberWriter = new UnrealScriptMemberWriter(this);
            _typeHandler = new UnrealScriptTypeWriter(this);
        }

        #region ILanguageWriter Members

        /// <summary>
        /// Events, fields, methods and properties all go through the same member handler.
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
            _typeHandler.HandleType(value);
        }

        #endregion
    }
}

/*
 * Writes the event, field, property and method declarations of a type, and the bare names of
 * member references. Each declaration handler first asks the language writer for the documentation
 * and attribute comments, then writes through the shared formatter. Types are named through
 * Writer.WriteTypeName, and method bodies are passed statement by statement to
 * Writer.WriteStatement. WriteVariable supplies the layout shared by var and local lines, and
 * WriteVisibility supplies the modifier shared by variables and functions.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeModel
{
    using Pimp.CodeDom.Analysis;
    using Pimp.CodeDom;

    /// <summary>
    /// Writes member declarations as UnrealScript: fields and properties as "var" (literal fields
    /// as "const"), events as delegate variables, methods as functions with their locals first.
    /// A member reference is written as its name.
    /// </summary>
    public class UnrealScriptMemberWriter : MemberHandler
    {
        public UnrealScriptMemberWriter(UnrealScriptLanguageWriter languageWriter)
        {
            Writer = languageWriter;
        }
        private UnrealScriptLanguageWriter Writer { get; set; }
        private IFormatter Formatter { get { return Writer.Formatter; } }
        private Pimp.CodeDom.ILanguageWriterConfiguration Configuration { get { return Writer.Configuration; } }

        protected override void HandleNullMember()
        {
            Formatter.Write("<nullmember>");
        }
        protected override void HandleCustomMember(IMemberReference member)
        {
            Formatter.Write("<badmember>");
        }
        /// <summary>
        /// The script's events are delegates: var delegate&lt;EventType&gt; Name;
        /// </summary>
        protected override void OnEventDeclaration(IEventDeclaration member)
        {
            Writer.WriteDocumentationAndAttributes(member);
            Formatter.WriteKeyword("var");
            Formatter.Write(" ");
            Formatter.WriteKeyword("delegate");
            Formatter.Write("<");
            Writer.WriteTypeName(member.EventType);
            Formatter.Write("> ");
            Formatter.WriteDeclaration(member.Name, member);
            Formatter.Write(";");
            Formatter.WriteLine();
        }
        protected override void OnFieldDeclaration(IFieldDeclaration member)
        {
            Writer.WriteDocumentationAndAttributes(member);
            // A literal field is written as const Name = Value; using its initializer, with no
            // type and no visibility.
            if (member.Literal)
            {
                Formatter.WriteKeyword("const");
                Formatter.Write(" ");
                Formatter.WriteDeclaration(member.Name, member);
                Formatter.Write(" = ");
                Writer.WriteExpression(member.Initializer);
                Formatter.Write(";");
                Formatter.WriteLine();
                return;
            }

            // Private maps to private and family to protected. Any other field visibility writes
            // no modifier.
            WriteVariable("var", member.Visibility == FieldVisibility.Private, member.Visibility == FieldVisibility.Family, member.FieldType, member.Name, member);
        }
        /// <summary>
        /// function ReturnType Name(Type A, out Type B), then the body with the locals declared
        /// first, or ";" when the body is not shown.
        /// </summary>
        protected override void OnMethodDeclaration(IMethodDeclaration member)
        {
            Writer.WriteDocumentationAndAttributes(member);
            // The modifiers come in a fixed order of visibility, static, then final, e.g. private
            // static final function int Count().
            WriteVisibility(member.Visibility == MethodVisibility.Private, member.Visibility == MethodVisibility.Family);
            if (member.Static)
            {
                Formatter.WriteKeyword("static");
                Formatter.Write(" ");
            }
            if (member.Final)
            {
                Formatter.WriteKeyword("final");
                Formatter.Write(" ");
            }
            Formatter.WriteKeyword("function");
            Formatter.Write(" ");
            // A null return type and System.Void both write no type, so a void method becomes
            // function Foo(). Any other type is written before the name.
            IType returnType = member.ReturnType == null ? null : member.ReturnType.Type;
            ITypeReference returnReference = returnType as ITypeReference;
            if (returnType != null && !(returnReference != null && returnReference.Namespace == "System" && returnReference.Name == "Void"))
            {
                Writer.WriteTypeName(returnType);
                Formatter.Write(" ");
            }
            Formatter.WriteDeclaration(member.Name, member);
            Formatter.Write("(");
            bool first = true;
            foreach (IParameterDeclaration parameter in member.Parameters)
            {
                if (!first)
                    Formatter.Write(", ");
                first = false;
                // A by-reference parameter gets out, and the type writer writes only its element
                // type, so a ref int x and an out int x both become out int x.
                if (parameter.ParameterType is IReferenceType)
                {
                    Formatter.WriteKeyword("out");
                    Formatter.Write(" ");
                }
                Writer.WriteTypeName(parameter.ParameterType);
                Formatter.Write(" ");
                Formatter.WriteDeclaration(parameter.Name, parameter);
            }
            Formatter.Write(")");

            // When the body option is off or the method has no body, only the signature and ; are
            // written.
            if (!Writer.Option(UnrealScriptLanguageWriter.ShowMethodDeclarationBody) || member.Body == null)
            {
                Formatter.Write(";");
                Formatter.WriteLine();
                return;
            }

            Formatter.WriteLine();
            Formatter.Write("{");
            Formatter.WriteLine();
            Formatter.WriteIndent();
            // Locals are declared up front as local Type Name; lines, because the expression
            // writer writes a variable declaration as its name only.
            foreach (IVariableDeclaration local in member.Body.LocalVariables)
            {
                WriteVariable("local", false, false, local.VariableType, local.Name, local);
            }
            // A blank line separates locals from statements only when both are present.
            if (member.Body.LocalVariables.Count > 0 && member.Body.Statements.Count > 0)
                Formatter.WriteLine();
            foreach (IStatement statement in member.Body.Statements)
            {
                Writer.WriteStatement(statement);
            }
            // Outdent comes before the closing brace so the brace lines up with the signature.
            Formatter.WriteOutdent();
            Formatter.Write("}");
            Formatter.WriteLine();
        }
        /// <summary>
        /// The script has no properties; a property is written as a variable of its type.
        /// </summary>
        protected override void OnPropertyDeclaration(IPropertyDeclaration member)
        {
            Writer.WriteDocumentationAndAttributes(member);
            // Properties carry no visibility here, so each one becomes a plain var of its type.
            WriteVariable("var", false, false, member.PropertyType, member.Name, member);
        }
        protected override void OnEventReference(IEventReference member)
        {
            // References of every member kind write only the name, passing the member object with
            // it.
            Formatter.WriteReference(member.Name, string.Empty, member);
        }
        protected override void OnFieldReference(IFieldReference member)
        {
            Formatter.WriteReference(member.Name, string.Empty, member);
        }
        protected override void OnMethodReference(IMethodReference member)
        {
            Formatter.WriteReference(member.Name, string.Empty, member);
        }
        protected override void OnPropertyReference(IPropertyReference member)
        {
            Formatter.WriteReference(member.Name, string.Empty, member);
        }

        /// <summary>
        /// keyword [private|protected] Type Name;
        /// </summary>
        private void WriteVariable(string keyword, bool isPrivate, bool isProtected, IType type, string name, object target)
        {
            Formatter.WriteKeyword(keyword);
            Formatter.Write(" ");
            WriteVisibility(isPrivate, isProtected);
            Writer.WriteTypeName(type);
            Formatter.Write(" ");
            Formatter.WriteDeclaration(name, target);
            Formatter.Write(";");
            Formatter.WriteLine();
        }
        private void WriteVisibility(bool isPrivate, bool isProtected)
        {
            // Private wins if both flags are set; with neither set, nothing is written.
            if (isPrivate || isProtected)
            {
                Formatter.WriteKeyword(isPrivate ? "private" : "protected");
                Formatter.Write(" ");
            }
        }
    }
}

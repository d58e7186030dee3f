/*
 * Writes code-model nodes, with one method per node kind: assemblies and references, modules,
 * namespaces, types, fields, methods, properties, events, resources, statements and expressions.
 * Instances come from ILanguage.GetWriter, which takes a formatter and a configuration.
 */
namespace Pimp.CodeDom
{
    public interface ILanguageWriter
    {
        void WriteAssembly(IAssembly value);
        void WriteAssemblyReference(IAssemblyReference value);
        void WriteEventDeclaration(IEventDeclaration value);
        void WriteExpression(IExpression value);
        void WriteFieldDeclaration(IFieldDeclaration value);
        void WriteMethodDeclaration(IMethodDeclaration value);
        void WriteModule(IModule value);
        void WriteModuleReference(IModuleReference value);
        void WriteNamespace(INamespace value);
        void WritePropertyDeclaration(IPropertyDeclaration value);
        void WriteResource(IResource value);
        void WriteStatement(IStatement value);
        void WriteTypeDeclaration(ITypeDeclaration value);
    }
}

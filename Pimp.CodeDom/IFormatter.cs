/*
 * Output sink for language writers. It takes plain, keyword, literal, comment and declaration
 * text, indent and outdent, line breaks, name-value properties, and references linking text to a
 * target object.
 */
namespace Pimp.CodeDom
{
    public interface IFormatter
    {
        void Write(string value);
        void WriteComment(string value);
        void WriteDeclaration(string value);
        void WriteDeclaration(string value, object target);
        void WriteIndent();
        void WriteKeyword(string value);
        void WriteLine();
        void WriteLiteral(string value);
        void WriteOutdent();
        void WriteProperty(string name, string value);
        void WriteReference(string value, string description, object target);
    }
}

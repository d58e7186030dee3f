/*
 * Holds a name and a type string, both set once at construction and exposed read-only; the
 * constructor takes the name first and the type second.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    public class NamedObject
    {
        private string _type;
        private string _name;

        public NamedObject(string name, string type)
        {
            this._type = type;
            this._name = name;
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }

        public string Type
        {
            get
            {
                return this._type;
            }
        }
    }
}

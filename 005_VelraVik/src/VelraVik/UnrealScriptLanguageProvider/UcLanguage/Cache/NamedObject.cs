/*
 * Holds a name string and a type string, both set once in the constructor with no checks and
 * exposed only through getters.
 */
using System;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
	public class NamedObject
	{
		#region Fields (2) 

		private string _name;
		private string _type;

		#endregion Fields 

		#region Constructors (1) 

		public NamedObject(string name, string type)
		{
            _type = type;
			_name = name;
		}

		#endregion Constructors 

		#region Properties (2) 

		public string Name
		{
			get { return _name; }
		}

        public String Type
		{
            get { return _type; }
		}

		#endregion
	}
}

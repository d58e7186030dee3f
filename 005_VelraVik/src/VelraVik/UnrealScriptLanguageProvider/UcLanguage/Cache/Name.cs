/*
 * Stores strings in one static table shared by every Name value and keyed by the string's hash
 * code. A Name therefore carries only an int, and ToString looks its text up again each time. An
 * id of zero counts as empty.
 */
using System.Collections.Generic;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    public struct Name
    {
        #region Private Data Members
        private int _id;
        /// <summary>
        /// Add and GetText lock this table around each access, because all instances share it.
        /// </summary>
        static private Dictionary<int, string> _names = new Dictionary<int, string>();
        #endregion Private Data Members

        #region Public Constructors
        public Name(int id)
        {
            _id = id;
        }

        public Name(string name)
        {
            _id = Add(name);
        }
        #endregion Public Constructors

        #region Public Properties
        static public Name Empty
        {
            get { return new Name(0); }
        }

        public bool IsEmpty
        {
            get { return (_id == 0); }
        }
        #endregion Public Properties

        #region Public Methods
        public override string ToString()
        {
            return GetText(_id);
        }
        #endregion Public Methods

        #region Private Methods
        static private void Reset()
        {
            _names = new Dictionary<int, string>();
        }

        static private int Add(string name)
        {
            // The id is the string's GetHashCode, so equal strings get the same id in a process,
            // and adding a string again overwrites the same entry.
            int hash = name.GetHashCode();
            lock (_names)
            {
                _names[hash] = name;
            }
            return hash;
        }

        static private string GetText(int id)
        {
            lock (_names)
            {
                // An id with no entry yields null text rather than throwing.
                if (_names.ContainsKey(id))
                    return _names[id];
                return null;
            }
        }
        #endregion Private Methods
    }
}

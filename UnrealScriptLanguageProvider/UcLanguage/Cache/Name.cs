namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the name of an identifier compactly and in a way that two instances of the same identifier are
    /// guaranteed to produce the same object, even if they were independently created using the <see cref="Name"/>
    /// constructor.
    /// </summary>
    public struct Name
    {
        private int _id;

        private static Dictionary<int, string> _names = new Dictionary<int, string>();

        /// <summary>
        /// Initializes a new <see cref="Name"/> to the specified name, which is assumed to
        /// have already been added to <see cref="Name"/> at some point.
        /// </summary>
        /// <param name="id">The result of a previous call to <see cref="GetHashCode()"/> on some string.</param>
        public Name(int id)
        {
            _id = id;
        }

        /// <summary>
        /// Initializes a new <see cref="Name"/> to the specified string.
        /// </summary>
        /// <param name="name">The name to add to the cache.</param>
        public Name(string name)
        {
            // The id is the string's hash code, so two different strings with the same hash share
            // an id and the later one replaces the earlier text.
            _id = Add(name);
        }

        /// <summary>
        /// Gets an empty name.
        /// </summary>
        public static Name Empty
        {
            get
            {
                // Zero is reserved to mean empty, so a string whose hash is zero cannot be told
                // apart from an empty name.
                return new Name(0);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is an empty name.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this._id == 0;
            }
        }

        /// <summary>
        /// Converts the <see cref="Name"/> to a human-readable string representation.
        /// </summary>
        /// <returns>The string representation of the <see cref="Name"/>; <see langword="null" /> if this instance is invalid.</returns>
        public override string ToString()
        {
            // Returns null when the id was never added, including for an empty name.
            return GetText(_id);
        }

        private static void Reset()
        {
            // Replacing the dictionary means a thread already locking the old instance is not
            // excluded from one using the new instance.
            _names = new Dictionary<int, string>();
        }

        private static int Add(string name)
        {
            int hashcode = name.GetHashCode();
            // Names can be added from background threads, so every access to the shared table
            // takes this lock.
            lock (_names)
            {
                _names[hashcode] = name;
            }

            return hashcode;
        }

        private static string GetText(int id)
        {
            lock (_names)
            {
                string value;
                if (_names.TryGetValue(id, out value))
                    return value;

                return null;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Pimp.CodeDom
{
    public partial class AssemblyReference
    {
        private byte[] _publicKeyToken;

        public IModule Context { get; set; }

        public string Culture { get; set; }

        public byte[] HashValue { get; set; }

        public string Name { get; set; }

        public byte[] PublicKey { get; set; }

        /// <summary>
        /// When not set, computed from PublicKey: the last 8 bytes of its SHA-1 hash, reversed.
        /// </summary>
        public byte[] PublicKeyToken
        {
            get
            {
                if (_publicKeyToken == null && PublicKey != null && PublicKey.Length > 0)
                {
                    using (SHA1 sha = SHA1.Create())
                    {
                        byte[] hash = sha.ComputeHash(PublicKey);
                        return hash.Skip(hash.Length - 8).Reverse().ToArray();
                    }
                }
                return _publicKeyToken;
            }
            set { _publicKeyToken = value; }
        }

        public bool Retargetable { get; set; }

        public Version Version { get; set; }

        /// <summary>
        /// Looks for the assembly among those of the manager that owns Context's assembly, and
        /// else asks that manager to load it beside Context.
        /// </summary>
        public virtual IAssembly Resolve()
        {
            IAssemblyManager manager = Context == null || Context.Assembly == null ? null : Context.Assembly.AssemblyManager;
            if (manager == null)
                return null;

            foreach (IAssembly assembly in manager.Assemblies)
            {
                if (CompareTo(assembly) == 0)
                    return assembly;
            }

            return manager.Load(this, Context.Location);
        }

        /// <summary>
        /// Orders by name (ignoring case), then version, then culture.
        /// </summary>
        public int CompareTo(IAssemblyReference other)
        {
            if (other == null)
                return 1;

            int result = string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase);
            if (result == 0)
                result = Comparer<Version>.Default.Compare(Version, other.Version);
            if (result == 0)
                result = string.Compare(Culture ?? string.Empty, other.Culture ?? string.Empty, StringComparison.OrdinalIgnoreCase);
            return result;
        }
    }
}

using System;

namespace Pimp.CodeDom
{
    public partial class AssemblyManager
    {
        /// <summary>
        /// Asks the Resolver for the assembly; a found one is added and AssemblyLoaded raised.
        /// </summary>
        public IAssembly Load(IAssemblyReference value, string localPath)
        {
            IAssembly assembly = Resolver == null ? null : Resolver.Resolve(value, localPath);
            return assembly == null ? null : Add(assembly);
        }

        /// <summary>
        /// Reads the assembly file reflection-only and adds it; raises AssemblyLoaded.
        /// </summary>
        public IAssembly LoadFile(string location)
        {
            return Add(Helpers.DotNetAssemblyManager.Instance.LoadFile(location));
        }

        private IAssembly Add(IAssembly assembly)
        {
            Assemblies.Add(assembly);
            OnAssemblyLoaded(EventArgs.Empty);
            return assembly;
        }
    }
}

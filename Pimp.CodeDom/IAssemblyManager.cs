/*
 * Contract for loading, saving and unloading assemblies. It exposes the loaded set, a comparer, a
 * resolver, a Symbols flag, and AssemblyLoaded and AssemblyUnloaded events.
 */
using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public interface IAssemblyManager
    {
        event EventHandler AssemblyLoaded;
        event EventHandler AssemblyUnloaded;
        System.Collections.Generic.ICollection<IAssembly> Assemblies { get; }
        IAssemblyComparer Comparer { get; set; }
        IAssemblyResolver Resolver { get; set; }
        bool Symbols { get; set; }
        IAssembly Load(IAssemblyReference value, string localPath);
        IAssembly LoadFile(string location);
        void SaveFile(IAssembly value, string location);
        void Unload(IAssembly value);
    }
}

using System.IO;
using Pimp.CodeDom.Helpers;

namespace Pimp.CodeDom
{
    public partial class AssemblyResolver
    {
        /// <summary>
        /// Looks for Name.dll, then Name.exe, in localPath (a folder, or a file whose folder is
        /// used) and loads the first found; null when there is none.
        /// </summary>
        public IAssembly Resolve(IAssemblyReference value, string localPath)
        {
            string directory = Directory.Exists(localPath) ? localPath : Path.GetDirectoryName(localPath);
            foreach (string extension in new[] { ".dll", ".exe" })
            {
                string path = Path.Combine(directory ?? string.Empty, value.Name + extension);
                if (File.Exists(path))
                    return DotNetAssemblyManager.Instance.LoadFile(path);
            }
            return null;
        }
    }
}

using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
    internal static class UcHelperMethods
    {
        /// <summary>
        /// The icon the system associates with the file, at the large or the small icon size; null when the
        /// file does not exist.
        /// </summary>
        public static Icon GetFileIcon(string path, bool large)
        {
            if (!File.Exists(path))
                return null;

            using (Icon icon = Icon.ExtractAssociatedIcon(path))
            {
                return icon == null ? null : new Icon(icon, large ? SystemInformation.IconSize : SystemInformation.SmallIconSize);
            }
        }
    }
}

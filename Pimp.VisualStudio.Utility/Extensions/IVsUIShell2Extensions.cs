using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Pimp.VisualStudio.Utility.Extensions
{
    /// <summary>
    /// The shell's folder picker, so it is parented and themed like the IDE's own dialogs.
    /// </summary>
    public static class IVsUIShell2Extensions
    {
        private const int MaxPath = 260;

        /// <summary>The folder last chosen under each dialog key.</summary>
        private static readonly Dictionary<Guid, string> LastDirectories = new Dictionary<Guid, string>();

        /// <summary>
        /// Shows the folder picker and returns the chosen folder, or null when the user cancels. Without
        /// an initial directory it starts where the last pick under <paramref name="dialogKey"/> ended.
        /// </summary>
        public static string GetDirectoryViaBrowseDialog(this IVsUIShell2 shell, IntPtr owner, Guid dialogKey, string title, string initialDirectory, bool useInitialDirectory)
        {
            string lastDirectory;
            lock (LastDirectories)
                LastDirectories.TryGetValue(dialogKey, out lastDirectory);

            IntPtr buffer = Marshal.AllocCoTaskMem(MaxPath * sizeof(char));
            try
            {
                var browseInfo = new[]
                {
                    new VSBROWSEINFOW
                    {
                        lStructSize = (uint)Marshal.SizeOf(typeof(VSBROWSEINFOW)),
                        hwndOwner = owner,
                        pwzDlgTitle = title,
                        pwzDirName = buffer,
                        nMaxDirName = MaxPath,
                        pwzInitialDir = useInitialDirectory ? initialDirectory : lastDirectory
                    }
                };

                int hr = shell.GetDirectoryViaBrowseDlgEx(browseInfo, null, null, null, null);
                if (hr == VSConstants.OLE_E_PROMPTSAVECANCELLED)
                    return null;
                ErrorHandler.ThrowOnFailure(hr);

                string directory = Marshal.PtrToStringUni(buffer);
                lock (LastDirectories)
                    LastDirectories[dialogKey] = directory;
                return directory;
            }
            finally
            {
                Marshal.FreeCoTaskMem(buffer);
            }
        }
    }
}

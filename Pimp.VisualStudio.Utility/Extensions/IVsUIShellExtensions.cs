using System;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Pimp.VisualStudio.Utility.Extensions
{
    /// <summary>
    /// Shows message boxes through the shell, so they are parented and themed like the IDE's own.
    /// </summary>
    public static class IVsUIShellExtensions
    {
        /// <summary>
        /// The Windows Forms values map onto the shell's: buttons and results share their numbers,
        /// each icon is a multiple of 16 of OLEMSGICON and each default button a multiple of 256 of
        /// OLEMSGDEFBUTTON. A null title gives the shell's default caption.
        /// </summary>
        public static DialogResult ShowMessageBox(this IVsUIShell shell, string text, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            var clsid = Guid.Empty;
            int result;
            ErrorHandler.ThrowOnFailure(shell.ShowMessageBox(0, ref clsid, title, text, null, 0, (OLEMSGBUTTON)buttons, (OLEMSGDEFBUTTON)((int)defaultButton / 256), (OLEMSGICON)((int)icon / 16), 0, out result));
            return (DialogResult)result;
        }
    }
}

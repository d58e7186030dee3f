// Stand-in for the icon helper of Visual Studio's Navigate To implementation, which is internal
// there and served by no package. A small working replacement: it draws a WPF bitmap into a
// Windows Forms icon, the form in which Navigate To items carry their glyph. Compiled into the main
// assembly (UnrealScriptLanguageProvider).
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;

namespace Microsoft.VisualStudio.Language.NavigateTo.Implementation
{
    public static class Utilities
    {
        public static Icon ConvertBitmapSourceToIcon(BitmapSource source)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                stream.Position = 0;
                using (var bitmap = new Bitmap(stream))
                {
                    // The icon is made from a copy of the bitmap's handle, so it outlives the bitmap.
                    return (Icon)Icon.FromHandle(bitmap.GetHicon()).Clone();
                }
            }
        }
    }
}

/*
 * Reads a package file's header to find out whether its flags field has the debug-info bit set.
 * The header can be in either byte order, and any file that ends early yields false.
 */
using System;
using System.IO;
using System.Net;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage {
  internal static class UpkUtilities {
    public static bool PackageHasDebugInfo(string package) {
      if (String.IsNullOrEmpty(package))
        throw new ArgumentNullException("package");
      if (!File.Exists(package))
        throw new ArgumentException("Package does not exist", "package");

      try {
        using (BinaryReader reader = new BinaryReader(File.OpenRead(package))) {
          uint magic = reader.ReadUInt32();
          // The byte-swapped form of the expected first word means the header is in the opposite
          // byte order; any other value is rejected.
          bool networkByteOrder = magic == 0xC1832A9E;
          if (!networkByteOrder && magic != 0x9E2A83C1)
            return false;

          int version = reader.ReadInt32();
          int licenseeVersion = reader.ReadInt32();
          int headersize = reader.ReadInt32();
          if (networkByteOrder)
            headersize = IPAddress.NetworkToHostOrder(headersize);
          // Skips forward by the header-size value from the current position; the flags field is
          // read right after it.
          reader.BaseStream.Seek(headersize, SeekOrigin.Current);
          PackageFlags flags = (PackageFlags)reader.ReadInt32();
          // Only the header size and flags are converted to host order, because they are the only
          // fields used.
          if (networkByteOrder)
            flags = (PackageFlags)IPAddress.NetworkToHostOrder((int)flags);

          return (flags & PackageFlags.ContainsDebugInfo) == PackageFlags.ContainsDebugInfo;
        }
      } catch (EndOfStreamException) {
        return false;
      }
    }

    [Flags]
    private enum PackageFlags {
      ContainsDebugInfo = 0x00400000,
      ContainsScript = 0x00200000
    }
  }
}

// Stand-in for the Windows Script Host's COM library (IWshRuntimeLibrary), which has no package
// and needs COM: only what Remover calls. The target is read from the .lnk file itself.
namespace IWshRuntimeLibrary
{
    using System;
    using System.IO;
    using System.Text;

    public interface IWshShortcut
    {
        string TargetPath { get; }
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(File.ReadAllBytes(pathLink));
        }

        private class WshShortcut : IWshShortcut
        {
            public WshShortcut(byte[] link)
            {
                // Shell Link format: LinkFlags at 0x14; HasLinkTargetIDList (1) puts a sized ID
                // list after the 0x4C-byte header, and HasLinkInfo (2) the LinkInfo after that.
                var flags = BitConverter.ToInt32(link, 0x14);
                var info = 0x4C + ((flags & 1) != 0 ? 2 + BitConverter.ToUInt16(link, 0x4C) : 0);
                // LinkInfo flag VolumeIDAndLocalBasePath (1): the local base path, then the
                // common path suffix, at the offsets given at 16 and 24.
                if ((flags & 2) != 0 && (BitConverter.ToInt32(link, info + 8) & 1) != 0)
                {
                    TargetPath = ReadString(link, info + BitConverter.ToInt32(link, info + 16))
                        + ReadString(link, info + BitConverter.ToInt32(link, info + 24));
                }
            }

            public string TargetPath { get; } = string.Empty;

            private static string ReadString(byte[] link, int start)
            {
                return Encoding.Default.GetString(link, start, Array.IndexOf(link, (byte)0, start) - start);
            }
        }
    }
}

namespace Unpin.Tests
{
    using System;
    using System.IO;
    using System.Text;
    using Xunit;

    public class RemoverTests
    {
        [Fact]
        public void UnpinIcoFindsOnlyTheLinkToAnExistingFile()
        {
            var profile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var pinned = Path.Combine(profile, "AppData", "Roaming", "Microsoft", "Internet Explorer", "Quick Launch", "User Pinned", "TaskBar");
            Directory.CreateDirectory(pinned);
            var file = Path.Combine(profile, "app.exe");
            File.WriteAllText(file, "");
            WriteLink(Path.Combine(pinned, "other.lnk"), Path.Combine(profile, "other.exe"));
            WriteLink(Path.Combine(pinned, "app.lnk"), file);
            Environment.SetEnvironmentVariable("userprofile", profile);
            var output = new StringWriter();
            Console.SetOut(output);

            Program.Main(new[] { profile, "app.exe" });
            Assert.Equal(new[] { file, "File exist", "Link found", "" }, output.ToString().Split('\n'));

            output.GetStringBuilder().Clear();
            Program.Main(new[] { profile, "missing.exe" });
            Assert.Equal(Path.Combine(profile, "missing.exe") + "\n", output.ToString());
        }

        /// <summary>
        /// Writes a Shell Link file whose LinkInfo holds the target as its local base path.
        /// </summary>
        private static void WriteLink(string path, string target)
        {
            var text = Encoding.Default.GetBytes(target + "\0\0");
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                // Header: its size, CLSID, LinkFlags HasLinkInfo, then the rest of its 0x4C bytes.
                writer.Write(0x4C);
                writer.Write(new byte[16]);
                writer.Write(2);
                writer.Write(new byte[0x4C - 24]);
                // LinkInfo: size, header size, flags, VolumeID, local base path, network link and
                // common path suffix offsets; the suffix is the empty string after the base path.
                foreach (var value in new[] { 28 + text.Length, 28, 1, 0, 28, 0, 28 + text.Length - 1 })
                {
                    writer.Write(value);
                }
                writer.Write(text);
            }
        }
    }
}

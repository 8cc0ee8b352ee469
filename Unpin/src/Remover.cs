/*
 * Unpins a file from the Windows taskbar: when the file at dirPath plus fileName exists, it scans
 * the shortcuts in the user's pinned-taskbar folder, resolves each target through a WSH shortcut
 * object, and runs the "taskbarunpin" shell verb on the first shortcut pointing at that path.
 * Every exception is swallowed, so callers get no failure signal.
 */
namespace Unpin
{
    using System;
    using System.IO;
    using System.Diagnostics;
    using IWshRuntimeLibrary;
    using System.Linq;

    public static class Remover 
    {
        public static void UnpinIco(string dirPath, string fileName)
        {
            try
            {
                var iconPath = Path.Combine(dirPath, fileName);
                Console.WriteLine(iconPath);
                if (File.Exists(iconPath)){
                    Console.WriteLine("File exist");
                
                    var appDataPath = Environment.GetEnvironmentVariable("userprofile") + "\\AppData\\Roaming\\Microsoft\\Internet Explorer\\Quick Launch\\User Pinned\\TaskBar";
                    // The suffix test is case-sensitive, so ".LNK" files are skipped.
                    var appLinks = Directory.GetFiles(appDataPath).Where(x => x.EndsWith(".lnk")); 
                    foreach (var link in appLinks)
                    {
                        var targetFile = GetShortcutTargetFile(link);
                        // This is plain ordinal equality, so a target differing only in letter
                        // case does not match.
                        if (targetFile == iconPath)
                        {
                            Console.WriteLine("Link found");
                            ProcessStartInfo startInfo = new ProcessStartInfo{Verb="taskbarunpin", UseShellExecute=true, FileName=link};
                            // Process.Start can return null under shell execute, hence the
                            // null-conditional dispose.
                            Process.Start(startInfo)?.Dispose();
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static string GetShortcutTargetFile(string shortcutFilename)
        {
            try {
                var shell = new WshShell();
                var shortcut = (IWshShortcut)shell.CreateShortcut(shortcutFilename);
                return shortcut.TargetPath;
            }
            catch (Exception) { }
            // An empty result means the shortcut could not be read, and it matches no existing
            // path.
            return string.Empty;
        }
    }
}

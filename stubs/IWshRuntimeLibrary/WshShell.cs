// Stand-in for Windows Script Host's IWshRuntimeLibrary, which is not on this machine: only the
// members that Link calls. Save writes a shortcut file that holds the target path.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        public WshShortcut(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; private set; }
        public string TargetPath { get; set; }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FullName));
            File.WriteAllText(FullName, TargetPath);
        }
    }
}

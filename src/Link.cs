using System;
using System.IO;
using IWshRuntimeLibrary;

namespace PDF_Signer_Icon
{
    /// <summary>
    /// Shortcut (.lnk) in a special folder, written through Windows Script Host.
    /// </summary>
    public static class Link
    {
        private static string LinkPath(Environment.SpecialFolder folder, string name)
        {
            return Path.Combine(Environment.GetFolderPath(folder), name + ".lnk");
        }

        public static bool Exists(Environment.SpecialFolder folder, string name)
        {
            return System.IO.File.Exists(LinkPath(folder, name));
        }

        /// <summary>
        /// create = true writes the shortcut to target; create = false removes it.
        /// </summary>
        public static void Update(Environment.SpecialFolder folder, string target, string name, bool create)
        {
            string linkPath = LinkPath(folder, name);
            if (create)
            {
                WshShell shell = new WshShell();
                IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(linkPath);
                shortcut.TargetPath = target;
                shortcut.Save();
            }
            else if (System.IO.File.Exists(linkPath))
            {
                System.IO.File.Delete(linkPath);
            }
        }
    }
}

// Stand-in for Windows Script Host's COM library IWshRuntimeLibrary, which does not exist off Windows.
// Only the members that UnInstall calls: a shortcut is saved as a plain-text file holding its target,
// description and icon, at the path it was created for.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShellClass
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            private readonly string pathLink;

            public WshShortcut(string PathLink)
            {
                pathLink = PathLink;
            }

            public string TargetPath { get; set; }
            public string Description { get; set; }
            public string IconLocation { get; set; }

            public void Save()
            {
                string folder = Path.GetDirectoryName(pathLink.Replace('\\', Path.DirectorySeparatorChar));
                if (folder != "")
                {
                    Directory.CreateDirectory(folder);
                }
                File.WriteAllText(pathLink, "TargetPath=" + TargetPath + "\r\nDescription=" + Description + "\r\nIconLocation=" + IconLocation + "\r\n");
            }
        }
    }
}

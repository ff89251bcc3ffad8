// Stand-in for IWshRuntimeLibrary, the interop assembly of Windows Script Host. A shortcut is
// saved as a small text file, one Name=value line per property.
namespace IWshRuntimeLibrary
{
    using System;
    using System.IO;

    public interface WshShell
    {
        IWshCollection SpecialFolders { get; }

        object CreateShortcut(string PathLink);
    }

    public interface IWshCollection
    {
        object Item(ref object Index);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Description { get; set; }
        string Arguments { get; set; }
        string Hotkey { get; set; }
        string WorkingDirectory { get; set; }

        void Save();
    }

    public class WshShellClass : WshShell, IWshCollection
    {
        public IWshCollection SpecialFolders
        {
            get { return this; }
        }

        /// <summary>
        /// Gives the user's desktop folder for "Desktop".
        /// </summary>
        public object Item(ref object Index)
        {
            // Only "Desktop" gives a folder here and every other name gives null, unlike Windows
            // Script Host, whose SpecialFolders also resolves names such as "Programs" and
            // "StartMenu".
            return "Desktop".Equals(Index) ? Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) : null;
        }

        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private string path;

        public WshShortcut(string path)
        {
            this.path = path;
        }

        public string TargetPath { get; set; }
        public string Description { get; set; }
        public string Arguments { get; set; }
        public string Hotkey { get; set; }
        public string WorkingDirectory { get; set; }

        public void Save()
        {
            File.WriteAllLines(path, new string[] {
                "TargetPath=" + TargetPath, "Description=" + Description, "Arguments=" + Arguments,
                "Hotkey=" + Hotkey, "WorkingDirectory=" + WorkingDirectory });
        }
    }
}

// Stand-in for Fenvato.UpdateBase, the maker's update library, which no registry serves.
namespace Fenvato.UpdateBase
{
    using System.Collections;
    using System.IO;

    public static class Utilities
    {
        /// <summary>
        /// One entry per subfolder of Installers in the current directory: its path, and the file
        /// in it to run. A subfolder without a file is left out.
        /// </summary>
        public static Hashtable SearchForInstallers()
        {
            Hashtable installers = new Hashtable();
            string folder = Path.Combine(Directory.GetCurrentDirectory(), "Installers");
            if (Directory.Exists(folder))
            {
                foreach (string subfolder in Directory.GetDirectories(folder))
                {
                    string[] files = Directory.GetFiles(subfolder);
                    if (files.Length > 0)
                    {
                        installers.Add(subfolder, files[0]);
                    }
                }
            }
            return installers;
        }
    }
}

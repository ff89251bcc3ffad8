namespace Fenvato.SpeedList
{
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Integrates SpeedList with the Elsavan Desktop, by copying its install files into the
    /// desktop's DATADIR.
    /// </summary>
    public class MiscInstaller
    {
        /// <summary>
        /// Stores the folder whose files are installed; null when there is none.
        /// </summary>
        private string _basePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="MiscInstaller"/> class without a base folder.
        /// </summary>
        public MiscInstaller()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MiscInstaller"/> class.
        /// </summary>
        /// <param name="assemblyPath">The assembly path, ending with a backslash.</param>
        /// <param name="relativeFolder">The folder of the install files, relative to the assembly path.</param>
        public MiscInstaller(string assemblyPath, string relativeFolder)
        {
            this._basePath = assemblyPath + relativeFolder;
        }

        /// <summary>
        /// Determines whether the Elsavan Desktop is installed, by reading its location manager.
        /// </summary>
        public static bool IsElsavanDesktopInstalled()
        {
            try
            {
                new FocalpointPathnames(LocationManagerPathname());
                return true;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (FocalpointPathnames.ElsavanDesktopNotInstalledException)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the files of the base folder into DATADIR\&lt;application name&gt;. A missing base
        /// folder copies nothing.
        /// </summary>
        /// <param name="applicationPathname">The complete pathname of the application.</param>
        public void Install(string applicationPathname)
        {
            string target = ApplicationFolder(applicationPathname);
            if (Directory.Exists(this._basePath))
            {
                Directory.CreateDirectory(target);
                foreach (string file in Directory.GetFiles(this._basePath))
                {
                    File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
                }
            }
        }

        /// <summary>
        /// Deletes the folder that Install fills.
        /// </summary>
        /// <param name="applicationPathname">The complete pathname of the application.</param>
        public void Uninstall(string applicationPathname)
        {
            string target = ApplicationFolder(applicationPathname);
            if (Directory.Exists(target))
            {
                Directory.Delete(target, true);
            }
        }

        /// <summary>
        /// Gets DATADIR\&lt;application name&gt;; the location manager throws
        /// ElsavanDesktopNotInstalledException when the desktop is not installed.
        /// </summary>
        private static string ApplicationFolder(string applicationPathname)
        {
            FocalpointPathnames pathnames = new FocalpointPathnames(LocationManagerPathname());
            return Path.Combine(pathnames.DATADIR, Path.GetFileNameWithoutExtension(applicationPathname));
        }

        /// <summary>
        /// The location manager is the interop assembly in SpeedList's own folder.
        /// </summary>
        private static string LocationManagerPathname()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Interop.LOCATIONMGRLib.dll");
        }
    }
}

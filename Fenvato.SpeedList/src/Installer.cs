/*
 * Runs setup-time hooks for the SpeedList application. Install silently runs an external SpeedList
 * installer, found by Utilities.SearchForInstallers, before the base install. Commit then either
 * switches the application's config to standalone mode, when MiscInstaller reports that Elsavan
 * Desktop is absent, or creates a desktop shortcut and runs MiscInstaller.Install. Rollback and
 * Uninstall hand off to MiscInstaller.Uninstall and show a message box, instead of failing, on
 * ElsavanDesktopNotInstalledException. Every step works on the two paths computed once in the
 * constructor.
 */
namespace Fenvato.SpeedList
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Configuration.Install;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using Fenvato.UpdateBase;

    /// <summary>
    /// Installer class for SpeedList.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Assembly Path.
        /// </summary>
        private string _assemblyPath;

        /// <summary>
        /// The complete pathname of the SpeedList application.
        /// </summary>
        private string _applicationPathname;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="Installer"/> class.
        /// </summary>
        public Installer()
        {
            this.InitializeComponent();
            // The trailing backslash matters because later code appends names directly. For
            // example, an assembly in C:\Prog\SpeedList gives _assemblyPath "C:\Prog\SpeedList\"
            // and _applicationPathname "C:\Prog\SpeedList\Fenvato.SpeedList.exe".
            this._assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
            this._applicationPathname = this._assemblyPath + "Fenvato.SpeedList.exe";
        }

        /// <summary>
        /// Perform the installation tasks.
        /// </summary>
        /// <param name="stateSaver">The state saver.</param>
        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Install(IDictionary stateSaver)
        {
            // Search and launch the Speedlist installer, if any
            Hashtable paths = Utilities.SearchForInstallers();
            // A null or empty result skips straight to base.Install.
            if ((paths != null) && (paths.Count > 0))
            {
                foreach (DictionaryEntry key in paths)
                {
                    string iPath = (string)key.Key;

                    // The match is case-sensitive, so a key containing only "SpeedList" with a
                    // capital L does not match. The key is tested, but the value is what gets
                    // launched.
                    if (iPath.Contains("Speedlist"))
                    {
                        try
                        {
                            // The running application is stopped first so its files are not in use
                            // while the other installer runs. Any failure is swallowed so the
                            // install goes on.
                            this.StopProcess("Fenvato.SpeedList", "Fenvato.SpeedList.exe");
                        }
                        catch
                        {
                            // Ignore
                        }

                        // The installer runs hidden with the argument "/S". WaitForExit blocks
                        // until it ends, so base.Install only runs after it has finished or failed
                        // to start.
                        ProcessStartInfo myStartInfo;
                        myStartInfo = new ProcessStartInfo();
                        myStartInfo.FileName = key.Value.ToString();
                        myStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        myStartInfo.CreateNoWindow = true;
                        myStartInfo.UseShellExecute = false;
                        myStartInfo.Arguments = "/S";
                        try
                        {
                            using (Process centralInstaller = Process.Start(myStartInfo))
                            {
                                centralInstaller.WaitForExit();
                            }
                        }
                        catch
                        {
                            // Ignore
                        }

                        // Only the first matching entry is launched. Hashtable enumeration order
                        // is not defined, so if several keys match, which one runs is not fixed.
                        break;
                    }
                }
            }

            // This runs whether or not an external installer was found, started or succeeded.
            base.Install(stateSaver);
        }

        /// <summary>
        /// Stops the application process.
        /// </summary>
        /// <param name="processToLookFor">Process to look for.</param>
        /// <param name="moduleToLookFor">Module to look for.</param>
        public bool StopProcess(string processToLookFor, string moduleToLookFor)
        {
            bool stopped = false;
            // The process name is given without ".exe". A process is only killed if one of its
            // loaded modules has a file name containing moduleToLookFor.
            Process[] procs = Process.GetProcessesByName(processToLookFor);
            if (procs != null)
            {
                if (procs.Length > 0)
                {
                    bool procFound = false;
                    foreach (Process pr in procs)
                    {
                        // Processes whose name contains ".vshost." are skipped, so they are never
                        // killed.
                        if (pr.ProcessName.Contains(".vshost."))
                        {
                            continue;
                        }

                        if (pr.Modules != null)
                        {
                            if (pr.Modules.Count > 0)
                            {
                                foreach (ProcessModule mod in pr.Modules)
                                {
                                    if ((mod != null) && (!string.IsNullOrEmpty(mod.FileName)))
                                    {
                                        // Both sides are upper-cased, so the check ignores case.
                                        // For example, "c:\app\fenvato.speedlist.exe" matches
                                        // "Fenvato.SpeedList.exe".
                                        if (mod.FileName.ToUpper().Contains(moduleToLookFor.ToUpper()))
                                        {
                                            pr.Kill();
                                            // Kill only starts the termination, so wait until the
                                            // files are released.
                                            pr.WaitForExit();
                                            stopped = true;
                                            procFound = true;
                                            break;
                                        }
                                    }
                                }
                                // procFound also ends the outer loop, so at most one process is
                                // stopped per call and the result is true only when that happened.
                                if (procFound)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return stopped;
        }

        /// <summary>
        /// Perform a Commit operation.
        /// </summary>
        /// <param name="savedState">The saved state.</param>
        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Commit(IDictionary savedState)
        {
            // The base commit completes before the Elsavan Desktop check, so the standalone path
            // below edits files that are already committed.
            base.Commit(savedState);

            bool elsavanDesktopInstalled = MiscInstaller.IsElsavanDesktopInstalled();

            if (!elsavanDesktopInstalled)
            {
                // Answering No throws InstallException, which fails the commit. Answering Yes
                // falls through to the standalone configuration.
                if (DialogResult.No == MessageBox.Show("Elsavan Desktop not installed, would you like to install Speedlist Standalone version only?", "Elsavan Desktop is not installed", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    throw new InstallException("In order to install Speedlist for Elsavan Desktop you need to install Elsavan Desktop first.");
                }

                // Elsavan Desktop is not installed, so make Speedlist run as a standalone application.
                Configuration config = ConfigurationManager.OpenExeConfiguration(this._applicationPathname);
                // The casts and lookups assume the exe's config has an applicationSettings group
                // and a userSettings group, each holding a Fenvato.SpeedList.Properties.Settings
                // section. A missing group or setting would throw here.
                ApplicationSettingsGroup appSettingsGroup = (ApplicationSettingsGroup)config.GetSectionGroup("applicationSettings");
                ClientSettingsSection clientSettingsSection = (ClientSettingsSection)appSettingsGroup.Sections["Fenvato.SpeedList.Properties.Settings"];
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // ValueXml takes an XmlNode, so a small document is built and its root,
                // <value>elsavanWebServices</value>, becomes the setting's new value.
                doc.LoadXml("<value/>");
                doc.InnerXml = "<value>elsavanWebServices</value>";
                // The standalone version talks to Elsavan Web Services instead of going through
                // the desktop.
                clientSettingsSection.Settings.Get("activeCommunicationMethod").Value.ValueXml = doc.FirstChild;

                UserSettingsGroup userSettingsGroup = (UserSettingsGroup)config.GetSectionGroup("userSettings");
                ClientSettingsSection userSettingsSection = (ClientSettingsSection)userSettingsGroup.Sections["Fenvato.SpeedList.Properties.Settings"];
                System.Xml.XmlNode embedNode = userSettingsSection.Settings.Get("EmbedInDesktop").Value.ValueXml;
                doc = new System.Xml.XmlDocument();
                doc.LoadXml("<value/>");
                // EmbedInDesktop is replaced the same way, with the node <value>False</value>.
                doc.InnerXml = "<value>False</value>";
                userSettingsSection.Settings.Get("EmbedInDesktop").Value.ValueXml = doc.FirstChild;
                
                // Save writes both setting changes back to the application's config. The return
                // then skips the shortcut and MiscInstaller steps, which are only for the Elsavan
                // Desktop case.
                config.Save();

                return;
            }

            try
            {
                // A shortcut failure is shown to the user but does not stop the MiscInstaller step
                // that follows.
                this.CreateShortcut(this._applicationPathname, "\\SpeedList.lnk", "Shortcut to SpeedList", string.Empty, string.Empty, @"C:\");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            try
            {
                // MiscInstaller gets the install folder and the TemporaryInstallFiles subfolder
                // name. Its ElsavanDesktopNotInstalledException is wrapped in InstallException so
                // the commit fails.
                MiscInstaller instance = new MiscInstaller(this._assemblyPath, @"TemporaryInstallFiles\");
                instance.Install(this._applicationPathname);
            }
            catch (FocalpointPathnames.ElsavanDesktopNotInstalledException ex)
            {
                throw new InstallException("Error while gathering information about Elsavan Desktop installation. Elsavan Desktop is not installed or the installation is corrupted. It's not possible to continue with the installation of Speedlist for Elsavan Desktop.", ex);
            }
        }

        /// <summary>
        /// Creates the shortcut.
        /// </summary>
        /// <param name="SourceFile">The source file.</param>
        /// <param name="ShortcutFile">The shortcut file.</param>
        /// <param name="Description">The description.</param>
        /// <param name="Arguments">The arguments.</param>
        /// <param name="HotKey">The hot key.</param>
        /// <param name="WorkingDirectory">The working directory.</param>
        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public void CreateShortcut(string SourceFile, string ShortcutFile, string Description, string Arguments, string HotKey, string WorkingDirectory)
        {
            // An empty string is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(SourceFile))
            {
                throw new ArgumentNullException("SourceFile");
            }

            if (string.IsNullOrEmpty(ShortcutFile))
            {
                throw new ArgumentNullException("ShortcutFile");
            }

            IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();

            string desktop;
            object desktopFolder = "Desktop";
            // This looks up the desktop special folder. ShortcutFile is appended with no
            // separator, so it must start with a backslash, as "\\SpeedList.lnk" does.
            desktop = (string)shell.SpecialFolders.Item(ref desktopFolder);

            IWshRuntimeLibrary.IWshShortcut sh = (IWshRuntimeLibrary.IWshShortcut)
                shell.CreateShortcut(desktop + ShortcutFile);
            sh.TargetPath = SourceFile;
            sh.Description = Description;

            // Empty arguments and hotkey leave the shortcut's defaults in place.
            if (!string.IsNullOrEmpty(Arguments))
            {
                sh.Arguments = Arguments;
            }

            if (!string.IsNullOrEmpty(HotKey))
            {
                sh.Hotkey = HotKey;
            }

            // The shortcut's working directory is set from the desktop folder found above, not
            // from the WorkingDirectory parameter.
            if (!string.IsNullOrEmpty(desktop))
            {
                sh.WorkingDirectory = desktop;
            }

            try
            {
                // A save failure is shown in a message box and not rethrown, so callers such as
                // Commit never see it through their own catch.
                sh.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Perform a Rollback operation.
        /// </summary>
        /// <param name="savedState">The saved state.</param>
        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Rollback(IDictionary savedState)
        {
            // Rollback builds MiscInstaller with its parameterless constructor, unlike Uninstall,
            // which passes the assembly folder and an empty subfolder name.
            base.Rollback(savedState);

            try
            {
                MiscInstaller installer = new MiscInstaller();
                installer.Uninstall(this._applicationPathname);
            }
            catch (FocalpointPathnames.ElsavanDesktopNotInstalledException ex)
            {
                // Only ElsavanDesktopNotInstalledException is caught and shown; any other
                // exception from MiscInstaller propagates.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Performs the uninstallation
        /// </summary>
        /// <param name="savedState">The saved state.</param>
        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand)]
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);

            try
            {
                // The empty second argument takes the place of the TemporaryInstallFiles subfolder
                // name used during Commit.
                MiscInstaller installer = new MiscInstaller(this._assemblyPath, string.Empty);
                installer.Uninstall(this._applicationPathname);
            }
            catch (FocalpointPathnames.ElsavanDesktopNotInstalledException ex)
            {
                // Showing the message lets the uninstall finish even when Elsavan Desktop cannot
                // be found.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Releases all resources used by this <see cref="T:System.ComponentModel.Component"/>.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on the explicit dispose path, and
            // base.Dispose runs in both cases.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}

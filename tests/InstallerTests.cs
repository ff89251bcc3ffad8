/*
 * Runs SpeedList's installer through Mono's installutil in a throwaway folder tree, and calls
 * Installer and FocalpointPathnames directly. Each run is judged only by what it leaves behind:
 * the setup script's record of its arguments, the shortcut text and the copied data folder. The
 * constructor sets the five location variables to fixed paths before every test.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using Fenvato.SpeedList;
using Xunit;

// The desktop's location manager stand-in lies beside Fenvato.SpeedList.exe here, so the desktop
// counts as installed.
public class InstallerTests
{
    private static string ExeFolder = AppDomain.CurrentDomain.BaseDirectory;

    public InstallerTests()
    {
        // xUnit makes a new instance for each test, so these values are reset every time;
        // FocalpointPathnamesReadsTheFivePaths expects exactly these values back.
        foreach (string name in new[] { "CurrentUserDir", "DATADIR", "MachineDir", "SWDIR", "WSTN" })
        {
            Environment.SetEnvironmentVariable(name, "/" + name);
        }
    }

    private static string NewFolder(params string[] parts)
    {
        // A rooted part makes Path.Combine drop what comes before it, so NewFolder(current,
        // "program") gives current/program rather than a new random folder.
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), Path.Combine(parts));
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void InstallUtilRunsTheBundledInstallerThenCommitsTheShortcutAndTheDesktopFiles()
    {
        string current = NewFolder();
        string program = NewFolder(current, "program");
        foreach (string file in new[] { "Fenvato.SpeedList.exe", "Fenvato.SpeedList.exe.config", "Elsavan.VALRADEX.WindowsHandler.dll", "SpeedList.Libraries.dll", "Interop.LOCATIONMGRLib.dll" })
        {
            File.Copy(Path.Combine(ExeFolder, file), Path.Combine(program, file));
        }
        Directory.CreateDirectory(Path.Combine(program, "TemporaryInstallFiles"));
        File.WriteAllText(Path.Combine(program, "TemporaryInstallFiles", "keys.txt"), "keys");
        string home = NewFolder("Desktop");
        string data = NewFolder("data");
        string setup = Path.Combine(NewFolder(current, "Installers", "Speedlist"), "setup.sh");
        // The script waits a second before writing its arguments to setup.sh.ran, so the file is
        // there only if the installer waits for the script to end.
        File.WriteAllText(setup, "#!/bin/sh\nsleep 1\necho \"$@\" > \"$0.ran\"\n");
        Process.Start("chmod", "+x " + setup).WaitForExit();

        ProcessStartInfo start = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/installutil.exe " + Path.GetFileName(program) + "/Fenvato.SpeedList.exe");
        start.WorkingDirectory = current;
        start.UseShellExecute = false;
        // The shortcut code asks for the desktop folder, which Mono finds as Desktop under $HOME,
        // so the shortcut lands in home.
        start.EnvironmentVariables["HOME"] = Path.GetDirectoryName(home);
        start.EnvironmentVariables["DATADIR"] = data;
        Process installUtil = Process.Start(start);
        installUtil.WaitForExit();

        Assert.Equal(0, installUtil.ExitCode);
        // The installer must pass exactly /S to the setup script; the trailing newline comes from
        // echo.
        Assert.Equal("/S\n", File.ReadAllText(setup + ".ran"));
        Assert.Contains("TargetPath=" + program, File.ReadAllText(Path.Combine(home, "SpeedList.lnk")));
        // The contents of TemporaryInstallFiles end up under DATADIR in a Fenvato.SpeedList
        // folder.
        Assert.Equal("keys", File.ReadAllText(Path.Combine(data, "Fenvato.SpeedList", "keys.txt")));
    }

    [Fact]
    public void UninstallAndRollbackRemoveTheDesktopFiles()
    {
        string data = NewFolder("data");
        // Set in this process, so it overrides the constructor's value for the Installer calls
        // below.
        Environment.SetEnvironmentVariable("DATADIR", data);
        string installed = NewFolder(data, "Fenvato.SpeedList");
        new Installer().Uninstall(new Hashtable());
        Assert.False(Directory.Exists(installed));

        Directory.CreateDirectory(installed);
        new Installer().Rollback(new Hashtable());
        Assert.False(Directory.Exists(installed));
    }

    [Fact]
    public void FocalpointPathnamesReadsTheFivePaths()
    {
        FocalpointPathnames pathnames = new FocalpointPathnames(Path.Combine(ExeFolder, "Interop.LOCATIONMGRLib.dll"));
        Assert.Equal(new[] { "/CurrentUserDir", "/DATADIR", "/MachineDir", "/SWDIR", "/WSTN" },
            new[] { pathnames.CurrentUserDir, pathnames.DATADIR, pathnames.MachineDir, pathnames.SWDIR, pathnames.WSTN });
        // A missing interop file fails at construction with FileNotFoundException, not on first
        // use.
        Assert.Throws<FileNotFoundException>(() => new FocalpointPathnames(Path.Combine(ExeFolder, "missing.dll")));
    }

    [Fact]
    public void StopProcessKillsTheProcessWhoseModuleMatches()
    {
        string sleeper = Path.Combine(NewFolder(), "slstop");
        // Copying sleep under a new name gives a process whose name is slstop.
        File.Copy("/bin/sleep", sleeper);
        Process.Start("chmod", "+x " + sleeper).WaitForExit();
        Process process = Process.Start(sleeper, "30");
        Installer installer = new Installer();
        Assert.False(installer.StopProcess("slstop", "other.exe"));
        Assert.False(process.HasExited);
        // A module name that differs only in case still matches, while other.exe leaves the
        // process running.
        Assert.True(installer.StopProcess("slstop", "SLSTOP"));
        Assert.True(process.WaitForExit(5000));
    }
}

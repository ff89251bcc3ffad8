/*
 * Runs SpeedList's main window in this process to check its stored location, and the built program
 * in a separate Mono process to check a failed start.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Fenvato.SpeedList;
using Fenvato.SpeedList.Properties;
using Xunit;

public class SpeedListTests
{
    private static string ExeFolder = AppDomain.CurrentDomain.BaseDirectory;

    [Fact]
    public void TheWindowOpensAtTheStoredLocationAndStoresItWhenItCloses()
    {
        Directory.SetCurrentDirectory(ExeFolder);
        // EmbedInDesktop is cleared first so the window opens top-level rather than inside the
        // desktop.
        Settings.Default.EmbedInDesktop = false;
        Settings.Default.location = new Point(40, 50);
        MainForm form = new MainForm();
        form.Show();
        Assert.Equal("SpeedList", form.Text);
        Assert.Equal(new Point(40, 50), form.Location);
        form.Location = new Point(60, 70);
        form.Close();
        // Closing writes the window's current location back to the settings, not the one it opened
        // at.
        Assert.Equal(new Point(60, 70), Settings.Default.location);
    }

    [Fact]
    public void AMissingTokensFileFailsTheStartWithTheFilesError()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(ExeFolder, "Fenvato.SpeedList.exe") + "\"");
        // An empty working folder holds no xml/Tokens.xml, so the start has to fail and report
        // that path.
        start.WorkingDirectory = folder;
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        Process process = Process.Start(start);
        string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
        Assert.True(process.WaitForExit(20000));
        Assert.Contains("xml/Tokens.xml", output);
    }
}

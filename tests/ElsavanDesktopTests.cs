/*
 * Checks the ElsavanDesktop lookups and embedding against the desktop process that StartDesktop
 * launches, then SpeedList's own embedding. StartDesktop records the main window, and Dispose
 * kills the process and waits for that window to vanish, so the next test, above all the one run
 * without the desktop, sees no leftover windows. Embedding is checked by searching the MDI area's
 * child windows for the form's handle.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elsavan.VALRADEX.WindowsHandler;
using Fenvato.SpeedList;
using Fenvato.SpeedList.Properties;
using Xunit;

// The window tests share one display, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ElsavanDesktopTests : IDisposable
{
    /// <summary>
    /// Set only by StartDesktop; it stays null in tests that run without the desktop, which Dispose
    /// checks.
    /// </summary>
    private Process desktop;
    private int mainWindow;

    // Starts the desktop stand-in and gives its main window, MDI area and children, in that order.
    private int[] StartDesktop(string arguments)
    {
        // The first argument is the main window's title and each further one names an MDI child;
        // the relative path climbs four folders from the test output folder.
        ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/ElsavanDesktop/elsavan-desktop"), arguments);
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        desktop = Process.Start(start);
        // The process prints one line of space-separated window numbers; with a main title and two
        // children that is four numbers.
        int[] windows = desktop.StandardOutput.ReadLine().Split(' ').Select(int.Parse).ToArray();
        mainWindow = windows[0];
        return windows;
    }

    private static bool IsChildOf(int parent, IntPtr window)
    {
        return new ChildWindows(parent).Collection.Any(w => w.Handle == (int)window);
    }

    public void Dispose()
    {
        if (desktop != null)
        {
            desktop.Kill();
            // The check below ends after 50 rounds of 100 ms, about five seconds, and Dispose
            // returns even if the window is still listed.
            desktop.WaitForExit();
            // The X server closes the windows of an ended client soon, but not at once.
            for (int i = 0; i < 50 && new Windows().Collection.Any(w => w.Handle == mainWindow); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
        }
    }

    [Fact]
    public void EachLookupFindsTheDesktopsWindows()
    {
        int[] windows = StartDesktop("\"Elsavan Desktop 2\" Reservations Queues");
        ElsavanDesktop elsavanDesktop = new ElsavanDesktop();
        Assert.Equal(windows[0], elsavanDesktop.GetMainHandle());
        Assert.Equal(windows[1], elsavanDesktop.GetMDIAreaHandle());
        // GetMDIAreaWindow wraps the same handle that GetMDIAreaHandle gives as a number.
        Assert.Equal(windows[1], (int)elsavanDesktop.GetMDIAreaWindow().Handle);
        Assert.Equal(windows[3], elsavanDesktop.GetMDIChildWindowHandle("Queues"));
        // ElsavanDesktopa is used without an instance and must find the same windows.
        Assert.Equal(windows[0], ElsavanDesktopa.GetMainHandle());
        Assert.Equal(windows[1], ElsavanDesktopa.GetMDIAreaHandle());
    }

    [Fact]
    public void EachLookupGivesZeroWithoutTheDesktop()
    {
        ElsavanDesktop elsavanDesktop = new ElsavanDesktop();
        Assert.Equal(0, elsavanDesktop.GetMainHandle());
        Assert.Equal(0, elsavanDesktop.GetMDIAreaHandle());
        Assert.Equal(IntPtr.Zero, elsavanDesktop.GetMDIAreaWindow().Handle);
        Assert.Equal(0, elsavanDesktop.GetMDIChildWindowHandle("Reservations"));
        Assert.Equal(0, ElsavanDesktopa.GetMainHandle());
        Assert.Equal(0, ElsavanDesktopa.GetMDIAreaHandle());
    }

    [Fact]
    public void OnlyElsavanDesktopAcceptsAViewpointTitle()
    {
        int[] windows = StartDesktop("\"Viewpoint 7\"");
        Assert.Equal(windows[0], new ElsavanDesktop().GetMainHandle());
        Assert.Equal(0, ElsavanDesktopa.GetMainHandle());
        Assert.Equal(0, ElsavanDesktopa.GetMDIAreaHandle());
    }

    [Fact]
    public void AChildsTitleMustMatchExactly()
    {
        int[] windows = StartDesktop("\"Elsavan Desktop\" Reservations");
        ElsavanDesktop elsavanDesktop = new ElsavanDesktop();
        Assert.Equal(windows[2], elsavanDesktop.GetMDIChildWindowHandle("Reservations"));
        // A prefix and a different letter case both miss, so the title must match whole and with
        // the same case.
        Assert.Equal(0, elsavanDesktop.GetMDIChildWindowHandle("Reservation"));
        Assert.Equal(0, elsavanDesktop.GetMDIChildWindowHandle("reservations"));
    }

    [Fact]
    public void EmbeddingMakesTheFormAChildOfTheMDIAreaAndKeepsItShown()
    {
        int[] windows = StartDesktop("");
        Form form = new Form();
        new ElsavanDesktop().EmbedInElsavanDesktop(form);
        Assert.True(IsChildOf(windows[1], form.Handle));
        form.Visible = false;
        // Pumps messages for up to one second, stopping as soon as the form is visible again; the
        // assertion below fails if it is still hidden by then.
        for (DateTime end = DateTime.Now.AddSeconds(1); DateTime.Now < end && !form.Visible; )
        {
            Application.DoEvents();
        }
        Assert.True(form.Visible);

        Form other = new Form();
        ElsavanDesktopa.EmbedInElsavanDesktop(other);
        Assert.True(IsChildOf(windows[1], other.Handle));
        form.Dispose();
        other.Dispose();
    }

    [Fact]
    public void SpeedListEmbedsItselfWhenTheSettingsSaySo()
    {
        int[] windows = StartDesktop("");
        // MainForm reads xml/Tokens.xml relative to the working directory, as SpeedListTests
        // shows, so the working directory is set to the test output folder.
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        // Settings.Default is shared by all tests, so each test that builds MainForm sets
        // EmbedInDesktop itself.
        Settings.Default.EmbedInDesktop = true;
        MainForm form = new MainForm();
        form.Show();
        Assert.True(IsChildOf(windows[1], form.Handle));
        form.Close();
    }
}

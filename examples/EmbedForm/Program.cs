// Example: finds the Elsavan Desktop's windows and embeds this program's form in its MDI area.
using System;
using System.Windows.Forms;
using Elsavan.VALRADEX.WindowsHandler;

class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        string childTitle = args.Length > 0 ? args[0] : "Reservations";
        ElsavanDesktop elsavanDesktop = new ElsavanDesktop();
        // Each lookup gives 0 when the desktop is not running, so these lines print 0 rather than
        // fail.
        Console.WriteLine("Main window: " + elsavanDesktop.GetMainHandle());
        Console.WriteLine("MDI area: " + elsavanDesktop.GetMDIAreaHandle());
        Console.WriteLine("Child \"" + childTitle + "\": " + elsavanDesktop.GetMDIChildWindowHandle(childTitle));

        Form form = new Form();
        form.Text = "Embedded";
        form.BackColor = System.Drawing.Color.LightGreen;
        form.Controls.Add(new Label { Text = "Embedded in the Elsavan Desktop", AutoSize = true });
        // Embedding comes before Application.Run, so the form is already a child of the desktop's
        // MDI area when its message loop starts and shows it.
        elsavanDesktop.EmbedInElsavanDesktop(form);
        elsavanDesktop.AlwaysOnTop = true;
        Application.Run(form);
    }
}

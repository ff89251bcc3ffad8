namespace Fenvato.SpeedList
{
    using System;
    using System.Windows.Forms;
    using Elsavan.VALRADEX.WindowsHandler;
    using Fenvato.SpeedList.Properties;

    /// <summary>
    /// The SpeedList main window. It opens where it was last closed, and embeds itself in the
    /// Elsavan Desktop when the settings say so.
    /// </summary>
    public class MainForm : Form
    {
        private KeyParser parser;
        private ElsavanDesktop elsavanDesktop;

        public MainForm()
        {
            this.Text = "SpeedList";
            this.StartPosition = FormStartPosition.Manual;
            this.Location = Settings.Default.location;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.parser = new KeyParser();
            this.parser.LoadTokens();
            if (Settings.Default.EmbedInDesktop)
            {
                this.elsavanDesktop = new ElsavanDesktop();
                this.elsavanDesktop.EmbedInElsavanDesktop(this);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Settings.Default.location = this.Location;
            Settings.Default.Save();
            base.OnFormClosed(e);
        }
    }
}

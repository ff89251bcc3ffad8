namespace Fenvato.SpeedList.Properties
{
    using System.Configuration;

    internal sealed partial class Settings
    {
        /// <summary>
        /// A user setting that no user.config holds takes its value from the program's config.
        /// Mono reads only the attribute's default there, so the config's values become the defaults.
        /// </summary>
        public Settings()
        {
            ClientSettingsSection section = (ClientSettingsSection)ConfigurationManager.GetSection("userSettings/Fenvato.SpeedList.Properties.Settings");
            if (section != null)
            {
                foreach (SettingElement element in section.Settings)
                {
                    this.Properties[element.Name].DefaultValue = element.Value.ValueXml.InnerText;
                }
            }
        }
    }
}

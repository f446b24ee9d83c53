/*
 * Gives read and write access to an executable's .config file: appSettings entries and named
 * KeyValueConfigurationSection sections. Setters change values only in memory and mark the touched
 * section with ForceSave, so nothing reaches disk until Save is called. Missing keys read as null,
 * and a missing section is created the first time it is written.
 */
using System.Configuration;
using System.Windows.Forms;

namespace Syvezo.Configuration
{
    public sealed class ConfigurationWorker
    {
        /// <summary>
        /// Opened once by a constructor and shared by every member, so edits made through one are
        /// seen by the others before saving.
        /// </summary>
        private System.Configuration.Configuration config;

        public ConfigurationWorker()
        {
            // Uses the running program's own path, so the file edited is the one that belongs to
            // the current executable.
            config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
        }

        public ConfigurationWorker(string configurationExePath)
        {
            config = ConfigurationManager.OpenExeConfiguration(configurationExePath);
        }

        /// <summary>
        /// Does the same lookup as GetSetting(settingName) and the same write as
        /// SetSetting(settingName, value), through indexer syntax.
        /// </summary>
        public string this[string appSetting]
        {
            get
            {
                if (config.AppSettings.Settings[appSetting] != null)
                {
                    return config.AppSettings.Settings[appSetting].Value;
                }
                else
                    return null;
            }
            set
            {
                if (config.AppSettings.Settings[appSetting] == null)
                {
                    config.AppSettings.Settings.Add(appSetting, value);
                }
                else
                {
                    config.AppSettings.Settings[appSetting].Value = value;
                }
                // ForceSave makes Save write appSettings even if the configuration system sees it
                // as unchanged.
                config.AppSettings.SectionInformation.ForceSave = true;
            }
        }

        public string GetSetting(string settingName)
        {
            if (config.AppSettings.Settings[settingName] != null)
            {
                return config.AppSettings.Settings[settingName].Value;
            }
            else
                return null;
        }

        public string GetSetting(string sectionName, string settingName)
        {
            // The direct cast throws InvalidCastException if the named section exists but has
            // another type; an absent section gives null.
            KeyValueConfigurationSection section = (KeyValueConfigurationSection)config.Sections[sectionName];

            if (section == null)
                return null;

            if (section.Settings[settingName] != null)
            {
                return section.Settings[settingName].Value;
            }
            else
                return null;
        }

        public bool SetSetting(string settingName, string settingValue)
        {
            if (config.AppSettings.Settings[settingName] == null)
            {
                config.AppSettings.Settings.Add(settingName, settingValue);
            }
            else
            {
                config.AppSettings.Settings[settingName].Value = settingValue;
            }
            config.AppSettings.SectionInformation.ForceSave = true;
            // Every path ends here, so the result is always true.
            return true;
        }

        public bool SetSetting(string sectionName, string settingName, string settingValue)
        {
            KeyValueConfigurationSection section = (KeyValueConfigurationSection)config.Sections[sectionName];
            // The section is created and registered first, so the first write to a new section
            // name succeeds.
            if (section == null)
            {
                section = new KeyValueConfigurationSection();
                config.Sections.Add(sectionName, section);
            }

            if (section.Settings[settingName] == null)
            {
                section.Settings.Add(settingName, settingValue);
            }
            else
            {
                section.Settings[settingName].Value = settingValue;
            }
            section.SectionInformation.ForceSave = true;
            return true;
        }

        public void AddSection(string sectionName, KeyValueConfigurationSection section)
        {
            config.Sections.Add(sectionName, section);
        }

        public void Save()
        {
            // Writes to disk all pending changes from the setters and AddSection.
            config.Save();
        }

    }
}

/*
 * Defines a configuration section holding one key/value collection, stored under the "settings"
 * element and read through Settings.
 */
using System.Configuration;

namespace Syvezo.Configuration
{
    public class KeyValueConfigurationSection : ConfigurationSection
    {

        public KeyValueConfigurationSection()
        {

        }

        [ConfigurationProperty("settings", IsDefaultCollection = false)]
        public KeyValueConfigurationCollection Settings
        {
            get
            {
                return (KeyValueConfigurationCollection)base["settings"];
            }
        }
    }
}

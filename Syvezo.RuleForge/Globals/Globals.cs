using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Syvezo.Configuration;

namespace Syvezo.RuleForge.Globals
{
    /// <summary>
    /// The game's folders, read from the program's app settings (RuleForge.exe.config). A relative
    /// folder is taken from the folder the program was started in.
    /// </summary>
    public static class FantasyGroundsPaths
    {
        private static string currentRuleSet = "";

        /// <summary>The program's own settings, read anew each time.</summary>
        internal static ConfigurationWorker Settings
        {
            get { return new ConfigurationWorker(typeof(FantasyGroundsPaths).Assembly.Location); }
        }

        public static string RuleSets
        {
            get { return Path.GetFullPath(Settings["RuleSets"]); }
        }

        public static string Modules
        {
            get { return Path.GetFullPath(Settings["Modules"]); }
        }

        /// <summary>The folder of the open rule set; "" when none is open.</summary>
        public static string CurrentRuleSet
        {
            get { return currentRuleSet; }
            set { currentRuleSet = value; }
        }
    }

    /// <summary>
    /// RuleForge's own folders, read from the program's app settings.
    /// </summary>
    public static class RuleForgePaths
    {
        public static string ModuleCache
        {
            get { return Path.GetFullPath(FantasyGroundsPaths.Settings["ModuleCache"]); }
        }
    }

    /// <summary>
    /// The rule sets listed in the RuleSets menu.
    /// </summary>
    public static class RuleSets
    {
        private static List<string> ruleSets = new List<string>();

        public static void AddRuleSet(string ruleSet)
        {
            ruleSets.Add(ruleSet);
        }

        public static void RemoveRuleSet(string ruleSet)
        {
            ruleSets.Remove(ruleSet);
        }

        public static bool Contains(string ruleSet)
        {
            return ruleSets.Contains(ruleSet);
        }
    }

    /// <summary>
    /// The modules listed in the Modules menu.
    /// </summary>
    public static class Modules
    {
        private static List<ModuleInformation> modules = new List<ModuleInformation>();

        public static int Count
        {
            get { return modules.Count; }
        }

        public static void AddModule(ModuleInformation module)
        {
            modules.Add(module);
        }

        public static void RemoveModule(ModuleInformation module)
        {
            modules.Remove(module);
        }

        public static ModuleInformation GetModule(int index)
        {
            return modules[index];
        }
    }

    /// <summary>
    /// What a module's definition.xml and data file tell of it.
    /// </summary>
    public class ModuleInformation
    {
        private string filename;
        private string name;
        private string author;
        private string ruleSet;
        private string category;
        private Image thumbnail;

        public string Filename
        {
            get { return this.filename; }
            set { this.filename = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Author
        {
            get { return this.author; }
            set { this.author = value; }
        }

        public string RuleSet
        {
            get { return this.ruleSet; }
            set { this.ruleSet = value; }
        }

        public string Category
        {
            get { return this.category; }
            set { this.category = value; }
        }

        public Image Thumbnail
        {
            get { return this.thumbnail; }
            set { this.thumbnail = value; }
        }
    }
}

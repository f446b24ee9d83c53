using System;
using System.Collections.Generic;
using Syvezo.Xml;

namespace Syvezo.RuleForge
{
    /// <summary>
    /// Holds the parsed files of the open rule set, keyed by their path in the rule set, and the
    /// errors met while loading them.
    /// </summary>
    public static class FileBroker
    {
        /// <summary>The indexer gives null for a key that is not held.</summary>
        public class FileCollection : Dictionary<string, FileParser>
        {
            public new FileParser this[string key]
            {
                get
                {
                    FileParser file;
                    this.TryGetValue(key, out file);
                    return file;
                }
            }
        }

        private static FileCollection files = new FileCollection();
        private static List<Exception> loadingExceptions = new List<Exception>();

        public static FileCollection Files
        {
            get { return files; }
        }

        public static List<Exception> LoadingExceptions
        {
            get { return loadingExceptions; }
        }

        /// <summary>Writes to the Output pane.</summary>
        public static class Debug
        {
            public static void WriteLine(string format, params object[] args)
            {
                EventBroker.FireDebugMessage(new EventBroker.MessageEventArgs(string.Format(format, args)));
            }
        }
    }
}

/*
 * Keeps shared state for one rule set: its folder name, full folder path and three tables of XML
 * elements keyed by name. Callers set Name or Path first and then fill the tables, because the
 * next assignment to either property discards them. Frame images are found by looking up a frame
 * element, reading its bitmap path and joining that path under the rule set folder.
 */
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using Syvezo.Xml;

namespace Syvezo.RuleForge
{
    /// <summary>
    /// Static holder for the rule set being edited; Name and Path are kept in step, and setting
    /// either replaces the frame, icon and template tables.
    /// </summary>
    public static class CurrentRuleSet
    {
        private static string name = null;
        private static string path = null;
        /// <summary>
        /// Frames and Icons have only getters, so callers fill these tables in place; Templates can
        /// also be swapped for another table.
        /// </summary>
        private static Dictionary<string, Element> frames = new Dictionary<string, Element>();
        private static Dictionary<string, Element> icons = new Dictionary<string, Element>();
        private static Dictionary<string, Element> templates = new Dictionary<string, Element>();

        public static string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                
                // An empty name clears the path and leaves Frames, Icons and Templates null, so
                // callers must check for null before use.
                if (string.IsNullOrEmpty(name))
                {
                    path = null;
                    frames = null;
                    icons = null;
                    templates = null;
                }
                else
                {
                    // Example: name "Core" gives the rule sets folder plus "\Core".
                    path = Globals.FantasyGroundsPaths.RuleSets + "\\" + name;
                    frames = new Dictionary<string, Element>();
                    icons = new Dictionary<string, Element>();
                    templates = new Dictionary<string, Element>();
                }
            }
        }

        public static string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;

                if (string.IsNullOrEmpty(path))
                {
                    name = null;
                    frames = null;
                    icons = null;
                    templates = null;
                }
                else
                {
                    // Example: a path ending in "\Core" gives the name "Core"; a path ending in a
                    // separator gives an empty name while the path stays set.
                    name = System.IO.Path.GetFileName(path);
                    frames = new Dictionary<string, Element>();
                    icons = new Dictionary<string, Element>();
                    templates = new Dictionary<string, Element>();
                }
            }
        }

        public static Dictionary<string, Element> Frames
        {
            get { return frames; }
        }

        public static Dictionary<string, Element> Icons
        {
            get { return icons; }
        }

        public static Dictionary<string, Element> Templates
        {
            get { return templates; }
            set { templates = value; }
        }

        /// <summary>
        /// Returns null for a null name or an unknown frame; a missing or unreadable bitmap file
        /// makes Image.FromFile throw instead.
        /// </summary>
        public static Image GetFrameImage(string frameName)
        {
            if (frameName == null)
                return null;

            Element e = null;
            // The bare catch turns both a missing key and a null table, which is the state when no
            // rule set is chosen, into a null result.
            try
            {
                e = frames[frameName];
            }
            catch
            {
                e = null;
            }

            if (e == null)
                return null;

            Syvezo.Xml.Objects.FrameDefinition fdef = new Syvezo.Xml.Objects.FrameDefinition(e);

            // Example: bitmap "graphics/frames/box.png" becomes Path plus
            // "\graphics\frames\box.png", and then each backslash becomes the platform's
            // separator.
            return Image.FromFile((Path + "\\" + fdef.Bitmap.Replace('/', '\\')).Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }
    }
}

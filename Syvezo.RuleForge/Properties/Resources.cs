/*
 * Gives typed access to the resources embedded under Syvezo.RuleForge.Properties.Resources through
 * one ResourceManager, created on first use and then cached in a static field. Lookups pass
 * resourceCulture, which nothing here sets, so it stays null and the ResourceManager uses the
 * current UI culture.
 */
namespace Syvezo.RuleForge.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Syvezo.RuleForge.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap RuleForge_BG
        {
            get
            {
                object obj = ResourceManager.GetObject("RuleForge_BG", resourceCulture);
                // GetObject gives null for a missing name, so the property returns a null bitmap;
                // an object of another type makes the cast throw.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}

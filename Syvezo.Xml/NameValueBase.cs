using System;

namespace Syvezo.Xml
{
    /// <summary>
    /// The name and value shared by elements and attributes.
    /// </summary>
    [Serializable()]
    public abstract class NameValueBase
    {
        protected string name;
        protected string value;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}

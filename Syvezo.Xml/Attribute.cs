/*
 * Attribute is a name-value pair whose Copy builds a new Attribute from copied strings.
 */
using System;

namespace Syvezo.Xml
{
    public class Attribute : NameValueBase
    {
        internal Attribute Copy()
        {
            return new Attribute()
            {
                Name = string.Copy(this.name),
                Value = string.Copy(this.value)
            };
        }
    }
}

using System;

namespace Syvezo.Xml
{
    /// <summary>
    /// Converts WoW HTML format to W3C HTML (XHTML).
    /// </summary>
    public static class HTMLConverter
    {
        /// <summary>
        /// Converts a string from WoW-HTML to XHTML.
        /// </summary>
        /// <param name="fgHTML">The WoW HTML string.</param>
        public static string ToW3CHTML(string fgHTML)
        {
            // Convert <list> to <ul>
            fgHTML = fgHTML.Replace("<list>", "<ul>");
            fgHTML = fgHTML.Replace("</list>", "</ul>");

            // FG's decoration="underline" is CSS-invalid, changed to the proper CSS
            fgHTML = fgHTML.Replace("decoration=\"underline\"", "style=\"border-bottom: solid 1px #000000;\"");

            // Convert <linklist> (remove, no closing tags, pointless)
            fgHTML = fgHTML.Replace("<linklist>", "");
            fgHTML = fgHTML.Replace("</linklist>", "");

            // Convert <link class> to <a href>
            fgHTML = fgHTML.Replace("<link class=", "<a href=");
            fgHTML = fgHTML.Replace("</link>", "</a>");
            
            // Convert <h> to bold text
            fgHTML = fgHTML.Replace("<h>", "<div style=\"font-size: 110%; margin-top: 10px; margin-bottom: 5px; font-weight: bold;\">");
            fgHTML = fgHTML.Replace("</h>", "</div>");

            return fgHTML;
        }
    }
}

using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace MyLib
{
    /// <summary>
    /// Text helpers: the pieces of a batch document for _myFrameWork._queryList, number text,
    /// SQL conditions from code lists, and word-wrapping for printing.
    /// </summary>
    public static class _myUtil
    {
        /// <summary>Escapes text for an XML element or attribute.</summary>
        public static string _convertTextToXml(string text)
        {
            if (text == null)
            {
                return "";
            }
            StringBuilder result = new StringBuilder(text.Length + 16);
            foreach (char c in text)
            {
                switch (c)
                {
                    case '&': result.Append("&amp;"); break;
                    case '<': result.Append("&lt;"); break;
                    case '>': result.Append("&gt;"); break;
                    case '"': result.Append("&quot;"); break;
                    case '\'': result.Append("&apos;"); break;
                    default: result.Append(c); break;
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// One statement of a batch document (_myGlobal._xmlHeader + "&lt;node&gt;" + pieces +
        /// "&lt;/node&gt;"), the SQL escaped inside a &lt;query&gt; element. Braces are kept, so the
        /// piece can be a format for AppendFormat, whose arguments then go in unescaped.
        /// </summary>
        public static string _convertTextToXmlForQuery(string sql)
        {
            return "<query>" + _convertTextToXml(sql) + "</query>";
        }

        /// <summary>
        /// A number through a format: a composite format ("{0:#,##0.00}", from
        /// _myGlobal._getFormatNumber) or a .NET number format.
        /// </summary>
        public static string _moneyFormat(decimal value, string format)
        {
            if (format == null || format.Length == 0)
            {
                return value.ToString("#,##0.00", CultureInfo.InvariantCulture);
            }
            if (format.IndexOf('{') != -1)
            {
                return string.Format(CultureInfo.InvariantCulture, format, value);
            }
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A SQL condition on fieldName from a list of codes separated by commas ("A01,A02" gives
        /// "cust_code in ('A01','A02')"); a code with % is matched with like.
        /// </summary>
        public static string _genCodeList(string fieldName, string codes)
        {
            return _myGlobal.BuildQueryConditionFilter(fieldName, codes);
        }

        /// <summary>
        /// Cuts a text into lines no wider than width when drawn with the font: at the last space
        /// that fits, else (Thai has no spaces) at the last character that fits.
        /// </summary>
        public static ArrayList _cutString(Graphics g, string text, Font font, float width)
        {
            ArrayList lines = new ArrayList();
            string rest = (text == null) ? "" : text;
            while (rest.Length > 0)
            {
                int fit = 1;
                while (fit < rest.Length && g.MeasureString(rest.Substring(0, fit + 1), font).Width <= width)
                {
                    fit++;
                }
                if (fit < rest.Length)
                {
                    int space = rest.LastIndexOf(' ', fit);
                    if (space > 0)
                    {
                        fit = space;
                    }
                }
                lines.Add(rest.Substring(0, fit));
                rest = rest.Substring(fit).TrimStart(' ');
            }
            if (lines.Count == 0)
            {
                lines.Add("");
            }
            return lines;
        }

        /// <summary>The first line of _cutString: the part of the text that fits the width.</summary>
        public static string _cutStringFirstRow(Graphics g, string text, Font font, float width)
        {
            return _cutString(g, text, font, width)[0].ToString();
        }
    }
}

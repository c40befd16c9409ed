/*
 * Reads an XML document whose ROOT element holds row elements into a list of row nodes. It then
 * walks every row so each copies its named field texts into its per-language properties.
 * LoadFromStreamReader does both steps in that order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MyLib._resource
{
    [XmlRoot(ElementName = "ROOT")]
    public class _resourceLanguageXML
    {
        [XmlElement(ElementName = "row")]
        public List<_xmlLanguageRowNode> rows
        {
            get;
            set;
        }

        public static _resourceLanguageXML LoadFromStreamReader(System.IO.StreamReader sr)
        {
            XmlSerializer s = new XmlSerializer(typeof(_resourceLanguageXML));
            _resourceLanguageXML result = (_resourceLanguageXML)s.Deserialize(sr);
            // Deserialization sets only the lists, so this pass is what fills each row's language
            // properties from its fields.
            result._assignLanguageAttribute();
            return result;
        }

        public void _assignLanguageAttribute()
        {
            foreach(_xmlLanguageRowNode row in this.rows)
            {
                row.FillLanguage();
            }
        }
    }
}

/*
 * Holds one field element: the name attribute picks the language, the element text holds its
 * value.
 */
using System;
using System.Xml.Serialization;

namespace MyLib._resource
{
    public class _xmlLanguageFieldNode
    {
        [XmlAttribute("name")]
        public String _name
        {
            get;
            set;
        }

        [XmlText]
        public String _value
        {
            get;
            set;
        }
    }
}

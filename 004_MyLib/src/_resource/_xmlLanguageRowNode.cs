/*
 * Represents one row of the language XML. The serializer fills _fields from the row's field
 * elements, and FillLanguage then copies each field's text into the property for its language. Six
 * private lookups share one pattern: each searches _fields by a fixed name and assigns only when a
 * match exists. FillLanguage needs _fields set, so the root loader runs it after deserializing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MyLib._resource
{
    public class _xmlLanguageRowNode
    {
        /// <summary>
        /// These must equal the field name attributes exactly; the comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        private const string thaiFieldname = "thai_lang";
        private const string engFieldname = "english_lang";
        private const string chineseFieldname = "chinese_lang";
        private const string malayFieldname = "malay_lang";
        private const string indiaFieldname = "india_lang";
        private const string laoFieldname = "lao_lang";

        [XmlElement(ElementName = "field")]
        public List<_xmlLanguageFieldNode> _fields
        {
            get;
            set;
        }

        public String thai_lang { get; set; }

        public String english_lang { get; set; }

        public String chinese_lang { get; set; }

        public String malay_lang { get; set; }

        public String india_lang { get; set; }

        public String lao_lang { get; set; }

        /// <summary>
        /// The lookups are independent, so their order does not affect the result.
        /// </summary>
        public void FillLanguage()
        {
            this.FindThaiLang();
            this.FindEngLang();
            this.FindChineseLang();
            this.FindMalayLang();
            this.FindIndiaLang();
            this.FindLaoLang();
        }

        private void FindThaiLang()
        {
            // Find returns the first matching field, so a later duplicate name is ignored; with no
            // match, thai_lang keeps its prior value.
            _xmlLanguageFieldNode f = this._fields.Find(x => x._name.Equals(thaiFieldname));
            if (f != null)
            {
                this.thai_lang = f._value;
            }
        }

        private void FindEngLang()
        {
            _xmlLanguageFieldNode f = this._fields.Find(x => x._name.Equals(engFieldname));
            if (f != null)
            {
                this.english_lang = f._value;
            }
        }

        private void FindChineseLang()
        {
            _xmlLanguageFieldNode f = this._fields.Find(x => x._name.Equals(chineseFieldname));
            if (f != null)
            {
                this.chinese_lang = f._value;
            }
        }

        private void FindMalayLang()
        {
            _xmlLanguageFieldNode f = this._fields.Find(x => x._name.Equals(malayFieldname));
            if (f != null)
            {
                this.malay_lang = f._value;
            }
        }

        private void FindIndiaLang()
        {
            _xmlLanguageFieldNode f = this._fields.Find(x => x._name.Equals(indiaFieldname));
            if (f != null)
            {
                this.india_lang = f._value;
            }
        }

        private void FindLaoLang()
        {
            // A row with no lao_lang field leaves lao_lang unchanged, usually null.
            _xmlLanguageFieldNode f = this._fields.Find(x => x._name.Equals(laoFieldname));
            if (f != null)
            {
                this.lao_lang = f._value;
            }
        }
    }
}

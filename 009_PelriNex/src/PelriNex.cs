/*
 * Maps XML describing database tables, their fields and indexes onto classes through
 * XmlSerializer, alongside a second XML shape that carries PostgreSQL scripts for before and
 * after. _pelriNex reads either shape from a file path, a string or an open StreamReader, and the
 * path methods hand off to the stream methods. ListAllFields flattens every table into one field
 * list tagged with table names, and a table can be turned into compact JSON or Base64 of that
 * JSON.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Serialization;  // XmlSerializer
using Newtonsoft.Json;  // JsonConvert

namespace PelriNex {
    /// <summary>
    /// The root element is &lt;node&gt;, the same as _fenbetoDBVerifyScript, so both files look
    /// alike at the root and the loader chosen decides how they are read.
    /// </summary>
    [XmlRootAttribute("node")]
    public class _fenbetoDatabase {

        [XmlElement(ElementName = "table")]
        public List<_fenbetoTable> table { get; set; }

        /// <summary>
        /// Fields come out in document order, table by table. For tables A with two fields and B
        /// with one, the result has three entries, A's two first. The list holds the tables' own
        /// field objects, so calling again only rewrites the same names.
        /// </summary>
        public List<_fenbetoField> ListAllFields() {
            List<_fenbetoField> ret = new List<_fenbetoField>();
            for (int i = 0; i < this.table.Count; i++) {
                _fenbetoTable table_item = this.table[i];
                for (int j = 0; j < table_item.field.Count; j++) {
                    _fenbetoField field_item = table_item.field[j];
                    // This writes onto the field held by the table, so the name stays set there
                    // after the call returns.
                    field_item.table_name = table_item.name;
                    ret.Add(field_item);
                }//for  field
            }//for   table
            return ret;
        }

    }

    /// <summary>
    /// Each script is the text of one &lt;script&gt; element inside a &lt;postgres&gt; wrapper,
    /// kept in file order.
    /// </summary>
    public class _fenbetoDBScript {

        [XmlArray("postgres")]
        [XmlArrayItem("script", typeof(string))]
        public List<string> postgreScripts { get; set; }
    }

    public class _pelriNex {

        /// <summary>
        /// Returns null when the file is missing. Malformed XML still throws from the serializer,
        /// and the using block closes the file either way.
        /// </summary>
        public _fenbetoDatabase LoadStructure(string fileName) {

            _fenbetoDatabase item = null;

            if (File.Exists(fileName)) {

                using (StreamReader reader = new StreamReader(fileName)) {

                    item = this.LoadStructureStream(reader);

                }//using

            }//text exist

            return item;
        }

        /// <summary>
        /// Unlike LoadStructure there is no null fallback, so bad or empty input throws.
        /// </summary>
        public _fenbetoDatabase LoadStructureText(string data) {

            _fenbetoDatabase item = null;

            XmlSerializer serializer = new XmlSerializer(typeof(_fenbetoDatabase));

            using (TextReader reader = new StringReader(data)) {

                item = (_fenbetoDatabase)serializer.Deserialize(reader);

            }//using

            return item;
        }

        /// <summary>
        /// The caller owns the reader: it is neither closed nor rewound here, and parsing starts at
        /// its current position.
        /// </summary>
        public _fenbetoDatabase LoadStructureStream(StreamReader sr) {

            XmlSerializer serializer = new XmlSerializer(typeof(_fenbetoDatabase));

            _fenbetoDatabase item = (_fenbetoDatabase)serializer.Deserialize(sr);

            return item;
        }

        public _fenbetoDBVerifyScript LoadVerifyScriptStream(StreamReader sr) {

            XmlSerializer serializer = new XmlSerializer(typeof(_fenbetoDBVerifyScript));

            _fenbetoDBVerifyScript item = (_fenbetoDBVerifyScript)serializer.Deserialize(sr);

            return item;
        }

        public _fenbetoDBVerifyScript LoadVerifyScriptText(string data) {

            _fenbetoDBVerifyScript item = null;

            XmlSerializer serializer = new XmlSerializer(typeof(_fenbetoDBVerifyScript));

            using (TextReader reader = new StringReader(data)) {

                item = (_fenbetoDBVerifyScript)serializer.Deserialize(reader);

            }//using

            return item;
        }

        /// <summary>
        /// Same shape as LoadStructure, but for the before and after script document.
        /// </summary>
        public _fenbetoDBVerifyScript LoadVerifyScript(string fileName) {

            _fenbetoDBVerifyScript item = null;

            if (File.Exists(fileName)) {

                using (StreamReader reader = new StreamReader(fileName)) {

                    item = this.LoadVerifyScriptStream(reader);

                }//using

            }//text exist

            return item;
        }

    }

    [XmlRootAttribute("node")]
    public class _fenbetoDBVerifyScript {

        /// <summary>
        /// Left null when the document has no &lt;before&gt; element, and likewise for after.
        /// </summary>
        [XmlElement("before")]
        public _fenbetoDBScript before { get; set; }

        [XmlElement("after")]
        public _fenbetoDBScript after { get; set; }

    }


    public class _fenbetoField {

        [XmlAttributeAttribute("name")]
        public string name { get; set; }

        [XmlAttributeAttribute("thai")]
        public string thai { get; set; }

        [XmlAttributeAttribute("eng")]
        public string eng { get; set; }

        [XmlAttributeAttribute("type")]
        public string type { get; set; }

        /// <summary>
        /// The attribute must parse as an integer or deserializing throws. When absent it stays 0.
        /// </summary>
        [XmlAttributeAttribute("length")]
        public int length { get; set; }

        [XmlAttributeAttribute("indentity")]
        public string indentity { get; set; }

        /// <summary>
        /// Must hold an XML boolean such as true, false, 1 or 0. When absent it stays false.
        /// </summary>
        [XmlAttributeAttribute("allow_null")]
        public Boolean allow_null { get; set; }

        [XmlAttributeAttribute("resource_only")]
        public Boolean resource_only { get; set; }

        /// <summary>
        /// Not read from XML; filled in only by _fenbetoDatabase.ListAllFields.
        /// </summary>
        [XmlIgnore()]
        public string table_name { get; set; }

    }

    public class _fenbetoIndex {

        [XmlAttributeAttribute("index_name")]
        public string index_name { get; set; }

        [XmlAttributeAttribute("field")]
        public string field { get; set; }

        [XmlAttributeAttribute("custer")]
        public Boolean custer { get; set; }

        [XmlAttributeAttribute("unique")]
        public Boolean unique { get; set; }

    }

    public class _fenbetoTable {

        [XmlAttributeAttribute("name")]
        public string name { get; set; }

        [XmlAttributeAttribute("thai")]
        public string thai { get; set; }

        [XmlAttributeAttribute("eng")]
        public string eng { get; set; }

        [XmlAttributeAttribute("xversion")]
        public string xversion { get; set; }

        /// <summary>
        /// Initialised here so that a table with no &lt;field&gt; or &lt;index&gt; elements gets
        /// empty lists rather than null.
        /// </summary>
        [XmlElement(ElementName = "field")]
        public List<_fenbetoField> field = new List<_fenbetoField>();

        [XmlElement(ElementName = "index")]
        public List<_fenbetoIndex> index = new List<_fenbetoIndex>();

        /// <summary>
        /// Newtonsoft ignores XmlIgnore, so each field's table_name is written too, null unless
        /// ListAllFields has run. There is no indentation.
        /// </summary>
        public string jsonString() {
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.None);
        }

        public string _encodeBase64TableStructure() {

            string jsonString = this.jsonString();

            // The JSON is encoded as UTF-8 bytes before Base64, so text such as the thai names
            // survives. Ten bytes become 16 characters.
            return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(jsonString));

        }

    }

}//ns   PelriNex

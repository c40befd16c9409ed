/*
 * Document format record that writes itself and its GL condition lines as one string of
 * statements. The caller loads the private glFormats list from DataRows with LoadFormatGL and then
 * calls Insert. Insert can first delete the format from erp_doc_format and its lines from
 * erp_doc_format_gl by code, then inserts the format row and one row per loaded DocFormatGL. Each
 * statement passes through _myUtil._convertTextToXmlForQuery before being appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using MyLib;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    public class DocFormat : TransactionBase
    {
        /// <summary>
        /// รหัสรูปแบบเอกสาร
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// ชื่อภาษาไทย
        /// </summary>
        public string name_1 { get; set; }

        /// <summary>
        /// ชื่อภาษาอังกฤษ
        /// </summary>
        public  string name_2 { get; set; }

        public string guid_code { get; set; }

        /// <summary>
        /// Format รหัสเอกสาร
        /// </summary>
        public string format { get; set; }

        public string screen_code { get; set; }

        public string form_code { get; set; }

        public string gl_book { get; set; }

        public string gl_description { get; set; }

        public string form_code_1 { get; set; }

        public string form_code_2 { get; set; }

        public string form_code_3 { get; set; }

        public string form_code_4 { get; set; }

        public string form_code_5 { get; set; }

        public string tax_format { get; set; }

        public string doc_running { get; set; }

        public Int32 use_branch_select { get; set; }

        public string branch_list { get; set; }

        public string scan_folder { get; set; }

        public string scan_computer_id { get; set; }

        public Int32 vat_type { get; set; }

        /// <summary>
        /// Private and null until LoadFormatGL runs, and Insert skips it while it is null.
        /// </summary>
        List<DocFormatGL> glFormats { get; set; }

        /// <summary>
        /// Replaces any earlier list, so only the rows from the latest call are inserted. A null
        /// array throws inside foreach.
        /// </summary>
        public void LoadFormatGL(DataRow[] rows)
        {
            this.glFormats = new List<DocFormatGL>();
            foreach (DataRow r in rows)
            {
                DocFormatGL d = new DocFormatGL();
                d.LoadFromDataRow(r);
                this.glFormats.Add(d);
            }
        }


        public override string DocNoFilter()
        {
            return this.code;
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder data2 = new StringBuilder();

            // The code is quote-escaped as in ChartOfAccount, so A'1 becomes A''1. The
            // erp_doc_format_gl lines are deleted by doc_code even when glFormats was never
            // loaded, so Insert(true) without LoadFormatGL leaves the format with no GL lines.
            if (deleteFirst)
            {
                string formatCode = (this.code ?? "").Replace("'", "''");

                data2.Append(
                    _myUtil._convertTextToXmlForQuery(
                        string.Format("DELETE FROM erp_doc_format WHERE code = '{0}' ", formatCode))
                );

                data2.Append(
                    _myUtil._convertTextToXmlForQuery(
                        string.Format("DELETE FROM erp_doc_format_gl WHERE doc_code = '{0}' ", formatCode))
                );
            }
            data2.Append(
                _myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("erp_doc_format")));

            // Each line keeps its loaded doc_code, and Insert does not copy this.code into it.
            if (this.glFormats != null)
            {
                foreach (DocFormatGL d in this.glFormats)
                {
                    data2.Append(
                       _myUtil._convertTextToXmlForQuery(
                           d.CreateQueryInsert("erp_doc_format_gl")
                       )
                   );
                }
            }
            return data2.ToString();
        }
    }
}

/*
 * Carries the data for one printed QC label: document and lab numbers, item and lot details,
 * supplier, dates, status, container and quantity values, page counters and sampling settings. It
 * has no behaviour. Strings start as empty text, and dates, numbers and flags start at their type
 * defaults.
 */
using System;

namespace OBVIVIA
{
    public class _labelQcPrint
    {
        public string _doc_no	{ get; set; } = "";
        public DateTime _docRefDate	{ get; set; }
        public string _lab_no = "";
        public string _ic_code = "";
        public string _ic_name = "";
        public string _lot_number = "";
        public int _ic_qc_status;
        public string _docRef { get; set; } = "";
        public string _supplierName { get; set; } = "";
        public string _mfn = "";
        public DateTime _mfd_date { get; set; }
        public DateTime _exp_date 	{ get; set; }
        /// <summary>
        /// Unlike the other dates, this is a public field rather than a property, and it stays
        /// DateTime.MinValue until assigned.
        /// </summary>
        public DateTime _lab_retest_date;
        public string identify_by { get; set; } = "";
        public string content { get; set; } = "";
        public string       reject_reason	{ get; set; } = "";
        public int      total_container	{ get; set; }
        public decimal      quantity	{ get; set; }
        /// <summary>
        /// _page and _total start at zero, and nothing here relates them.
        /// </summary>
        public int      _page;
        public int      _total;
        public DateTime _qcDocDate {get;set;}
        public bool isSampling { get; set; }
        public int maxSamplingContainer { get; set; }

        /// <summary>
        /// The constructor sets nothing, so the initializers above supply every starting value.
        /// </summary>
        public _labelQcPrint()
        {

        }
    }
}

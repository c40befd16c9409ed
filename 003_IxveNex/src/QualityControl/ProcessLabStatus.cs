using System;
using System.Globalization;
using System.Text;

namespace IxveNex.QualityControl
{
    /// <summary>
    /// Keeps the QC status of the labs and their containers (lab_status: 0 quarantine, 1 pass,
    /// 2 reject, 3 in process) with the QC documents (ic_quality_control.ic_qc_status): a
    /// container takes the status of the latest document that lists it (ic_quality_control_detail
    /// of a document of its lab), a lab the status of its latest document; without a document
    /// the status is 0.
    /// </summary>
    public class ProcessLabStatus
    {
        /// <summary>Sets the statuses of every lab (run on a background thread after a QC save).</summary>
        public void _process()
        {
            StringBuilder __query = new StringBuilder(MyLib._myGlobal._xmlHeader + "<node>");
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery("update " + _g.d.ic_qc_lab_container._table + " set lab_status = coalesce((select qc.ic_qc_status from ic_quality_control as qc join ic_quality_control_detail as qcd on qcd.doc_no = qc.doc_no"
                + " where qc.lab_no = ic_qc_lab_container.lab_no and qcd.container_no = ic_qc_lab_container.container_no order by qc.doc_date desc, qc.roworder desc limit 1), 0)"));
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery("update " + _g.d.ic_qc_lab._table + " set " + _g.d.ic_qc_lab._lab_status + " = coalesce((select qc.ic_qc_status from ic_quality_control as qc"
                + " where qc.lab_no = ic_qc_lab.lab_no order by qc.doc_date desc, qc.roworder desc limit 1), 0)"));
            __query.Append("</node>");
            string __result = new MyLib._myFrameWork()._queryList(MyLib._myGlobal._databaseName, __query.ToString());
            if (__result.Length > 0)
            {
                Console.Error.WriteLine("ProcessLabStatus: " + __result);
            }
        }

        /// <summary>
        /// Batch pieces (for a _queryList node) that insert the lab as a new ic_qc_lab row in
        /// quarantine, its qty the sum of its containers, and with withContainers its containers.
        /// </summary>
        public string QueryInsertLab(QCLab lab, bool withContainers)
        {
            decimal __qty = 0M;
            foreach (QCLabContainer __container in lab.Containers)
            {
                __qty += __container.ContainerPackSize;
            }
            StringBuilder __query = new StringBuilder();
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery("insert into " + _g.d.ic_qc_lab._table + " ("
                + MyLib._myGlobal._fieldAndComma(_g.d.ic_qc_lab._lab_no, _g.d.ic_qc_lab._ref_lab_no, _g.d.ic_qc_lab._create_date, _g.d.ic_qc_lab._doc_ref, _g.d.ic_qc_lab._doc_ref_date,
                    _g.d.ic_qc_lab._cust_code, _g.d.ic_qc_lab._item_code, _g.d.ic_qc_lab._item_name, _g.d.ic_qc_lab._lot_number, _g.d.ic_qc_lab._mfn_name, _g.d.ic_qc_lab._mfd_date,
                    _g.d.ic_qc_lab._expire_date, _g.d.ic_qc_lab._retest_date, _g.d.ic_qc_lab._ref_doc_type, _g.d.ic_qc_lab._identify_by, _g.d.ic_qc_lab._container_qty,
                    _g.d.ic_qc_lab._doc_line_number, _g.d.ic_qc_lab._container_weight, _g.d.ic_qc_lab._unit_code, _g.d.ic_qc_lab._qty, _g.d.ic_qc_lab._lab_status)
                + ") values ("
                + MyLib._myGlobal._fieldAndComma(_text(lab.LabNo), _text(lab.RefLabNo), _date(DateTime.Now), _text(lab.DocRef), _date(lab.DocRefDate),
                    _text(lab.CustCode), _text(lab.ItemCode), _text(lab.ItemName), _text(lab.LotNumber), _text(lab.MfnName), _date(lab.MfdDate),
                    _date(lab.ExpireDate), _date(lab.RetestDate), lab.RefDocType.ToString(), _text(lab.IdentifyBy), _number(lab.ContainerQty),
                    lab.DocLineNumber.ToString(), _number(lab.ContainerWeight), _text(lab.UnitCode), _number(__qty), "0")
                + ")"));
            if (withContainers)
            {
                foreach (QCLabContainer __container in lab.Containers)
                {
                    __query.Append(MyLib._myUtil._convertTextToXmlForQuery("insert into " + _g.d.ic_qc_lab_container._table + " ("
                        + MyLib._myGlobal._fieldAndComma(_g.d.ic_qc_lab_container._lab_no, _g.d.ic_qc_lab_container._line_number, _g.d.ic_qc_lab_container._container_no, _g.d.ic_qc_lab_container._container_pack_size)
                        + ") values (" + MyLib._myGlobal._fieldAndComma(_text(lab.LabNo), __container.LineNumber.ToString(), __container.ContainerNo.ToString(), _number(__container.ContainerPackSize)) + ")"));
                }
            }
            return __query.ToString();
        }

        static string _text(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        static string _date(DateTime value)
        {
            return (value.Year < 1000) ? "null" : "'" + MyLib._myGlobal._convertDateToQuery(value) + "'";
        }

        static string _number(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}

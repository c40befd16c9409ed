using System;
using System.Data;
using System.Windows.Forms;

namespace IxveNex.QualityControl
{
    /// <summary>
    /// The stock transfer (ic_trans/ic_trans_detail, trans_flag of คลัง_โอนออก) that moves the
    /// goods of a QC document to the warehouse and location of its status, as set in ic_qc_config:
    /// 0 quarantine, 1 pass, 2 reject, 3 in process (retest). The goods leave the warehouse of
    /// _fromStatus: the pass warehouse for a retest, quarantine otherwise, unless the caller
    /// knows better (the lab's status).
    /// </summary>
    public class ProcessICQCTransferDoc
    {
        readonly int _status;
        readonly _ic_qc_config _config;
        /// <summary>Status whose warehouse and location the goods leave.</summary>
        public int _fromStatus;

        public ProcessICQCTransferDoc(int status, _ic_qc_config config)
        {
            this._status = status;
            this._config = config;
            this._fromStatus = (status == 3) ? 1 : 0;
        }

        /// <summary>
        /// Writes the transfer of qty unit of the item (lot, mfd and exp as yyyy-MM-dd) for the QC
        /// document docRef, dated docDate. Returns its number; "" when the settings give no
        /// transfer (no settings, no document format or warehouse for the status, or the goods
        /// already there) or when it could not be written (the error is shown).
        /// </summary>
        public string CreateTransferDoc(DateTime docDate, string docRef, string icCode, string icName, decimal qty, string unitCode, int standValue, int divideValue, string lotNumber, string mfdDate, string expDate)
        {
            if (this._config == null)
            {
                return "";
            }
            string[] __to = this._stage(this._status);
            string[] __from = this._stage(this._fromStatus);
            if (__to[0].Length == 0 || __to[1].Length == 0 || (__to[1].Equals(__from[1]) && __to[2].Equals(__from[2])))
            {
                return "";
            }
            int __transFlag = _g.g._transFlagGlobal._transFlag(_g.g._transControlTypeEnum.คลัง_โอนออก);
            int __transType = (int)_g.g._transTypeGlobal._transType(_g.g._transControlTypeEnum.คลัง_โอนออก);
            _g.SMLAutoRunning __running = new _g.SMLAutoRunning(_g.d.ic_trans._table, _g.d.ic_trans._doc_no, __to[0]);
            __running.extraWhere = _g.d.ic_trans._trans_flag + " = " + __transFlag.ToString();
            string __docNo = __running.Next(docDate);
            DateTime __now = DateTime.Now;
            MyLib._queryParameter __batch = new MyLib._queryParameter();
            __batch._add("insert into ic_trans (doc_no, doc_date, doc_time, doc_format_code, trans_flag, trans_type, doc_ref, doc_ref_date, branch_code, wh_from, location_from, wh_to, location_to, creator_code, create_datetime, remark) values (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                __docNo, docDate.Date, __now.ToString("HH:mm"), __to[0], __transFlag, __transType, docRef ?? "", docDate.Date, __from[3], __from[1], __from[2], __to[1], __to[2], MyLib._myGlobal._userCode, __now, "QC " + (docRef ?? ""));
            __batch._add("insert into ic_trans_detail (doc_no, doc_date, doc_time, trans_flag, trans_type, line_number, item_code, item_name, qty, unit_code, stand_value, divide_value, lot_number_1, mfd_date, date_expire, wh_code, shelf_code, wh_code_2, shelf_code_2, doc_ref, branch_code) values (?, ?, ?, ?, ?, 0, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                __docNo, docDate.Date, __now.ToString("HH:mm"), __transFlag, __transType, icCode ?? "", icName ?? "", qty, unitCode ?? "", (decimal)standValue, (decimal)divideValue, lotNumber ?? "",
                MyLib._myGlobal._convertDateFromQuery(mfdDate), MyLib._myGlobal._convertDateFromQuery(expDate), __from[1], __from[2], __to[1], __to[2], docRef ?? "", __from[3]);
            string __result = __batch._run(MyLib._myGlobal._databaseName);
            if (__result.Length > 0)
            {
                MessageBox.Show(__result, _g.g._productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
            return __docNo;
        }

        /// <summary>Document format, warehouse, location and the warehouse's branch of a status.</summary>
        string[] _stage(int status)
        {
            switch (status)
            {
                case 0:
                    return _values(this._config.transfer_quarantine_doc_format_code, this._config.quarantine_warehouse_code, this._config.quarantine_location_code, this._config.quarantine_warehouse_barnchcode);
                case 1:
                    return _values(this._config.transfer_pass_doc_format_code, this._config.pass_warehouse_code, this._config.pass_location_code, this._config.pass_warehouse_barnchcode);
                case 2:
                    return _values(this._config.transfer_reject_doc_format_code, this._config.reject_warehouse_code, this._config.reject_location_code, this._config.reject_warehouse_barnchcode);
                default:
                    return _values(this._config.transfer_inprocess_doc_format_code, this._config.inprocess_warehouse_code, this._config.inprocess_location_code, this._config.inprocess_warehouse_barnchcode);
            }
        }

        static string[] _values(params string[] values)
        {
            for (int __loop = 0; __loop < values.Length; __loop++)
            {
                values[__loop] = (values[__loop] ?? "").Trim();
            }
            return values;
        }
    }
}

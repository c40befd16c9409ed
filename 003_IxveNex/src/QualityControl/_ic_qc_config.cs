/*
 * Holds the quality-control configuration: document format codes for transfers to quarantine,
 * pass, reject and in-process stock, plus the warehouse and location codes of those four
 * destinations and the branch code of each warehouse. LoadConfig reads the config table in one
 * query, using four correlated subqueries against ic_warehouse to fetch each warehouse's branch
 * code, and copies the first row into the properties. LoadConfig must be called before the
 * properties are read. Until then, or when the table is empty, they stay null. If the table holds
 * several rows, only the first is used.
 */
using System.Linq;

namespace IxveNex.QualityControl
{
    public class _ic_qc_config
    {
        public string transfer_quarantine_doc_format_code { get; set; }
        public string transfer_pass_doc_format_code { get; set; }
        public string transfer_reject_doc_format_code { get; set; }
        public string transfer_inprocess_doc_format_code { get; set; }

        public string quarantine_warehouse_code { get; set; }
        public string quarantine_location_code { get; set; }

        public string pass_warehouse_code { get; set; }
        public string pass_location_code { get; set; }

        public string reject_warehouse_code { get; set; }
        public string reject_location_code { get; set; }

        public string inprocess_warehouse_code { get; set; }
        public string inprocess_location_code { get; set; }

        /// <summary>
        /// These four are filled from the query's subquery aliases rather than from columns of the
        /// config table itself.
        /// </summary>
        public string quarantine_warehouse_barnchcode { get; set; }
        public string pass_warehouse_barnchcode { get; set; }
        public string reject_warehouse_barnchcode { get; set; }
        public string inprocess_warehouse_barnchcode { get; set; }

        public void LoadConfig()
        {
            // Each subquery matches a warehouse by code, and its alias is the exact string read
            // back by LoadConfig, so renaming one side breaks the lookup.
            string _query = "select *, (select branch_code from ic_warehouse where ic_warehouse.code = ic_qc_config.quarantine_warehouse_code) as quarantine_warehouse_barnchcode, (select branch_code from ic_warehouse where ic_warehouse.code = ic_qc_config.pass_warehouse_code) as pass_warehouse_barnchcode, (select branch_code from ic_warehouse where ic_warehouse.code = ic_qc_config.reject_warehouse_code) as reject_warehouse_barnchcode, (select branch_code from ic_warehouse where ic_warehouse.code = ic_qc_config.inprocess_warehouse_code) as inprocess_warehouse_barnchcode from " + _g.d.ic_qc_config._table;

            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
            System.Data.DataSet dataSet = _myFrameWork._queryShort(_query);
            // Guards Rows[0]. With no rows, every property keeps its previous value.
            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                // ToString turns a database NULL into an empty string, so a loaded property is
                // never null.
                this.transfer_quarantine_doc_format_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._transfer_quarantine_doc_format_code].ToString();
                this.transfer_pass_doc_format_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._transfer_pass_doc_format_code].ToString();
                this.transfer_reject_doc_format_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._transfer_reject_doc_format_code].ToString();
                this.transfer_inprocess_doc_format_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._transfer_inprocess_doc_format_code].ToString();

                this.quarantine_warehouse_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._quarantine_warehouse_code].ToString();
                this.quarantine_location_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._quarantine_location_code].ToString();

                this.pass_warehouse_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._pass_warehouse_code].ToString();
                this.pass_location_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._pass_location_code].ToString();

                this.reject_warehouse_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._reject_warehouse_code].ToString();
                this.reject_location_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._reject_location_code].ToString();

                this.inprocess_warehouse_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._inprocess_warehouse_code].ToString();
                this.inprocess_location_code = dataSet.Tables[0].Rows[0][_g.d.ic_qc_config._inprocess_location_code].ToString();

                // A warehouse code with no matching ic_warehouse row gives NULL here, which
                // becomes an empty branch code.
                this.quarantine_warehouse_barnchcode = dataSet.Tables[0].Rows[0]["quarantine_warehouse_barnchcode"].ToString();
                this.pass_warehouse_barnchcode = dataSet.Tables[0].Rows[0]["pass_warehouse_barnchcode"].ToString();
                this.reject_warehouse_barnchcode = dataSet.Tables[0].Rows[0]["reject_warehouse_barnchcode"].ToString();
                this.inprocess_warehouse_barnchcode = dataSet.Tables[0].Rows[0]["inprocess_warehouse_barnchcode"].ToString();
            }
        }
    }
}

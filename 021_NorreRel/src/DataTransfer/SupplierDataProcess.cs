namespace NorreRel.DataTransfer
{
    using MyLib;
    using NorreRel.MasterData;
    using System.Collections;
    using System.Data;
    using System.Text;

    public class SupplierDataProcess : BaseDataProcess
    {
        public SupplierDataProcess() => 
            this.processName = "ข้อมูลเจ้าหนี้";

        protected override string fieldConditionName() => 
            "code";

        public override void LoadPage(int page)
        {
            string str = " join (" + " select code from ap_supplier " + this.addTransferFilterCommand(true) + " order by code limit " + base.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString() + " ) as ap_supplier on ap_supplier.code = {0}  ";
            StringBuilder builder = new StringBuilder();
            builder.Append(MyLib._myGlobal._xmlHeader + "<node>");
            string t = "select * from ap_supplier " + this.addTransferFilterCommand(true) + " order by ap_supplier.code limit " + base.recordPerPage.ToString() + " offset " + this.offsetPage(page).ToString();
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(t));
            string str3 = " select ap_supplier_detail.* from ap_supplier_detail " + string.Format(str, "ap_supplier_detail.ap_code");
            builder.Append(MyLib._myUtil._convertTextToXmlForQuery(str3));
            builder.Append("</node>");
            ArrayList list = new MyLib._myFrameWork()._queryListGetData(MyLib._myGlobal._databaseName, builder.ToString());
            if (list.Count > 0)
            {
                DataTable table = ((DataSet) list[0]).Tables[0];
                DataTable table2 = ((DataSet) list[1]).Tables[0];
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow dr = table.Rows[i];
                    string item = dr["code"].ToString();
                    APSupplier supplier = new APSupplier();
                    supplier.LoadFromDataRow(dr);
                    if (table2.Rows.Count > 0)
                    {
                        DataRow[] rowArray = table2.Select("ap_code = '" + item + "' ");
                        if (rowArray.Length > 0)
                        {
                            supplier.SupplierDetail = new APSupplierDetail();
                            supplier.SupplierDetail.LoadFromDataRow(rowArray[0]);
                        }
                    }
                    base.dataList.Add(supplier);
                }
            }
        }

        public override string queryCheckTransferModeOption(string docNoList) => 
            (" SELECT code from ap_supplier where code in (" + docNoList.ToString() + ") " + this.addTransferFilterCommand(false));

        protected override string DocCountQuery() => 
            ("select count(code) from ap_supplier " + this.addTransferFilterCommand(true));
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A fixed asset of as_asset with its as_asset_detail and as_asset_maintenance_detail lines,
    /// keyed by the asset code (as_code in the lines).
    /// </summary>
    public class Asset : SMLDataModelBase
    {
        public string code { get; set; }
        public List<DataRowRecord> AssetDetails { get; set; }
        public List<DataRowRecord> AssetMaintenances { get; set; }
        private DataRowRecord _source;

        public override void LoadFromDataRow(DataRow row)
        {
            base.LoadFromDataRow(row);
            this._source = new DataRowRecord("as_asset", row);
        }

        public override string DocNoFilter()
        {
            return this.code;
        }

        public void SetDataRowAssetDetail(DataRow[] rows)
        {
            this.AssetDetails = DataRowRecord.FromRows("as_asset_detail", rows);
        }

        public void SetDataRowAssetMaintenance(DataRow[] rows)
        {
            this.AssetMaintenances = DataRowRecord.FromRows("as_asset_maintenance_detail", rows);
        }

        public override string Insert(bool deleteFirst = false)
        {
            StringBuilder query = new StringBuilder();
            if (deleteFirst)
            {
                string code = MyLib._myGlobal._convertStrToQuery(this.code ?? "");
                query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM as_asset WHERE code = '" + code + "' "));
                query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM as_asset_detail WHERE as_code = '" + code + "' "));
                query.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM as_asset_maintenance_detail WHERE as_code = '" + code + "' "));
            }
            query.Append((this._source != null) ? this._source.InsertFrom(this) : MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("as_asset")));
            foreach (List<DataRowRecord> lines in new List<DataRowRecord>[] { this.AssetDetails, this.AssetMaintenances })
            {
                if (lines != null)
                {
                    foreach (DataRowRecord line in lines)
                    {
                        query.Append(line.Insert(false));
                    }
                }
            }
            return query.ToString();
        }
    }
}

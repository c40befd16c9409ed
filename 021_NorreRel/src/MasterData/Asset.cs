/*
 * Holds an as_asset row with its detail and maintenance line rows, all tied to the asset code. The
 * two setters copy line rows in. Insert then builds one SQL text: when asked, deletes from all
 * three tables first, then the header insert, then the lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorreRel.Transaction;

namespace NorreRel.MasterData
{
    /// <summary>
    /// A fixed asset of as_asset with its as_asset_detail and as_asset_maintenance_detail lines,
    /// keyed by the asset code (as_code in the lines).
    /// </summary>
    public class Asset : SMLRowDataModelBase
    {
        public string code { get; set; }
        public List<DataRowRecord> AssetDetails { get; set; }
        public List<DataRowRecord> AssetMaintenances { get; set; }

        public Asset() : base("as_asset", "code")
        {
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
            // The line tables are cleared on as_code with the asset code; the header goes in
            // through base.Insert(false), so its delete is not added twice.
            return this.QueryDelete(deleteFirst, "as_asset", "code") + this.QueryDelete(deleteFirst, "as_asset_detail", "as_code") + this.QueryDelete(deleteFirst, "as_asset_maintenance_detail", "as_code")
                + base.Insert(false) + DataRowRecord.InsertRecords(this.AssetDetails, this.AssetMaintenances);
        }
    }
}

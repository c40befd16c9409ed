/*
 * Builds a landscape monthly sales report that lists sales for one month next to sales from a
 * chosen start month up to the end of that month. The condition dialog supplies the dates,
 * filters, grouping mode and data mode. _loadDataByThread spreads each bill's discount over its
 * lines and runs two SQL queries: one returns group-level rows and one returns rows inside each
 * group. The group is either the product group with items inside it, or the sales person with
 * customers inside it. _getDetailObject builds the column headers, and _getDataObject writes each
 * group row, then its matching inner rows, then a bold total line.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using SMLReport._report;
using MyLib;

namespace IxveNex.report
{
    public class report_product_sale_monthly : _viewReport
    {
        /// <summary>
        /// Header table whose five wide columns sit above the detail columns. Each 20-wide column
        /// covers two 10-wide columns of objectRowDetail.
        /// </summary>
        _objectListType objectRowGrouping;
        /// <summary>
        /// Eight-column template that every data line is built against through _createEmtryColumn
        /// and _addDataColumn, so its column order fixes the meaning of indexes 0 to 7 in
        /// _getDataObject.
        /// </summary>
        _objectListType objectRowDetail;

        /// <summary>
        /// Group-level result rows. Filled by _loadDataByThread and read by _getDataObject, so the
        /// load must finish before the rows are drawn.
        /// </summary>
        System.Data.DataTable tableHeadRow;
        /// <summary>
        /// Rows inside each group, matched to tableHeadRow rows by their shared group_code column.
        /// </summary>
        System.Data.DataTable tableDetailRow;

        /// <summary>
        /// Created on first use in _showConditon and reused after that. The load and header methods
        /// read _condition._screen, so they need it to exist before they run.
        /// </summary>
        report_product_sale_monthly_condition _condition = null;
        string reportName = "รายงานสินค้า ขายประจำเดือน";

        /// <summary>
        /// Sets the report title, a 14-point standard font that the bold head font is derived from,
        /// and landscape pages to fit the eight numeric columns.
        /// </summary>
        public report_product_sale_monthly()
        {
            this._reportName = this.reportName;
            this._view1._fontStandard = new Font("Angsana New", (float)14);
            this._view1._pageSetupDialog.PageSettings.Landscape = true;
        }

        /// <summary>
        /// Computes the date ranges, builds the optional filter, chooses a query pair by sort_type
        /// and loads both result tables. On any exception it shows the message and marks the load
        /// as failed instead of throwing.
        /// </summary>
        override protected void _loadDataByThread()
        {
            DateTime at_date = this._condition._screen._getDataDate(_g.d.resource_report._at_date);
            DateTime from_receive_date = this._condition._screen._getDataDate(_g.d.resource_report._from_receive_date);

            // The month range always runs from day 1 of at_date's month, whatever day was picked.
            DateTime start_current_month = new DateTime(at_date.Year, at_date.Month, 1);

            // One month forward and one day back lands on the month's last day, whether the month
            // has 28, 29, 30 or 31 days.
            DateTime end_current_month = start_current_month.AddMonths(1).AddDays(-1);

            // The YTD range starts on day 1 of from_receive_date's month and ends on the same
            // endDate as the month range, so it includes the reported month.
            DateTime start_ytd_month = new DateTime(from_receive_date.Year, from_receive_date.Month, 1);

            String startDate = MyLib._myGlobal._convertDateToQuery(start_current_month);
            String endDate = MyLib._myGlobal._convertDateToQuery(end_current_month);
            String startYTD = MyLib._myGlobal._convertDateToQuery(start_ytd_month);


            // sort_type 1 selects product grouping, and any other value selects sales-person
            // grouping. data_mode 1 reads only trans_flag 44 lines, and any other value also reads
            // trans_flag 48 lines.
            int sortType = MyLib._myGlobal._intPhase(this._condition._screen._getDataNumber("sort_type").ToString());
            int dataMode = MyLib._myGlobal._intPhase(this._condition._screen._getDataNumber("data_mode").ToString());

            var _custcode = this._condition._screen._getDataStr(_g.d.resource_report._custom_code);
            var _salepersoncode = this._condition._screen._getDataStr(_g.d.resource_report._from_sale_person);
            var _productcode = this._condition._screen._getDataStr(_g.d.resource_report._item_code);

            // Each non-empty code field adds a bracketed condition from _genCodeList. " AND " goes
            // in only when something is already in the builder, so one, two or three filters join
            // without a leading AND.
            StringBuilder _where = new StringBuilder();
            if (_custcode.Length > 0)
            {
                String custWhere = MyLib._myUtil._genCodeList("cust_code", _custcode);
                _where.Append(" ( " + custWhere + " ) ");

            }
            if (_salepersoncode.Length > 0)
            {
                String salepersonWhere = MyLib._myUtil._genCodeList("sale_code", _salepersoncode);
                if (_where.Length > 0)
                {
                    _where.Append(" AND ");
                }

                _where.Append(" ( " + salepersonWhere + " ) ");
            }
            if (_productcode.Length > 0)
            {
                String productWhere = MyLib._myUtil._genCodeList("item_code", _productcode);
                if (_where.Length > 0)
                {
                    _where.Append(" AND ");
                }

                _where.Append(" ( " + productWhere + " ) ");
            }

            // The filters pick lines after the bill discount was shared over all lines of the bill.
            String whereCustom = _where.Length > 0 ? " where " + _where.ToString() : "";

            // Shared CTE chain used by every query. For each document, last_row is the highest
            // line with a positive amount or quantity, and documents with no such line drop out at
            // the join. Lines before last_row get round(discount × round(line/bill, 2), 2). The
            // last_row line gets the remainder, so the shares always add up to the bill discount.
            // For example, three lines of 100 on a 300 bill with discount 10 get 3.30, 3.30 and
            // 3.40. Flag 48 lines then have their quantity and net amount negated, so they
            // subtract from the totals.
            var queryCommon1 =
@"with sale_return_data as (
	select doc_date, doc_no, trans_flag, cust_code, sale_code, item_code, qty
	, ROW_NUMBER () OVER (PARTITION BY doc_no order by doc_no, line_number) as line
	, sum_amount
	, (select total_value from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as bill_total_value
	, (select total_discount from ic_trans where ic_trans.doc_no = ic_trans_detail.doc_no and ic_trans.trans_flag = ic_trans_detail.trans_flag) as discount_billing
	from ic_trans_detail where trans_flag in (" + (dataMode == 1 ? "44" : "44, 48") + @") and last_status = 0 ), detail_data_row_amount as (
	select doc_no, max(line) as last_row from sale_return_data where (sum_amount > 0 or qty > 0)
	group by doc_no), data_discount as  (select sale_return_data.* , detail_data_row_amount.last_row
	, case when (bill_total_value=0 ) then 0 else round(sum_amount / bill_total_value, 2) end as discout_ratio
	,case when line = last_row then 0 else (case when (bill_total_value=0 ) then 0 else round(discount_billing * round(sum_amount / bill_total_value, 2), 2) end) end as discount_1
	from sale_return_data 
	join detail_data_row_amount on sale_return_data.doc_no = detail_data_row_amount.doc_no), detail_f1 as (
	select *,
	sum (discount_1) OVER (PARTITION BY doc_no) as sum_ratio_first
	from data_discount), ic_trans_detail_and_discount as (
	select doc_date, doc_no, trans_flag, sale_code, cust_code, item_code,qty, sum_amount
	,case when line=last_row then discount_billing-sum_ratio_first else discount_1 end as extra_discount
	from detail_f1), ic_trans_detail_with_discount as (
	select doc_date, doc_no, trans_flag, cust_code, sale_code, item_code
	, case when trans_flag = 48 then -1*qty else qty end as qty
	, case when trans_flag = 48 then -1 else 1 end*(sum_amount - extra_discount) as sale_amount
	from ic_trans_detail_and_discount " + whereCustom + @")";

            // Item-level rows for product grouping. Month and YTD sums are taken per item and
            // group_main. The final select starts from the YTD side and left-joins the month side,
            // so items with YTD sales but none this month still appear, with null month columns.
            // Percentages divide by the total over all items, not the group total. nullif turns a
            // zero total into a null percentage instead of a division error.
            var queryHeadByGroupMain =
@", data_detail_sum as (
	select ic_inventory.group_main, item_code
	, sum(qty) as qty
	, sum(sale_amount) as sale_amount 
	from ic_trans_detail_with_discount
    join ic_inventory on ic_inventory.code = ic_trans_detail_with_discount.item_code 
	where doc_date between '" + startDate + @"' and '" + endDate + @"'
	group by ic_trans_detail_with_discount.item_code, ic_inventory.group_main 
    order by ic_trans_detail_with_discount.item_code, ic_inventory.group_main ), data_detail_sum_total as (
	select group_main, item_code, qty, sale_amount, sum(qty) over () as qty_all, sum(sale_amount) over () as amount_all
	from data_detail_sum), data_detail_ytd as (
	select ic_inventory.group_main, item_code 
	, sum(qty) as qty
	, sum(sale_amount) as sale_amount
	from ic_trans_detail_with_discount
    join ic_inventory on ic_inventory.code = ic_trans_detail_with_discount.item_code 
	where doc_date between '" + startYTD + @"' and '" + endDate + @"' 
    group by ic_trans_detail_with_discount.item_code, ic_inventory.group_main 
    order by ic_trans_detail_with_discount.item_code, ic_inventory.group_main ), data_detail_ytd_total as (
	select group_main, item_code, qty, sale_amount, sum(qty) over () as qty_all, sum(sale_amount) over () as amount_all
	from data_detail_ytd )
	  select  y.group_main as group_code , y.item_code as data_code, ic.name_1 as data_name, d.qty as qty_period, d.sale_amount as amount_period, y.qty as qty_ytd, y.sale_amount as amount_ytd,round((d.sale_amount/nullif(d.amount_all, 0))*100, 2) as percent_sale,round((y.sale_amount/nullif(y.amount_all, 0))*100, 2) as percent_ytd, d.amount_all, y.amount_all from data_detail_ytd_total as y left join  data_detail_sum_total as d on d.group_main = y.group_main and d.item_code = y.item_code  join ic_inventory as ic on ic.code = y.item_code  order by ic.group_main, y.item_code ";

            // Group-level rows for product grouping, with the same month/YTD pairing, keyed by
            // group_main. The inner join to ic_group removes any group_main that has no ic_group
            // row.
            var queryHeadByAllGroup =
@", data_detail_sum as (
	select ic_inventory.group_main 
	, sum(qty) as qty
	, sum(sale_amount) as sale_amount
	from ic_trans_detail_with_discount
    join ic_inventory on ic_inventory.code = ic_trans_detail_with_discount.item_code 
	where doc_date between '" + startDate + @"' and '" + endDate + @"'
	group by ic_inventory.group_main 
	order by ic_inventory.group_main ), data_detail_sum_total as (
	select group_main, qty, sale_amount, sum(qty) over () as qty_all, sum(sale_amount) over () as amount_all
	from data_detail_sum), data_detail_ytd as (
	select ic_inventory.group_main
	, sum(qty) as qty
	, sum(sale_amount) as sale_amount 
	from ic_trans_detail_with_discount
    join ic_inventory on ic_inventory.code = ic_trans_detail_with_discount.item_code 
	where doc_date between '" + startYTD + @"' and '" + endDate + @"' 
	group by ic_inventory.group_main 
	order by ic_inventory.group_main ), data_detail_ytd_total as (
	select group_main, qty, sale_amount, sum(qty) over () as qty_all, sum(sale_amount) over () as amount_all
	from data_detail_ytd)
	select  y.group_main as group_code , gr.name_1 as group_name , d.qty as qty_period, d.sale_amount as amount_period, y.qty as qty_ytd, y.sale_amount as amount_ytd,round((d.sale_amount/nullif(d.amount_all, 0))*100, 2) as percent_sale,round((y.sale_amount/nullif(y.amount_all, 0))*100, 2) as percent_ytd, d.amount_all, y.amount_all from data_detail_ytd_total as y left join  data_detail_sum_total as d on d.group_main = y.group_main  join ic_group as gr on gr.code = y.group_main   order by y.group_main ";

            // Customer rows under each sales person. Each row is keyed by sale_code and cust_code,
            // and the inner join to ar_customer supplies the name. No order by is given, so the
            // row order follows the database.
            var queryHeadBySaleMan = @", data_detail_sum as (
	select cust_code, sale_code
	, sum(qty) as qty
	, sum(sale_amount) as sale_amount
	from ic_trans_detail_with_discount 
	where doc_date between '" + startDate + @"' and '" + endDate + @"'
	group by sale_code, cust_code
	order by sale_code, cust_code), data_detail_sum_total as (
	select cust_code, sale_code, qty, sale_amount, sum(qty) over () as qty_all, sum(sale_amount) over () as amount_all
	from data_detail_sum), data_detail_ytd as (
	select cust_code, sale_code 
	, sum(qty) as qty
	, sum(sale_amount) as sale_amount
	from ic_trans_detail_with_discount 
	where doc_date between '" + startYTD + @"' and '" + endDate + @"' 
    group by sale_code, cust_code
	order by sale_code, cust_code), data_detail_ytd_total as (
	select cust_code, sale_code, qty, sale_amount, sum(qty) over () as qty_all, sum(sale_amount) over () as amount_all
	from data_detail_ytd )
	  select y.sale_code as group_code , y.cust_code as data_code, ar.name_1 as data_name, d.qty as qty_period, d.sale_amount as amount_period, y.qty as qty_ytd, y.sale_amount as amount_ytd,round((d.sale_amount/nullif(d.amount_all, 0))*100, 2) as percent_sale,round((y.sale_amount/nullif(y.amount_all, 0))*100, 2) as percent_ytd, d.amount_all, y.amount_all from data_detail_ytd_total as y left join  data_detail_sum_total as d on d.cust_code = y.cust_code and d.sale_code = y.sale_code  join ar_customer as ar on ar.code = y.cust_code ";

            // Sales-person-level rows. The inner join to erp_user supplies group_name, so a
            // sale_code with no erp_user row does not appear.
            var queryHeadBySaleGroup =
@", data_detail_sum as (
	select sale_code 
	, sum(qty) as qty
	, sum(sale_amount) as sale_amount
	from ic_trans_detail_with_discount 
	where doc_date between '" + startDate + @"' and '" + endDate + @"'
	group by sale_code 
	order by sale_code ), data_detail_sum_total as (
	select sale_code, qty, sale_amount, sum(qty) over () as qty_all, sum(sale_amount) over () as amount_all
	from data_detail_sum), data_detail_ytd as (
	select sale_code 
	, sum(qty) as qty
	, sum(sale_amount) as sale_amount
	from ic_trans_detail_with_discount 
	where doc_date between '" + startYTD + @"' and '" + endDate + @"' 
    group by sale_code
	order by sale_code), data_detail_ytd_total as (
	select sale_code, qty, sale_amount, sum(qty) over () as qty_all, sum(sale_amount) over () as amount_all
	from data_detail_ytd)
	select y.sale_code as group_code, u.name_1 as group_name, d.qty as qty_period, d.sale_amount as amount_period, y.qty as qty_ytd, y.sale_amount as amount_ytd,round((d.sale_amount/nullif(d.amount_all, 0))*100, 2) as percent_sale,round((y.sale_amount/nullif(y.amount_all, 0))*100, 2) as percent_ytd, d.amount_all, y.amount_all from data_detail_ytd_total as y left join  data_detail_sum_total as d on d.sale_code = y.sale_code  join erp_user as u on u.code = y.sale_code ";

            var queryHead = "";
            var queryDetail = ""; 

            // Both queries of a pair share queryCommon1 and differ only in the level they group
            // at.
            if(sortType == 1){
                // Group ตาม Header
                queryHead = queryCommon1 + queryHeadByGroupMain;
                queryDetail = queryCommon1 + queryHeadByAllGroup;
            }else{
                // Group ตาม SalePerson
                queryHead = queryCommon1 + queryHeadBySaleMan;
                queryDetail = queryCommon1 + queryHeadBySaleGroup;
            }
            try
            {
                MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
                // The group-level query (queryDetail) fills tableHeadRow and the inner query
                // (queryHead) fills tableDetailRow. _getDataObject reads group_name from
                // tableHeadRow and data_code/data_name from tableDetailRow. Both queries run
                // inside one try, so if the first fails the second is not run.
                this.tableHeadRow = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, queryDetail.ToString()).Tables[0];
                this.tableDetailRow = _myFrameWork._queryStream(MyLib._myGlobal._databaseName, queryHead.ToString()).Tables[0];
            }
            catch (Exception ex)
            {
                // The error is shown to the user here, and the view learns of it only through the
                // false flag set next.
                MessageBox.Show(ex.Message);
                this._view1._loadDataByThreadSuccess = false;
                return;
            }
            this._view1._loadDataByThreadSuccess = true;
        }

        /// <summary>
        /// Opens the condition dialog over the main form. The report is rebuilt only when the
        /// dialog returns OK, and cancelling builds nothing.
        /// </summary>
        override protected void _showConditon()
        {
            if (_condition == null)
            {

                // Built once, so a later call shows the same dialog instance again.
                _condition = new report_product_sale_monthly_condition(this.reportName);
            }

            _condition.ShowDialog(MyLib._myGlobal._mainForm);
            if (_condition.DialogResult == DialogResult.OK)
            {
                // Takes the condition text before the build, so ReportAndShowConditionPerPage has
                // it to print on each page.
                this._conditionText = _condition.getConditionText();
                this._view1._buildReport(SMLReport._report._reportType.ReportAndShowConditionPerPage);
            }


        }

        /// <summary>
        /// Lays out two header tables. It reads sort_type again to pick the first two column titles
        /// and at_date to label the month columns.
        /// </summary>
        override protected Boolean _getDetailObject()
        {

            int sortType = MyLib._myGlobal._intPhase(this._condition._screen._getDataNumber("sort_type").ToString());

            // Default titles are for sales-person grouping, and sort_type 1 swaps in the product
            // titles.
            var title1 = "รหัสผู้แทน";
            var title2 = "ชื่อผู้แทน";

            if(sortType == 1){
                title1 = "รหัสสินค้า";
                title2 = "ชื่อสินค้า";
            }

            DateTime at_date = this._condition._screen._getDataDate(_g.d.resource_report._at_date);

            // _year_add is added to the calendar year before it is printed in the month labels.
            int date_year = at_date.Year + MyLib._myGlobal._year_add;

            // Month is 1 to 12 while _monthList is indexed from 0, hence Month - 1.
            String current_month_yaer = MyLib._myGlobal._monthList[at_date.Month - 1].ToString() + " " + date_year.ToString();
            String current_month_yaer_short = MyLib._myGlobal._monthListShort[at_date.Month - 1].ToString() + " " + date_year.ToString();

            // header group 1
            objectRowGrouping = this._view1._addObject(this._view1._objectList
            , _objectType.Table
            , true
            , 0, true
            , _columnBorder.Bottom);
            // The widths add up to 100 (10+30+20+20+20), matching the second table's 10+30+six
            // 10s. Changing one table's widths means changing the other's too, or the headers stop
            // lining up.
            this._view1._addColumn(objectRowGrouping, 10f, true, _columnBorder.None, _columnBorder.None, "", title1, "", _cellAlign.Left);
            this._view1._addColumn(objectRowGrouping, 30f, true, _columnBorder.None, _columnBorder.None, "", title2, "", _cellAlign.Left);
            this._view1._addColumn(objectRowGrouping, 20f, true, _columnBorder.None, _columnBorder.None, "", current_month_yaer, "", _cellAlign.Center);
            this._view1._addColumn(objectRowGrouping, 20f, true, _columnBorder.None, _columnBorder.None, "", "ตั้งแต่ต้นงวด (YTD)", "", _cellAlign.Center);
            this._view1._addColumn(objectRowGrouping, 20f, true, _columnBorder.None, _columnBorder.None, "", "% มูลค่าขาย/มูลค่าขายรวม", "", _cellAlign.Center);

            // header group 2
            objectRowDetail = this._view1._addObject(this._view1._objectList
            , _objectType.Table
            , true
            , 0, true
            , _columnBorder.All);
            // The first two columns have empty titles because the first table already prints the
            // code and name titles above them.
            this._view1._addColumn(objectRowDetail, 10f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(objectRowDetail, 30f, true, _columnBorder.None, _columnBorder.None, "", "", "", _cellAlign.Left);
            this._view1._addColumn(objectRowDetail, 10f, true, _columnBorder.None, _columnBorder.None, "", "จำนวนขาย", "", _cellAlign.Right);
            this._view1._addColumn(objectRowDetail, 10f, true, _columnBorder.None, _columnBorder.None, "", "มูลค่าขาย(บาท)", "", _cellAlign.Right);
            this._view1._addColumn(objectRowDetail, 10f, true, _columnBorder.None, _columnBorder.None, "", "จำนวนขาย", "", _cellAlign.Right);
            this._view1._addColumn(objectRowDetail, 10f, true, _columnBorder.None, _columnBorder.None, "", "มูลค่าขาย(บาท)", "", _cellAlign.Right);
            this._view1._addColumn(objectRowDetail, 10f, true, _columnBorder.None, _columnBorder.None, "", current_month_yaer_short, "", _cellAlign.Right);
            this._view1._addColumn(objectRowDetail, 10f, true, _columnBorder.None, _columnBorder.None, "", "ตั้งแต่ต้นงวด", "", _cellAlign.Right);
            return true;
        }

        /// <summary>
        /// Writes one bold line per group row, then a normal-font line for each inner row with the
        /// same group_code, then a total line. Only the group rows feed the totals, so inner rows
        /// are not counted twice.
        /// </summary>
        override protected void _getDataObject()
        {
            Font headFont = new Font(this._view1._fontStandard.FontFamily
                    , this._view1._fontStandard.Size
                    , FontStyle.Bold);


            // Six running totals over group rows. The percentage totals add each group's share of
            // the overall total, so they come close to 100. For example, three groups of 33.33
            // give 99.99.
            decimal totalQtyPeriod = 0;
            decimal totalAmountPeriod = 0;
            decimal totalQtyYTD = 0;
            decimal totalAmountYTD = 0;
            decimal totalPercentSaleVal = 0;
            decimal totalPercentYTDVal = 0;

            // Group rows are taken in result order. Month columns are null for groups with YTD
            // sales only, and their ToString text goes through _decimalPhase.
            for (int row = 0; row < this.tableHeadRow.Rows.Count; row++)
            {
                var code = this.tableHeadRow.Rows[row]["group_code"].ToString();
                var name = this.tableHeadRow.Rows[row]["group_name"].ToString();

                decimal period_qty = MyLib._myGlobal._decimalPhase(this.tableHeadRow.Rows[row]["qty_period"].ToString());
                decimal period_amount = MyLib._myGlobal._decimalPhase(this.tableHeadRow.Rows[row]["amount_period"].ToString());
                decimal ytd_qty = MyLib._myGlobal._decimalPhase(this.tableHeadRow.Rows[row]["qty_ytd"].ToString());
                decimal ytd_amount = MyLib._myGlobal._decimalPhase(this.tableHeadRow.Rows[row]["amount_ytd"].ToString());
                decimal percent_sale = MyLib._myGlobal._decimalPhase(this.tableHeadRow.Rows[row]["percent_sale"].ToString());
                decimal percent_ytd = MyLib._myGlobal._decimalPhase(this.tableHeadRow.Rows[row]["percent_ytd"].ToString());

                totalQtyPeriod += period_qty;
                totalAmountPeriod += period_amount;
                totalQtyYTD += ytd_qty;
                totalAmountYTD += ytd_amount;
                totalPercentSaleVal += percent_sale;
                totalPercentYTDVal += percent_ytd;

                _objectListType nextLine = this._view1._addObject(this._view1._objectDataList
                , _objectType.Table
                , true
                , 0, true
                , _columnBorder.None);
                this._view1._createEmtryColumn(this.objectRowDetail, nextLine);

                this._view1._addDataColumn(this.objectRowDetail, nextLine, 0, code, headFont, _cellAlign.Left, 0f, _columnBorder.None, _cellType.String);
                this._view1._addDataColumn(this.objectRowDetail, nextLine, 1, name, headFont, _cellAlign.Left, 0f, _columnBorder.None, _cellType.String);
                this._view1._addDataColumn(this.objectRowDetail, nextLine, 2, period_qty.ToString("#,###,##0.00"), headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String);
                this._view1._addDataColumn(this.objectRowDetail, nextLine, 3, period_amount.ToString("#,###,##0.00"), headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String);
                this._view1._addDataColumn(this.objectRowDetail, nextLine, 4, ytd_qty.ToString("#,###,##0.00"), headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String, Color.Black);
                this._view1._addDataColumn(this.objectRowDetail, nextLine, 5, ytd_amount.ToString("#,###,##0.00"), headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String, Color.Black);
                this._view1._addDataColumn(this.objectRowDetail, nextLine, 6, percent_sale.ToString("#,###,##0.00") + @" %", headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String);
                this._view1._addDataColumn(this.objectRowDetail, nextLine, 7, percent_ytd.ToString("#,###,##0.00") + @" %", headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String, Color.Black);

                DataRow[] foundRows;
                // DataTable.Select takes a filter expression, so single quotes in the code are
                // doubled to stay inside the string literal. For example, A'B becomes 'A''B'.
                foundRows = tableDetailRow.Select("group_code = '" + code.Replace("'", "''") + "' ");
                
                // Zero matches leave the group line with no inner lines under it.
                for (int dataRow = 0; dataRow < foundRows.Length; dataRow++)
                {
                    var dataCode = foundRows[dataRow]["data_code"].ToString();
                    var dataName = foundRows[dataRow]["data_name"].ToString();

                    decimal dataRow_period_qty = MyLib._myGlobal._decimalPhase(foundRows[dataRow]["qty_period"].ToString());
                    decimal dataRow_period_amount = MyLib._myGlobal._decimalPhase(foundRows[dataRow]["amount_period"].ToString());
                    decimal dataRow_ytd_qty = MyLib._myGlobal._decimalPhase(foundRows[dataRow]["qty_ytd"].ToString());
                    decimal dataRow_ytd_amount = MyLib._myGlobal._decimalPhase(foundRows[dataRow]["amount_ytd"].ToString());
                    decimal dataRow_percent_sale = MyLib._myGlobal._decimalPhase(foundRows[dataRow]["percent_sale"].ToString());
                    decimal dataRow_percent_ytd = MyLib._myGlobal._decimalPhase(foundRows[dataRow]["percent_ytd"].ToString());


                    _objectListType nextLine_data = this._view1._addObject(this._view1._objectDataList
                    , _objectType.Table
                    , true
                    , 0, true
                    , _columnBorder.None);
                    this._view1._createEmtryColumn(this.objectRowDetail, nextLine_data);

                    // Inner lines use the standard font and pass 10f for the code and name cells
                    // where group lines pass 0f.
                    this._view1._addDataColumn(this.objectRowDetail, nextLine_data, 0, dataCode, this._view1._fontStandard, _cellAlign.Left, 10f, _columnBorder.None, _cellType.String);
                    this._view1._addDataColumn(this.objectRowDetail, nextLine_data, 1, dataName, this._view1._fontStandard, _cellAlign.Left, 10f, _columnBorder.None, _cellType.String);
                    this._view1._addDataColumn(this.objectRowDetail, nextLine_data, 2, dataRow_period_qty.ToString("#,###,##0.00"), this._view1._fontStandard, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String);
                    this._view1._addDataColumn(this.objectRowDetail, nextLine_data, 3, dataRow_period_amount.ToString("#,###,##0.00"), this._view1._fontStandard, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String);
                    this._view1._addDataColumn(this.objectRowDetail, nextLine_data, 4, dataRow_ytd_qty.ToString("#,###,##0.00"), this._view1._fontStandard, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String, Color.Black);
                    this._view1._addDataColumn(this.objectRowDetail, nextLine_data, 5, dataRow_ytd_amount.ToString("#,###,##0.00"), this._view1._fontStandard, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String, Color.Black);
                    this._view1._addDataColumn(this.objectRowDetail, nextLine_data, 6, dataRow_percent_sale.ToString("#,###,##0.00") + @" %", this._view1._fontStandard, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String);
                    this._view1._addDataColumn(this.objectRowDetail, nextLine_data, 7, dataRow_percent_ytd.ToString("#,###,##0.00") + @" %", this._view1._fontStandard, _cellAlign.Right, 0f, _columnBorder.None, _cellType.String, Color.Black);
                }
            }

            // sum
            _objectListType summaryRow = this._view1._addObject(this._view1._objectDataList
            , _objectType.Table
            , true
            , 0, true
            , _columnBorder.None);

            // The total line uses the same eight-column template, with an empty code cell and the
            // label in the name column.
            this._view1._createEmtryColumn(this.objectRowDetail, summaryRow);

            this._view1._addDataColumn(this.objectRowDetail, summaryRow, 0, "", headFont, _cellAlign.Left, 0f, _columnBorder.None, _cellType.String);
            this._view1._addDataColumn(this.objectRowDetail, summaryRow, 1, @"รวม", headFont, _cellAlign.Left, 0f, _columnBorder.None, _cellType.String);
            // The period quantity is written with a fixed two-decimal format. The other totals go
            // through _formatNumberForReport with the company's item amount decimals, including
            // the YTD quantity and both percentages.
            this._view1._addDataColumn(this.objectRowDetail, summaryRow, 2, totalQtyPeriod.ToString("#,###,##0.00"), headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.Float);
            this._view1._addDataColumn(this.objectRowDetail, summaryRow, 3, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, totalAmountPeriod), headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.Float);
            this._view1._addDataColumn(this.objectRowDetail, summaryRow, 4, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, totalQtyYTD), headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.Float);
            this._view1._addDataColumn(this.objectRowDetail, summaryRow, 5, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, totalAmountYTD), headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.Float);
            // The percentage totals are printed without a trailing % sign, unlike the row cells.
            this._view1._addDataColumn(this.objectRowDetail, summaryRow, 6, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, totalPercentSaleVal), headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.Float);
            this._view1._addDataColumn(this.objectRowDetail, summaryRow, 7, MyLib._myGlobal._formatNumberForReport(_g.g._companyProfile._item_amount_decimal, totalPercentYTDVal), headFont, _cellAlign.Right, 0f, _columnBorder.None, _cellType.Float);
        }
    }
}

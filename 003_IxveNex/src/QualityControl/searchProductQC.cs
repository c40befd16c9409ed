using System.Windows.Forms;
using MyLib;

namespace IxveNex.QualityControl
{
    /// <summary>
    /// Pick list of the QC lines of a receipt (item, lot, maker and dates of each line), filled
    /// by the caller with _dataList._gridData._loadFromDataTable; a click on a line picks it.
    /// </summary>
    public class searchProductQC : _searchDataFull
    {
        public searchProductQC()
        {
            _myGrid __grid = this._dataList._gridData;
            __grid._isEdit = false;
            __grid._addColumn(_g.d.ic_trans_detail._doc_no, 1, 25, 15, false, false, false);
            __grid._addColumn(_g.d.ic_trans_detail._item_code, 1, 25, 15, false, false, false);
            __grid._addColumn(_g.d.ic_trans_detail._item_name, 1, 100, 25, false, false, false);
            __grid._addColumn(_g.d.ic_trans_detail._lot_number_1, 1, 50, 10, false, false, false);
            __grid._addColumn(_g.d.ic_trans_detail._qty, 3, 20, 10, false, false, false, false, _g.g._getFormatNumberStr(1));
            __grid._addColumn(_g.d.ic_trans_detail._unit_code, 1, 25, 5, false, false, false);
            __grid._addColumn(_g.d.ic_trans_detail._mfn_name, 1, 100, 10, false, false, false);
            __grid._addColumn(_g.d.ic_trans_detail._mfd_date, 4, 10, 5, false, false, false);
            __grid._addColumn(_g.d.ic_trans_detail._date_expire, 4, 10, 5, false, false, false);
            __grid._addColumn(_g.d.ic_trans_detail._trans_flag, 2, 10, 0, false, true, false);
            __grid._calcPersentWidthToScatter();
        }
    }
}

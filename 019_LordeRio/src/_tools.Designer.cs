using System;

namespace LordeRio
{
    public class _tools
    {
        public void _priceDetailAutoDate(MyLib._myGrid source, _g.g._priceListType mode)
        {
            string _column = "";
            string _toDate = "";
            switch (mode)
            {
                case _g.g._priceListType.ราคาขาย:
                case _g.g._priceListType.ราคาขายผสม:
                case _g.g._priceListType.ราคาขายมาตรฐาน:
                    _column = _g.d.ic_inventory_price._from_date;
                    _toDate = _g.d.ic_inventory_price._to_date;
                    break;
                case _g.g._priceListType.ราคาซื้อ:
                case _g.g._priceListType.ราคาทุน:
                    _column = _g.d.ic_inventory_purchase_price._from_date;
                    _toDate = _g.d.ic_inventory_purchase_price._to_date;
                    break;
            }
            string _dateStart = "";
            int _foundPointRow = -1;
            for (int __row = source._rowData.Count - 1; __row > 0; __row--)
            {
                string _date = source._cellGet(__row, _column).ToString();
                if (_date.Length > 0)
                {
                    _dateStart = _date;
                    _foundPointRow = __row;
                    break;
                }
            }
            if (_foundPointRow != -1)
            {
                for (int __row = _foundPointRow - 1; __row >= 0; __row--)
                {
                    DateTime _oldDate = MyLib._myGlobal._convertDate(_dateStart).AddDays(-1);
                    source._cellUpdate(__row, _toDate, _oldDate, false);
                    _dateStart = source._cellGet(__row, _column).ToString();
                }

            }
        }
    }
}

/*
 * Builds a one-column condition form for loading cheques, with a due date, a cheque area choice, a
 * bank code, a receipt document number, a receive-date range and a sort choice. The static strings
 * act as control keys for the base screen's add and set calls. A text-box search opens a bank
 * search window, and clicking a row there writes that bank's code into the bank field and closes
 * the window. _chqLoad is a plain holder for one cheque's values.
 */
using System;
using System.Windows.Forms;
using MyLib;
using LordeRio._utils;

namespace LordeRio._utils
{
    public class _conditionLoadChqScreen : _myScreen
    {
        /// <summary>
        /// Key strings passed to the _add and _set calls to name each control on this screen.
        /// </summary>
        public static string _chq_due_date = "chq_due_date";
        public static string _chq_area = "chq_area";
        public static string _chq_bank = "chq_bank";
        public static string _chq_receive_date = "chq_receive_date";
        public static string _receive_doc_no = "receive_doc_no";
        public static string _chq_sort = "chq_receive_date";
        public static string _chq_receive_date_from = "chq_receive_date_from";
        _searchDataFull searchBank;
        public _conditionLoadChqScreen()
        {
            // Each _row++ puts the next control on the following row, so the layout follows the
            // order of these calls.
            int _row = 0;
            this._getResource = false;
            this._maxColumn = 1;
            this._addDateBox(_row++, 0, 1, 1, _conditionLoadChqScreen._chq_due_date, 1, true, false, false, "เช็คครบกำหนดภายในวันที่");
            this._addComboBox(_row++, 0, _conditionLoadChqScreen._chq_area, true, new string[] { "ทุกประเภท", "เช็คในเขต", "นอกเขต", "ดราฟต์" }, true, "เช็คในเขต/นอกเขต");
            this._addTextBox(_row++, 0, 1, 1, _conditionLoadChqScreen._chq_bank, 1, 10, 1, true, false, true, false, false, "เช็คธนาคาร");
            this._addTextBox(_row++, 0, 1, 1, _conditionLoadChqScreen._receive_doc_no, 1, 10, 1, true, false, true, false, false, "ใบสำคัญรับเช็ค");
            this._addDateBox(_row++, 0, 1, 1, _conditionLoadChqScreen._chq_receive_date_from, 1, true, false, false, "เช็ครับจากวันที่");
            this._addDateBox(_row++, 0, 1, 1, _conditionLoadChqScreen._chq_receive_date, 1, true, false, false, "เช็ครับถึงวันที่");
            this._addComboBox(_row++, 0, _conditionLoadChqScreen._chq_sort, true, new string[] { "เลขที่เช็ค" }, true, "จัดเรียงเช็คตาม");

            // The handler does not look at which text box raised the search, so it always opens
            // the bank list.
            this._textBoxSearch += new TextBoxSearchHandler(_conditionLoadChqScreen__textBoxSearch);
            // Gives the receive-from date a fixed default when the screen opens.
            this._setDataDate(_conditionLoadChqScreen._chq_receive_date_from, new DateTime(2019, 1, 1));
        }

        void _conditionLoadChqScreen__textBoxSearch(object sender)
        {
            // A new search window is built on every search, replacing the previous reference.
            this.searchBank = new _searchDataFull();
            this.searchBank._dataList._loadViewFormat(_g.g._search_screen_bank, 1, false);

            // Removing the handler before adding it keeps just one click subscription on this
            // grid.
            this.searchBank._dataList._gridData._mouseClick -= _gridData__mouseClick;
            this.searchBank._dataList._gridData._mouseClick += _gridData__mouseClick;
            MyLib._myGlobal._startSearchBox((MyLib._myTextBox)sender, "", searchBank);
        }

        private void _selectSuccessButton_Click(object sender, EventArgs e)
        {
        }

        private void SearchBank__searchEnterKeyPress(_myGrid sender, int row)
        {
        }
        private void _gridData__mouseClick(object sender, GridCellEventArgs e)
        {
            // The code is read from the clicked row using the table-qualified bank code column
            // name.
            string _code = ((object)((_myGrid)sender)._cellGet(e._row, _g.d.erp_bank._table + "." + _g.d.erp_bank._code)).ToString();
            this._setDataStr(_chq_bank, _code);
            // The window is closed right after a click, so one click selects exactly one bank.
            this.searchBank.Close();
        }
    }

    public class _chqLoad
    {

        public string chqNumber;
        public DateTime chqGetDate;
        public string docRef;
        public DateTime chqDueDate;
        public decimal amount;
        public int docLineNumber;
        public int chqType;
        public string currencyCode = "";
        /// <summary>
        /// The exchange rate defaults to 1 when no other value is set.
        /// </summary>
        public decimal exchangeRate = (decimal)1.0;
    }

}

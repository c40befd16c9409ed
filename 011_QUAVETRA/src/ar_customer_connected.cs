/*
 * Sets up a maintenance screen for the ar_customer_connected table with four columns, and links a
 * customer search dialog to the code box. A search request from that box opens the dialog.
 * Clicking a row closes it, puts that row's code and name into the code field, then calls _search.
 * _searchName carries which box asked from the request to the later click.
 */
using System;
using System.Windows.Forms;
using MyLib;

namespace QUAVETRA
{
    public class ar_customer_connected : MyLib._manageMasterCodeFull
    {
        /// <summary>
        /// One dialog, built in the constructor and reused for every search.
        /// </summary>
        _searchDataFull _searchAR;
        /// <summary>
        /// Starts empty, so a row click before any search request fills no field.
        /// </summary>
        string _searchName = "";
        public ar_customer_connected()
        {
            _labelTitle.Text = "คู่ค้า(ลูกหนี้)";

            //default table name
            this._dataTableName = _g.d.ar_customer_connected._table;

            this._addColumn(_g.d.ar_customer_connected._ar_code, 1, 20, 1, 1, true);
            this._addColumn(_g.d.ar_customer_connected._ar_webservice_name, 100, 40);

            this._addColumn(_g.d.ar_customer_connected._ar_provider_code, 100, 40);

            this._addColumn(_g.d.ar_customer_connected._ar_database_name, 100, 40);

            this._inputScreen.Invalidate();

            //finish
            this._finish();


            _searchAR = new _searchDataFull();
            // The view format loaded here must supply the ar_customer.code and ar_customer.name_1
            // columns that arSearch_selected reads.
            _searchAR._dataList._loadViewFormat(_g.g._search_screen_ar, 0, false);
            _searchAR._dataList._gridData._mouseClick += new MouseClickHandler(_gridData__mouseClick);

            //events
            _inputScreen._textBoxSearch += new TextBoxSearchHandler(_inputScreen__textBoxSearch);
            _inputScreen._textBoxChanged += new TextBoxChangedHandler(_inputScreen__textBoxChanged);
        }


        void _inputScreen__textBoxChanged(object sender, string name)
        {
        }

        void _inputScreen__textBoxSearch(object sender)
        {
            _myTextBox _tmpSearch = (_myTextBox)sender;
            // Only the box name is lower-cased before comparing.
            _searchName = _tmpSearch._name.ToLower();

            if (_searchName.Equals(_g.d.ar_customer_connected._ar_code))
            {
                _searchAR.ShowDialog();
            }
        }
        void _gridData__mouseClick(object sender, GridCellEventArgs e)
        {
            arSearch_selected((_myGrid)sender, e._row);
        }

        void arSearch_selected(_myGrid sender, int row)
        {
            // The dialog closes first; the grid passed in is still read afterwards.
            this._searchAR.Close();
            string _code = sender._cellGet(row, "ar_customer.code").ToString();
            string _name = sender._cellGet(row, "ar_customer.name_1").ToString();

            if (_searchName.Equals(_g.d.ar_customer_connected._ar_code))
            {
                this._inputScreen._setDataStr(_g.d.ar_customer_connected._ar_code, _code, _name, false); //ใส่ค่าจากการค้นหา
            }
            // Called with warning set to true after every selection.
            this._search(true);
        }

        public void _search(bool warning)
        {
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MyLib
{
    public partial class _myScreen
    {
        /// <summary>The search window of each box with a search screen, made on first use.</summary>
        Dictionary<string, _searchDataFull> _searchForms = new Dictionary<string, _searchDataFull>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Opens the search list of a box under it; a picked row puts its code (first column) in
        /// the box with its name (second column) beside it, and the box reports the change.
        /// </summary>
        partial void _startSearchScreen(_myTextBox textBox, string searchScreen, string extraWhere, bool option, int option2)
        {
            _searchDataFull _form;
            if (!_searchForms.TryGetValue(textBox._name, out _form) || _form.IsDisposed)
            {
                if (_searchForms.Count == 0)
                {
                    this.Disposed += delegate
                    {
                        foreach (_searchDataFull _open in _searchForms.Values)
                        {
                            _open.Dispose();
                        }
                    };
                }
                _form = new _searchDataFull();
                _form._name = searchScreen;
                _form._dataList._loadViewFormat(searchScreen, _myGlobal._userSearchScreenGroup, false);
                string _fieldName = textBox._name;
                _searchDataFull _thisForm = _form;
                _form._dataList._gridData._mouseClick += delegate (object sender, GridCellEventArgs e)
                {
                    _searchPicked(_thisForm, _fieldName, e._row);
                };
                _form._searchEnterKeyPress += delegate (_myGrid sender, int row)
                {
                    _searchPicked(_thisForm, _fieldName, row);
                };
                _searchForms[textBox._name] = _form;
            }
            _myGlobal._startSearchBox(this, textBox, textBox._labelName, _form, false, true, extraWhere ?? "");
        }

        void _searchPicked(_searchDataFull form, string fieldName, int row)
        {
            string _code = form._dataList._columnText(row, 0);
            string _name = form._dataList._columnText(row, 1);
            form.Hide();
            this._setDataStr(fieldName, _code, _name, false);
            Control _box = this._getControl(fieldName);
            if (_box is _myTextBox && _box.CanFocus)
            {
                ((_myTextBox)_box).textBox.Focus();
            }
        }
    }
}

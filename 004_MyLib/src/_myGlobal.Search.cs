using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyLib
{
    public static partial class _myGlobal
    {
        /// <summary>Opens a search window under a box (see the 7-argument form), not blocking.</summary>
        public static void _startSearchBox(_myTextBox textBox, string title, _searchDataFull searchForm)
        {
            _startSearchBox(null, textBox, title, searchForm, false, true, null);
        }

        public static void _startSearchBox(_myTextBox textBox, string title, _searchDataFull searchForm, bool searchByText, bool modeless, string extraWhere)
        {
            _startSearchBox(null, textBox, title, searchForm, searchByText, modeless, extraWhere);
        }

        /// <summary>
        /// Opens searchForm just under textBox, titled title, owned by the window of owner (else
        /// of the box). extraWhere (when not null) becomes the list's filter; searchByText starts
        /// the list filtered by the box's text. modeless shows it beside the screen (the caller
        /// closes or hides it when a row is picked); else it blocks until closed. A window already
        /// shown is only read again and brought to the front.
        /// </summary>
        public static void _startSearchBox(Control owner, _myTextBox textBox, string title, _searchDataFull searchForm, bool searchByText, bool modeless, string extraWhere)
        {
            searchForm.Text = title ?? "";
            if (extraWhere != null)
            {
                searchForm._dataList._extraWhere = extraWhere;
            }
            if (searchByText && textBox != null)
            {
                searchForm._dataList._searchText.Text = textBox.textBox.Text;
            }
            if (searchForm.Visible)
            {
                searchForm._dataList._refreshData();
                searchForm.Activate();
                return;
            }
            Control _ownerControl = owner ?? textBox;
            Form _ownerForm = (_ownerControl == null) ? null : _ownerControl.FindForm();
            if (textBox != null && textBox.IsHandleCreated && searchForm.WindowState == FormWindowState.Normal)
            {
                Rectangle _area = Screen.FromControl(textBox).WorkingArea;
                Point _location = textBox.PointToScreen(new Point(0, textBox.Height));
                if (_location.Y + searchForm.Height > _area.Bottom)
                {
                    _location.Y = Math.Max(_area.Top, textBox.PointToScreen(Point.Empty).Y - searchForm.Height);
                }
                _location.X = Math.Max(_area.Left, Math.Min(_location.X, _area.Right - searchForm.Width));
                searchForm.StartPosition = FormStartPosition.Manual;
                searchForm.Location = _location;
            }
            if (modeless)
            {
                searchForm.Show(_ownerForm);
            }
            else
            {
                searchForm.ShowDialog(_ownerForm);
            }
        }
    }
}

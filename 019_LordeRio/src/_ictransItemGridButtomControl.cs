/*
 * Item grid bound to the ic_trans_detail table. Assigning _icTransControlType reruns _build and
 * repaints. _build empties the column list, sets the table name, requests the two number formats
 * and sizes columns by percentage. The constructor runs the same build once.
 */
using System.Collections;
using VelreTecobal;
using MyLib;
using System.Windows.Forms;

namespace LordeRio
{
    public class _ictransItemGridButtomControl : MyLib._myGrid
    {
        private _g.g._transControlTypeEnum _ictransControlTemp;
        public _g.g._transControlTypeEnum _icTransControlType
        {
            get
            {
                return _ictransControlTemp;
            }

            set
            {
                // Every assignment rebuilds, even when the new value equals the old one.
                _ictransControlTemp = value;
                this._build();
                this.Invalidate();
            }
        }

        MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();

        VelreTecobal._searchProperties __searchProperties = new VelreTecobal._searchProperties();
        System.Collections.ArrayList __searchMasterList = new System.Collections.ArrayList();

        public _ictransItemGridButtomControl()
        {
            this._build();
        }
        void _build()
        {
            // Column
            this._columnList.Clear();

            this._table_name = _g.d.ic_trans_detail._table;
            #region NumberFormat
            MyLib._myGlobal._getFormatNumber("m02");
            MyLib._myGlobal._getFormatNumber("m00");
            #endregion
            this._width_by_persent = true;
        }
    }
}

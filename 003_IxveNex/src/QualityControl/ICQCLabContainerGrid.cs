/*
 * Sets up a read-only grid over the container table with a container-number column and a numeric
 * pack-size column, and turns off adding rows.
 */
using System.Windows.Forms;

namespace IxveNex.QualityControl
{
    public class ICQCLabContainerGrid : MyLib._myGrid
    {
        public ICQCLabContainerGrid()
            : base()
        {
            // The format string from _g.g is applied only to the pack-size column.
            string _formatNumber = _g.g._getFormatNumberStr(1);

            this._isEdit = false;
            this._table_name = _g.d.ic_qc_lab_container._table;
            this._addRowEnabled = false;
            this._addColumn(_g.d.ic_qc_lab_container._container_no, 2, 20, 20, false, false);
            this._addColumn(_g.d.ic_qc_lab_container._container_pack_size, 3, 80, 80, true, false,true, false, _formatNumber);

            this._calcPersentWidthToScatter();
            this.Invalidate();
        }
    }
}

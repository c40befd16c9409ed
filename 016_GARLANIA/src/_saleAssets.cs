/*
 * Subclasses the inherited transaction control, presetting its menu name and a fixed transaction
 * type.
 */
using System.Windows.Forms;

using MyLib;
using SMLERPControl;

namespace GARLANIA {
    public class _saleAssets : LordeRio._icTransControl {
        public _saleAssets(string menuName) {
            _menuName = menuName;
            _transControlType = _g.g._transControlTypeEnum.ขายทรัพย์สิน;
        }
    }
}

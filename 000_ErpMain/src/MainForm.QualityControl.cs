/*
 * Adds the quality-control entries, each resolved by a menu name through IxveNex._selectMenu when
 * clicked; _addQcEntry also serves the reports area. A separator sets the configuration entry
 * apart from the working screens.
 */
using System.Windows.Forms;

namespace ErpMain
{
    public partial class MainForm
    {
        /// <summary>Quality control (003 IxveNex): every QC screen of the part's menu factory.</summary>
        partial void _addMenuQualityControl(ToolStripMenuItem menu)
        {
            this._addQcEntry(menu, "รับสินค้าเข้าตรวจสอบ (Lab)", "menu_ic_qc_receive");
            this._addQcEntry(menu, "แบ่งบรรจุภาชนะสินค้าซื้อ", "menu_tallelin_qc_purchase_packing_size_container_assign");
            this._addQcEntry(menu, "เอกสารตรวจสอบคุณภาพ", "menu_ic_qc_control");
            this._addQcEntry(menu, "กักกันสินค้า (Quarantine)", "menu_ic_qc_control_quarantine");
            this._addQcEntry(menu, "ผ่านการตรวจสอบ (Pass)", "menu_ic_qc_control_pass");
            this._addQcEntry(menu, "ไม่ผ่านการตรวจสอบ (Reject)", "menu_ic_qc_control_reject");
            this._addQcEntry(menu, "ตรวจสอบซ้ำ (Retest)", "menu_ic_qc_retest");
            this._addQcEntry(menu, "รายการ Lab", "menu_ic_qc_lab_list");
            this._addQcEntry(menu, "ผู้จำหน่ายที่อนุมัติ", "menu_qc_approved_vendor");
            menu.DropDownItems.Add(new ToolStripSeparator());
            this._addQcEntry(menu, "กำหนดค่าระบบตรวจสอบคุณภาพ", "menu_tallelin_qc_config");
        }

        /// <summary>An entry that opens what IxveNex._selectMenu gives for its menu name.</summary>
        void _addQcEntry(ToolStripMenuItem menu, string text, string menuName)
        {
            // The factory result goes through _openScreen: a Form shows over the window, a
            // UserControl opens in a tab, and null opens nothing. The item is named after the menu
            // name, not the text.
            ToolStripMenuItem __item = this._addScreen(menu, MyLib._myGlobal._resource(text), () => IxveNex._selectMenu._getObject(menuName, ""));
            __item.Name = menuName;
        }
    }
}

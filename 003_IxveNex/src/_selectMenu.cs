/*
 * Maps a menu identifier string to a new instance of the screen or report control that opens for
 * it, so the caller can host it. Each call builds a fresh control and nothing is cached between
 * calls. A null return means there is nothing to host: either the identifier is unknown or the
 * menu was handled here as a modal dialog.
 */
using System;
using System.Windows.Forms;
using IxveNex.report;
using IxveNex.QualityControl;

namespace IxveNex
{
    public class _selectMenu
    {
        /// <summary>
        /// Matching is an exact, case-sensitive comparison against the listed identifiers. A null
        /// menuName matches no case and falls through to the final null.
        /// </summary>
        public static Control _getObject(String menuName, String screenName)
        {
            switch (menuName)
            {
                case "menu_report_tallelin_ar_statement":
                    return new _reportARStatement();

                case "tallelin_report_cheque_pay_by_date_by_status":
                    return new report_chq_pay_by_status();

                case "tallelin_report_cheque_received_by_date_by_status":
                    return new _report_chq_receive_by_status();

                case "menu_tallelin_report_chqreceive_status_by_date":
                    return new _report_chq_receive_status_by_date();
                case "menu_tallelin_report_chqreceive_status_by_date_only_hand":
                    return new _report_chq_receive_status_by_date_2();

                case "menu_ic_qc_receive":
                    return new QCProductReceive();
                case "menu_ic_qc_control":
                    return new ICQualityControl();

                case "menu_ic_qc_control_quarantine":
                    return new ICQCQuarantineConrol();

                case "menu_ic_qc_control_pass":
                    return new ICQCPassControl();

                case "menu_ic_qc_control_reject":
                    return new ICQCRejectControl();

                case "menu_ic_qc_lab_list":
                    return new QCLabList();

                case "menu_ic_qc_retest":
                    return new QCRetest();

                case "tallelin_report_cheque_pay_status_by_date":
                    return new _report_chq_pay_status_by_date();

                case "menu_tallelin_report_chq_receive_at_date":
                    return new _report_chq_receive_last_status_by_date();

                case "menu_tallelin_report_chq_pay_at_date":
                    return new _report_chq_pay_last_status_by_date();

                case "menu_report_product_sale_monthly":
                    return new report_product_sale_monthly();

                // The configuration screen is shown modally over the main form and blocks until it
                // is closed. Null is then returned, so no control is hosted for this menu.
                case "menu_tallelin_qc_config":
                    _qcConfigScreen __config = new _qcConfigScreen();
                    __config.ShowDialog((IWin32Window)MyLib._myGlobal._mainForm);
                    return null;

                case "menu_qc_approved_vendor":
                    return new _approvedVendorControl();

                case "menu_tallelin_qc_purchase_packing_size_container_assign":
                    return new ICQCPurchaesPackingSizeSplit();

            }

            // Reached for any identifier not listed above; callers must handle null.
            return null;
        }
    }
}

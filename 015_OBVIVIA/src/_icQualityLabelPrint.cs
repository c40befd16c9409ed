/*
 * Collects QC label lines in a grid and prints the ticked ones on a label printer. The lines come
 * from _loadDocument, which runs when a document number is given, from AddLabPrint, or from
 * callers writing to _printGrid. Both loaders tick the line in column 0 and set print_qty. _labels
 * expands each ticked line into print_qty label objects and gives each one a page and total.
 * _print sends those labels one after another to the port opened on the chosen printer: it clears
 * the buffer, draws the text lines and an optional barcode, prints, and closes the port once at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using MyLib;

namespace OBVIVIA
{
    /// <summary>
    /// Prints QC labels (_labelQcPrint) on a label printer. Its grid holds one line per label
    /// kind (a container of a QC document, a lab's containers, a retest lab): the ticked lines
    /// print print_qty labels each, numbered page/total. Opened with a QC document number it
    /// lists that document's containers; else the caller adds the lines (AddLabPrint or
    /// _printGrid directly). The labels go out as TSPL commands through the printer library
    /// (PriraLor.TSCLIB_DLL) to the printer chosen.
    /// </summary>
    public class _icQualityLabelPrint : Form
    {
        public _myGrid _printGrid;
        /// <summary>
        /// Its text, whether picked or typed, is the printer name passed to _print.
        /// </summary>
        ToolStripComboBox _printerName;

        /// <param name="docNo">QC document whose containers are listed ("" for none).</param>
        /// <param name="docType">Kind of labels, shown in the title (IQC: goods received).</param>
        public _icQualityLabelPrint(string docNo, string docType)
        {
            // The title is the resource text, then " (docType)" when docType is not empty, then "
            // docNo" when docNo is not empty.
            this.Text = _myGlobal._resource("พิมพ์ฉลากตรวจสอบคุณภาพ") + (((docType ?? "").Length > 0) ? " (" + docType + ")" : "") + (((docNo ?? "").Length > 0) ? " " + docNo : "");
            this.Font = _myGlobal._myFont;
            this.Size = new Size(900, 500);
            this.ShowInTaskbar = false;

            this._printGrid = new _myGrid();
            this._printGrid.Dock = DockStyle.Fill;
            this._printGrid._addRowEnabled = false;
            // _labels and both loaders address this tick column by index 0, so it must stay the
            // first column.
            this._printGrid._addColumn("select", 11, 1, 5, true, false, false);
            this._printGrid._addColumn(_g.d.ic_quality_control._doc_no, 1, 25, 10, false, false, false);
            this._printGrid._addColumn(_g.d.ic_quality_control._lab_no, 1, 25, 10, false, false, false);
            this._printGrid._addColumn(_g.d.ic_quality_control._ic_code, 1, 25, 10, false, false, false);
            this._printGrid._addColumn(_g.d.ic_quality_control._ic_name, 1, 100, 20, false, false, false);
            this._printGrid._addColumn(_g.d.ic_quality_control._lot_number, 1, 50, 10, false, false, false);
            this._printGrid._addColumn(_g.d.ic_quality_control._mfn, 1, 100, 10, false, false, false);
            this._printGrid._addColumn(_g.d.ic_quality_control._mfd_date, 4, 10, 8, false, false, false);
            this._printGrid._addColumn(_g.d.ic_quality_control._exp_date, 4, 10, 8, false, false, false);
            this._printGrid._addColumn(_g.d.ic_quality_control._lab_retest_date, 4, 10, 8, false, false, false);
            this._printGrid._addColumn(_g.d.ic_quality_control._print_qty, 2, 5, 5, true, false, false);
            // Hidden: the rest of what a label shows.
            foreach (string __name in new string[] { _g.d.ic_quality_control._ic_qc_status, "container_no", "total_container" })
            {
                // Hidden columns carry the names that _loadDocument, AddLabPrint and _labels use,
                // so a renamed column here must be renamed in all of them.
                this._printGrid._addColumn(__name, 2, 10, 0, false, true, false);
            }
            foreach (string __name in new string[] { _g.d.ic_quality_control._doc_date, _g.d.ic_qc_lab._doc_ref_date })
            {
                this._printGrid._addColumn(__name, 4, 10, 0, false, true, false);
            }
            foreach (string __name in new string[] { _g.d.ic_qc_lab._doc_ref, "supplier_name", _g.d.ic_qc_lab._identify_by, "content", "reject_reason" })
            {
                this._printGrid._addColumn(__name, 1, 100, 0, false, true, false);
            }
            this._printGrid._addColumn("quantity", 3, 20, 0, false, true, false);
            this._printGrid._calcPersentWidthToScatter();

            ToolStrip __toolStrip = new ToolStrip();
            __toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            ToolStripButton __print = new ToolStripButton(_myGlobal._resource("พิมพ์"));
            __print.Click += (s, e) => this._print(this._printerName.Text);
            ToolStripButton __close = new ToolStripButton(_myGlobal._resource("ปิดหน้าจอ"));
            __close.Click += (s, e) => this.Close();
            this._printerName = new ToolStripComboBox();
            this._printerName.Width = 220;
            // If printers cannot be listed, the error goes to stderr and the form still opens,
            // keeping whatever entries were already added. The system default printer is
            // preselected.
            try
            {
                foreach (string __printer in PrinterSettings.InstalledPrinters)
                {
                    this._printerName.Items.Add(__printer);
                }
                this._printerName.Text = new PrinterSettings().PrinterName;
            }
            catch (Exception __ex)
            {
                Console.Error.WriteLine("_icQualityLabelPrint: " + __ex.Message);
            }
            __toolStrip.Items.AddRange(new ToolStripItem[] { __print, new ToolStripLabel(_myGlobal._resource("เครื่องพิมพ์")), this._printerName, new ToolStripSeparator(), __close });
            this.Controls.Add(this._printGrid);
            this.Controls.Add(__toolStrip);

            // A null or blank number loads nothing, which leaves the grid empty for a caller to
            // fill.
            if ((docNo ?? "").Trim().Length > 0)
            {
                this._loadDocument(docNo.Trim());
            }
        }

        /// <summary>One line per container of the QC document (one line if it lists none), ticked, one label each.</summary>
        void _loadDocument(string docNo)
        {
            // The left join gives one row per detail container, or a single row with a null
            // container_no if there are none. count(qcd.container_no) over () counts the non-null
            // container numbers across the whole result, so 3 containers give total_container 3 on
            // each row and none gives 0. lab_retest_date takes the first non-null of the three
            // retest dates, and ic_name prefers the inventory master name. The document number is
            // bound to the ? parameter.
            DataSet __result = _queryParameter._query(_myGlobal._databaseName, "select qc.doc_no, qc.doc_date, qc.lab_no, qc.ic_code, coalesce((select name_1 from ic_inventory where ic_inventory.code = qc.ic_code), qc.ic_name) as ic_name"
                + ", qc.lot_number, qc.mfn, qc.mfd_date, qc.exp_date, coalesce(qc.lab_retest_date, qc.retest_date, lab.retest_date) as lab_retest_date, qc.ic_qc_status, qc.qty"
                + ", lab.doc_ref, lab.doc_ref_date, lab.identify_by, (select name_1 from ap_supplier where ap_supplier.code = lab.cust_code) as supplier_name"
                + ", qcd.container_no, qcd.container_pack_size, count(qcd.container_no) over () as total_container"
                + " from ic_quality_control as qc left join ic_qc_lab as lab on lab.lab_no = qc.lab_no left join ic_quality_control_detail as qcd on qcd.doc_no = qc.doc_no"
                + " where qc.doc_no = ? order by qcd.container_no", docNo);
            if (__result.Tables.Count == 0)
            {
                return;
            }
            foreach (DataRow __data in __result.Tables[0].Rows)
            {
                int __row = this._printGrid._addRow();
                foreach (string __name in new string[] { "doc_no", "doc_date", "lab_no", "ic_code", "ic_name", "lot_number", "mfn", "mfd_date", "exp_date", "lab_retest_date", "ic_qc_status", "doc_ref", "doc_ref_date", "identify_by", "supplier_name", "container_no", "total_container" })
                {
                    // DBNull columns are skipped, so those cells keep their default values. _date
                    // later shows a missing date as "-".
                    if (!(__data[__name] is DBNull))
                    {
                        this._printGrid._cellUpdate(__row, __name, __data[__name], false);
                    }
                }
                bool __container = !(__data["container_no"] is DBNull);
                // A container row shows that container's pack size. A document without containers
                // shows the QC quantity.
                this._printGrid._cellUpdate(__row, "quantity", __container ? __data["container_pack_size"] : __data["qty"], false);
                this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._print_qty, 1, false);
                // Every loaded line is ticked with print_qty 1, so printing right away gives one
                // label per container.
                this._printGrid._cellUpdate(__row, 0, 1, false);
            }
            this._printGrid.Invalidate();
        }

        /// <summary>
        /// Adds a ticked line for the containers of a lab (intake): one label per container,
        /// each showing the weight of a container.
        /// </summary>
        public void AddLabPrint(string labNo, DateTime labDate, DateTime docDate, string docNo, string itemCode, string itemName, string lotNo, string mfn, DateTime mfdDate, DateTime expDate, DateTime retestDate, int containers, decimal weight, string identifyBy, string content, string rejectReason)
        {
            int __row = this._printGrid._addRow();
            this._printGrid._cellUpdate(__row, 0, 1, false);
            this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._lab_no, labNo ?? "", false);
            // The lab date goes into the doc_date column, which the label prints after the lab
            // number.
            this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._doc_date, labDate, false);
            this._printGrid._cellUpdate(__row, _g.d.ic_qc_lab._doc_ref, docNo ?? "", false);
            this._printGrid._cellUpdate(__row, _g.d.ic_qc_lab._doc_ref_date, docDate, false);
            this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._ic_code, itemCode ?? "", false);
            this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._ic_name, itemName ?? "", false);
            this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._lot_number, lotNo ?? "", false);
            this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._mfn, mfn ?? "", false);
            this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._mfd_date, mfdDate, false);
            this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._exp_date, expDate, false);
            this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._lab_retest_date, retestDate, false);
            // container_no is left unset, so _labels numbers these labels by copy, out of
            // total_container.
            this._printGrid._cellUpdate(__row, "total_container", containers, false);
            this._printGrid._cellUpdate(__row, "quantity", weight, false);
            this._printGrid._cellUpdate(__row, _g.d.ic_qc_lab._identify_by, identifyBy ?? "", false);
            this._printGrid._cellUpdate(__row, "content", content ?? "", false);
            this._printGrid._cellUpdate(__row, "reject_reason", rejectReason ?? "", false);
            // At least one label is printed. For example, containers 4 gives labels 1/4 to 4/4,
            // while containers 0 gives one label numbered 1/1 because a zero total falls back to
            // print_qty.
            this._printGrid._cellUpdate(__row, _g.d.ic_quality_control._print_qty, Math.Max(1, containers), false);
            this._printGrid.Invalidate();
        }

        /// <summary>
        /// The labels of the ticked lines: print_qty of each, numbered by the container (or 1 to
        /// print_qty) out of total_container (or print_qty).
        /// </summary>
        public List<_labelQcPrint> _labels()
        {
            List<_labelQcPrint> __result = new List<_labelQcPrint>();
            for (int __row = 0; __row < this._printGrid._rowData.Count; __row++)
            {
                // Only lines whose column 0 reads "1" produce labels.
                if (!this._printGrid._cellGet(__row, 0).ToString().Equals("1"))
                {
                    continue;
                }
                int __count = _myGlobal._intPhase(this._printGrid._cellGet(__row, _g.d.ic_quality_control._print_qty).ToString());
                int __containerNo = _myGlobal._intPhase(this._printGrid._cellGet(__row, "container_no").ToString());
                int __total = _myGlobal._intPhase(this._printGrid._cellGet(__row, "total_container").ToString());
                // A print_qty of 0 or below adds no label for this line.
                for (int __copy = 1; __copy <= __count; __copy++)
                {
                    _labelQcPrint __label = new _labelQcPrint();
                    __label._doc_no = _text(__row, _g.d.ic_quality_control._doc_no);
                    __label._qcDocDate = _date(__row, _g.d.ic_quality_control._doc_date);
                    __label._lab_no = _text(__row, _g.d.ic_quality_control._lab_no);
                    __label._ic_code = _text(__row, _g.d.ic_quality_control._ic_code);
                    __label._ic_name = _text(__row, _g.d.ic_quality_control._ic_name);
                    __label._lot_number = _text(__row, _g.d.ic_quality_control._lot_number);
                    __label._ic_qc_status = _myGlobal._intPhase(_text(__row, _g.d.ic_quality_control._ic_qc_status));
                    __label._docRef = _text(__row, _g.d.ic_qc_lab._doc_ref);
                    __label._docRefDate = _date(__row, _g.d.ic_qc_lab._doc_ref_date);
                    __label._supplierName = _text(__row, "supplier_name");
                    __label._mfn = _text(__row, _g.d.ic_quality_control._mfn);
                    __label._mfd_date = _date(__row, _g.d.ic_quality_control._mfd_date);
                    __label._exp_date = _date(__row, _g.d.ic_quality_control._exp_date);
                    __label._lab_retest_date = _date(__row, _g.d.ic_quality_control._lab_retest_date);
                    __label.identify_by = _text(__row, _g.d.ic_qc_lab._identify_by);
                    __label.content = _text(__row, "content");
                    __label.reject_reason = _text(__row, "reject_reason");
                    __label.total_container = __total;
                    __label.quantity = _myGlobal._decimalPhase(_text(__row, "quantity"));
                    // A document row for container 2 of 3 gives 2/3, and setting its print_qty to
                    // 2 gives two labels that both read 2/3. Without a container number, copies
                    // are numbered 1 to print_qty.
                    __label._page = (__containerNo > 0) ? __containerNo : __copy;
                    __label._total = (__total > 0) ? __total : __count;
                    __result.Add(__label);
                }
            }
            return __result;
        }

        string _text(int row, string column)
        {
            object __value = this._printGrid._cellGet(row, column);
            // The invariant culture keeps the text form of numbers and dates independent of the UI
            // culture.
            return (__value == null) ? "" : Convert.ToString(__value, CultureInfo.InvariantCulture);
        }

        DateTime _date(int row, string column)
        {
            object __value = this._printGrid._cellGet(row, column);
            // A non-date value, such as a cell left unset, becomes the default DateTime with year
            // 1, which _dateText prints as "-".
            return (__value is DateTime) ? (DateTime)__value : new DateTime();
        }

        static string _dateText(DateTime date)
        {
            return (date.Year < 1000) ? "-" : date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Indexed by ic_qc_status. An index outside 0 to 3 prints no status text.
        /// </summary>
        static readonly string[] _statusText = { "QUARANTINE", "RELEASED", "REJECTED", "IN PROCESS" };

        /// <summary>Prints the labels of the ticked lines on the printer (one TSPL label each); the number printed.</summary>
        public int _print(string printerName)
        {
            List<_labelQcPrint> __labels = this._labels();
            // With nothing ticked, no port is opened and 0 is returned.
            if (__labels.Count == 0)
            {
                return 0;
            }
            PriraLor.TSCLIB_DLL.openport(printerName ?? "");
            // 100 x 75 mm labels, speed 4, density 8, gap sensor 3 mm.
            PriraLor.TSCLIB_DLL.setup("100", "75", "4", "8", "0", "3", "0");
            PriraLor.TSCLIB_DLL.sendcommand("DIRECTION 1");
            foreach (_labelQcPrint __label in __labels)
            {
                // The buffer is cleared for each label so nothing from the previous label is
                // printed again.
                PriraLor.TSCLIB_DLL.clearbuffer();
                int __y = 20;
                string __status = (__label._ic_qc_status >= 0 && __label._ic_qc_status < _statusText.Length) ? _statusText[__label._ic_qc_status] : "";
                // The header is drawn large at y 20, for example "RELEASED  2/3".
                PriraLor.TSCLIB_DLL.windowsfont(20, __y, 56, 0, 2, 0, "Tahoma", __status + "  " + __label._page + "/" + __label._total);
                __y += 70;
                // The six lines are 44 dots apart, starting at y 90, so the last one sits at 310
                // and __y ends at 354, where the barcode goes.
                foreach (string __line in new string[]
                {
                    "Lab No. " + __label._lab_no + "   " + (__label._doc_no.Length > 0 ? "QC " + __label._doc_no + " " + _dateText(__label._qcDocDate) : _dateText(__label._qcDocDate)),
                    __label._ic_code + " " + __label._ic_name,
                    "Lot " + __label._lot_number + "   MFD " + _dateText(__label._mfd_date) + "   EXP " + _dateText(__label._exp_date),
                    "MFN " + __label._mfn + (__label._supplierName.Length > 0 ? "   " + __label._supplierName : ""),
                    "Ref. " + __label._docRef + " " + _dateText(__label._docRefDate) + "   Retest " + _dateText(__label._lab_retest_date),
                    "Qty " + __label.quantity.ToString("#,##0.00", CultureInfo.InvariantCulture) + "   " + __label.identify_by + (__label.reject_reason.Length > 0 ? "   " + __label.reject_reason : "") + (__label.content.Length > 0 ? "   " + __label.content : "")
                })
                {
                    PriraLor.TSCLIB_DLL.windowsfont(20, __y, 34, 0, 0, 0, "Tahoma", __line);
                    __y += 44;
                }
                // The Code 128 barcode of the lab number is drawn only when there is a lab number.
                if (__label._lab_no.Length > 0)
                {
                    PriraLor.TSCLIB_DLL.barcode("20", __y.ToString(), "128", "60", "1", "0", "2", "2", __label._lab_no);
                }
                // Each label is printed once before the loop builds the next one.
                PriraLor.TSCLIB_DLL.printlabel("1", "1");
            }
            PriraLor.TSCLIB_DLL.closeport();
            // The count returned is the number of labels sent, one for each item produced by
            // _labels.
            return __labels.Count;
        }
    }
}

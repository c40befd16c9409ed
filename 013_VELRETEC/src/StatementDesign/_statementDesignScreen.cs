/*
 * Builds the designer layout, then loads the design of the code now on the save screen. Typing a
 * code reloads the sheet and names from gl_design_report. Picking cells fills two parallel lists
 * that the property grid edits together, and each property change is written back to every picked
 * cell. Save copies the sheet into _doc and replaces the table row with the new JSON.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MyLib;
using Newtonsoft.Json;

namespace VELRETEC.StatementDesign
{
    /// <summary>
    /// The statement designer: the code and names of a design (gl_design_report) over its sheet.
    /// A code that the table holds loads its design; a new code starts empty. The picked cells'
    /// contents are edited in the property grid (an account range is picked from the chart listed
    /// below the sheet); Save writes the code, the names and the _financialDoc JSON that
    /// _glFinanceReport.LoadReportName reads.
    /// </summary>
    public class _statementDesignScreen : UserControl
    {
        _screenSaveGL _saveScreen = new _screenSaveGL();
        _statementSheetDesign _sheet = new _statementSheetDesign();
        ChartOfAccountList _chart = new ChartOfAccountList();
        PropertyGrid _propertyGrid = new PropertyGrid();
        /// <summary>
        /// _cells and _contents are parallel: index i of each belongs to the same pick. The
        /// write-back loop depends on them always being cleared and added together.
        /// </summary>
        List<_myGridCell> _cells = new List<_myGridCell>();
        List<_financialContent> _contents = new List<_financialContent>();
        /// <summary>
        /// Set by _load to the stored design or a fresh one, so _save can always write into it; the
        /// constructor calls _load before any save is possible.
        /// </summary>
        _financialDoc _doc;

        public _statementDesignScreen()
        {
            this._sheet.SheetID = 1;
            this._sheet.Dock = DockStyle.Fill;
            this._propertyGrid.Dock = DockStyle.Right;
            this._propertyGrid.Width = 320;
            this._chart.Dock = DockStyle.Bottom;
            this._chart.Height = 220;
            this._saveScreen.Dock = DockStyle.Top;
            this._saveScreen.AutoSize = true;
            Button save = new Button() { Text = _myGlobal._resource("บันทึก"), AutoSize = true };
            save.Click += (s, e) => this._save();
            FlowLayoutPanel top = new FlowLayoutPanel() { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.Add(save);
            this.Controls.Add(this._sheet);
            this.Controls.Add(this._propertyGrid);
            this.Controls.Add(this._chart);
            this.Controls.Add(top);
            // _saveScreen is added last, so it docks first and takes the very top, above the bar
            // holding the save button.
            this.Controls.Add(this._saveScreen);
            this._saveScreen._textBoxChanged += (s, name) =>
            {
                if (name.Equals(_g.d.gl_design_report._code))
                {
                    // Any edits on the sheet that have not been saved are dropped, because _load
                    // replaces the sheet content.
                    this._load();
                }
            };
            this._sheet.onSelectedObject += this._sheet_onSelectedObject;
            this._sheet._clearSelectedObjectEventArgs += () =>
            {
                this._cells.Clear();
                this._contents.Clear();
                this._propertyGrid.SelectedObject = null;
            };
            this._propertyGrid.PropertyValueChanged += (s, e) =>
            {
                // With several picked cells the grid edits all their contents at once, so each
                // content is pushed back into its own cell.
                for (int i = 0; i < this._cells.Count; i++)
                {
                    this._sheet.UpdateGridData(this._cells[i], this._contents[i]);
                }
            };
            this._chart.LoadAccountList();
            this._load();
        }

        void _sheet_onSelectedObject(object sender, _myGridCell cell, _financialContent content, bool appendMode)
        {
            if (appendMode == false)
            {
                // A plain pick replaces the selection; in append mode the cell is added to the
                // ones already picked.
                this._cells.Clear();
                this._contents.Clear();
            }
            // The account-range editor offers these accounts.
            content.formula.accountList = this._chart.AccountDatas.ToArray();
            this._cells.Add(cell);
            this._contents.Add(content);
            // The grid shows the properties the picked contents share, and a change applies to
            // each of them.
            this._propertyGrid.SelectedObjects = this._contents.ToArray();
        }

        void _load()
        {
            DataSet data = _queryParameter._query(_myGlobal._databaseName, "select name1, name2, data from gl_design_report where code=?", this._saveScreen._getDataStr(_g.d.gl_design_report._code));
            string name1 = "";
            string name2 = "";
            this._doc = null;
            if (data.Tables.Count > 0 && data.Tables[0].Rows.Count > 0)
            {
                name1 = data.Tables[0].Rows[0]["name1"].ToString();
                name2 = data.Tables[0].Rows[0]["name2"].ToString();
                // If the stored data deserializes to null, the check below starts a new design
                // instead.
                this._doc = JsonConvert.DeserializeObject<_financialDoc>(data.Tables[0].Rows[0]["data"].ToString());
            }
            if (this._doc == null)
            {
                // A new design: the mode and font of _statementConditionScreen after a clear (as of
                // a date, Angsana New 16) and the condition whose date the report asks for.
                this._doc = new _financialDoc() { fontName = "Angsana New", fontSize = 16 };
                this._doc.conditions.Add(new StatementCondition() { fromDate = "", toDate = "" });
            }
            // The names are set even when empty, so the names of the previously loaded design are
            // cleared.
            this._saveScreen._setDataStr(_g.d.gl_design_report._name1, name1);
            this._saveScreen._setDataStr(_g.d.gl_design_report._name2, name2);
            // A design saved without a sheet opens as an empty sheet.
            this._sheet.LoadContent(this._doc.Sheet1 ?? new contentSheet());
            this._sheet.clearSelectedObject();
        }

        void _save()
        {
            // A non-empty result is the message about the required fields left empty, and saving
            // stops.
            string empty = this._saveScreen._checkEmtryField();
            if (empty.Length > 0)
            {
                MessageBox.Show(this, empty);
                return;
            }
            string name1 = this._saveScreen._getDataStr(_g.d.gl_design_report._name1);
            this._doc.title = name1;
            this._doc.Sheet1 = this._sheet.ContentSheet;
            _queryParameter query = new _queryParameter();
            // The delete and the insert are queued together and run by one _run call, so saving an
            // existing code replaces its row; an empty result means success.
            query._add("delete from gl_design_report where code=?", this._saveScreen._getDataStr(_g.d.gl_design_report._code));
            query._add("insert into gl_design_report (code, name1, name2, data) values (?, ?, ?, ?)", this._saveScreen._getDataStr(_g.d.gl_design_report._code), name1, this._saveScreen._getDataStr(_g.d.gl_design_report._name2), JsonConvert.SerializeObject(this._doc));
            string result = query._run(_myGlobal._databaseName);
            MessageBox.Show(this, (result.Length == 0) ? _myGlobal._resource("บันทึกเรียบร้อย") : result);
        }
    }
}

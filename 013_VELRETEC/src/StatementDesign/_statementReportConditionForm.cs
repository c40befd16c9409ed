using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELRETEC.StatementDesign
{
    /// <summary>
    /// Date dialog of a designed financial statement: the boxes of its condition mode (built by
    /// _statementReportConditionScreen.build) over OK and Cancel.
    /// </summary>
    public class _statementReportConditionForm : Form
    {
        public _statementReportConditionScreen _statementReportConditionScreen;

        public _statementReportConditionForm()
        {
            this._statementReportConditionScreen = new _statementReportConditionScreen();
            this._statementReportConditionScreen.Dock = DockStyle.Fill;
            Button __ok = new Button();
            __ok.Text = MyLib._myGlobal._resource("ตกลง");
            __ok.DialogResult = DialogResult.OK;
            Button __cancel = new Button();
            __cancel.Text = MyLib._myGlobal._resource("ยกเลิก");
            __cancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(this._statementReportConditionScreen);
            VELRETEC._dialogButtons._add(this, __ok, __cancel);
            this.Text = MyLib._myGlobal._resource("เงื่อนไข");
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Size = new Size(560, 160);
        }

        /// <summary>Boxes for the document's condition mode, filled with its saved dates.</summary>
        public void Build(_financialDoc doc)
        {
            this._statementReportConditionScreen.build(doc);
            if (doc.conditionMode == 2)
            {
                this.Height = 120 + (12 * 30);
            }
        }
    }
}

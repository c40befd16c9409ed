using System.Drawing;
using System.Windows.Forms;
using MyLib;

namespace VELRETEC.JournalSummary
{
    partial class JournalSummaryControl : MyLib._ManageTransData
    {
        private void InitializeComponent()
        {
            this.journalSummaryScreenControl = new JournalSummaryScreenControl();
            this._mainPanel.SuspendLayout();
            this._form2.SuspendLayout();
            this._form1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainPanel
            // 
            this._mainPanel.Controls.Add(this.journalSummaryScreenControl);
            this._mainPanel.Size = new System.Drawing.Size(664, 727);
            // 
            // _form2
            // 
            this._form2.ClientSize = new System.Drawing.Size(664, 752);
            // 
            // _dataList
            // 
            this._dataList.Size = new System.Drawing.Size(80, 752);
            // 
            // _form1
            // 
            this._form1.ClientSize = new System.Drawing.Size(80, 752);
            // 
            // _dock
            // 
            this._dock.Size = new System.Drawing.Size(747, 771);
            // 
            // journalSummaryScreenControl
            // 
            this.journalSummaryScreenControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.journalSummaryScreenControl.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.journalSummaryScreenControl.Location = new System.Drawing.Point(3, 3);
            this.journalSummaryScreenControl.Name = "journalSummaryScreenControl";
            this.journalSummaryScreenControl.Size = new System.Drawing.Size(658, 721);
            this.journalSummaryScreenControl.TabIndex = 0;
            // 
            // JournalSummaryControl
            // 
            this.Name = "JournalSummaryControl";
            this._mainPanel.ResumeLayout(false);
            this._form2.ResumeLayout(false);
            this._form2.PerformLayout();
            this._form1.ResumeLayout(false);
            this._form1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}

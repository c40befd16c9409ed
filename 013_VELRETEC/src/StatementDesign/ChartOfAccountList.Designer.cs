using System.Windows.Forms;
using System.Drawing;

namespace VELRETEC.StatementDesign
{
    public partial class ChartOfAccountList : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        public DataAccountListGrid _gridChartOfAccount;
        private MyLib._myPanel _myPanel1;
        private System.Windows.Forms.Label label1;
        private MyLib.VistaButton _processButton;
        private System.Windows.Forms.TextBox _functionSearchTextbox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._myPanel1 = new MyLib._myPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._functionSearchTextbox = new System.Windows.Forms.TextBox();
            this._processButton = new MyLib.VistaButton();
            this._gridChartOfAccount = new VELRETEC.StatementDesign.DataAccountListGrid();
            this._myPanel1.SuspendLayout();
            this.SuspendLayout();

            this._myPanel1._switchTabAuto = false;
            this._myPanel1.BeginColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel1.Controls.Add(this._processButton);
            this._myPanel1.Controls.Add(this._functionSearchTextbox);
            this._myPanel1.Controls.Add(this.label1);
            this._myPanel1.CornerPicture = null;
            this._myPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this._myPanel1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this._myPanel1.Location = new System.Drawing.Point(0, 0);
            this._myPanel1.Name = "_myPanel1";
            this._myPanel1.Size = new System.Drawing.Size(814, 34);
            this._myPanel1.TabIndex = 2;

            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "ข้อความค้นหา (FN) :";

            this._functionSearchTextbox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._functionSearchTextbox.Location = new System.Drawing.Point(120, 5);
            this._functionSearchTextbox.Name = "_functionSearchTextbox";
            this._functionSearchTextbox.Size = new System.Drawing.Size(584, 22);
            this._functionSearchTextbox.TabIndex = 1;

            this._processButton._drawNewMethod = false;
            this._processButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._processButton.BackColor = System.Drawing.Color.Transparent;
            this._processButton.ButtonText = "Process";
            this._processButton.Location = new System.Drawing.Point(710, 4);
            this._processButton.myImage = global::VELRETEC.Properties.Resources.flash;
            this._processButton.Name = "_processButton";
            this._processButton.Size = new System.Drawing.Size(100, 25);
            this._processButton.TabIndex = 2;
            this._processButton.UseVisualStyleBackColor = false;
            this._processButton.Click += _processButton_Click;

            this._gridChartOfAccount._extraWordShow = true;
            this._gridChartOfAccount._selectRow = -1;
            this._gridChartOfAccount.AllowImportDataToGrid = true;
            this._gridChartOfAccount.BackColor = System.Drawing.SystemColors.Window;
            this._gridChartOfAccount.ColumnBackground = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(251)))), ((int)(((byte)(252)))));
            this._gridChartOfAccount.ColumnBackgroundEnd = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this._gridChartOfAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gridChartOfAccount.Font = new System.Drawing.Font("Tahoma", 9F);
            this._gridChartOfAccount.IsEdit = false;
            this._gridChartOfAccount.Location = new System.Drawing.Point(0, 34);
            this._gridChartOfAccount.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._gridChartOfAccount.Name = "_gridChartOfAccount";
            this._gridChartOfAccount.Size = new System.Drawing.Size(814, 806);
            this._gridChartOfAccount.TabIndex = 1;
            this._gridChartOfAccount.TabStop = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._gridChartOfAccount);
            this.Controls.Add(this._myPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(222)));
            this.Name = "ChartOfAccountList";
            this.Size = new System.Drawing.Size(814, 840);
            this._myPanel1.ResumeLayout(false);
            this._myPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}

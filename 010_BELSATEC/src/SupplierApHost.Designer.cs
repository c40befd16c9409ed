namespace BELSATEC
{
    public partial class SupplierApHost : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._ap1 = new SMLERPControl.supplier.SupplierApScreen();
            this.SuspendLayout();
            // 
            // _ap1
            // 
            this._ap1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ap1.Location = new System.Drawing.Point(0, 0);
            this._ap1.Name = "_ap1";
            this._ap1.Size = new System.Drawing.Size(1056, 619);
            this._ap1.TabIndex = 0;
            // 
            // SupplierApHost
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ap1);
            this.Name = "SupplierApHost";
            this.Size = new System.Drawing.Size(1056, 619);
            this.ResumeLayout(false);

        }

        #endregion

        private SMLERPControl.supplier.SupplierApScreen _ap1;

    }
}

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

using MyLib;
using SMLReport._report;

namespace IxveNex.report
{
    public class _reportARStatement2 : _viewReport
    {

        public _reportARStatement2()
        {
            InitializeComponent();
            _showConditon();
        }


        void _build()
        {
        }

        protected override void _loadDataByThread()
        {
        }

        protected override void _getDataObject()
        {
        }

        protected override bool _getObject(ArrayList objectList, _objectType type)
        {
            return base._getObject(objectList, type);
        }

        protected override void _buildReport()
        {
        }

        protected override void _showConditon()
        {
            _build();
        }

        #region Component Designer generated code

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // _viewReport1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "_reportARStatement";
            this.Size = new System.Drawing.Size(906, 827);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

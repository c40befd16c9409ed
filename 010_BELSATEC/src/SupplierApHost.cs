/*
 * Hosts a supplier AP screen that fills this control, and disposes the host when that screen's
 * close button is clicked or its data manager raises its close-screen event.
 */
using System;
using System.Windows.Forms;

namespace BELSATEC
{
    public partial class SupplierApHost : UserControl
    {
        public SupplierApHost()
        {
            InitializeComponent();
            this._ap1._closeButton.Click += new EventHandler(_closeButton_Click);
            this._ap1._myManageData1._closeScreen += new MyLib.CloseScreenEvent(_myManageData1__closeScreen);
        }

        void _myManageData1__closeScreen()
        {
            this.Dispose();
        }

        void _closeButton_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }
    }
}

/*
 * Text box subclass whose constructor sets the inherited _iconNumber to 2, then requests a
 * repaint.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MyLib
{
    public class _myTextBoxUpDown : _myTextBox
    {
        public _myTextBoxUpDown()
        {
            _iconNumber = 2;
            this.Invalidate();
        }
    }
}

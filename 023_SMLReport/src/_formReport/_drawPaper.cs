using System;
using System.Windows.Forms;

namespace SMLReport._formReport
{
    /// <summary>Paper size of a designed form, in hundredths of an inch.</summary>
    public class _formPageSetup
    {
        public int _getPageWidthHOI = 827;
        public int _getPageHeightHOI = 1169;
    }

    /// <summary>The sheet of a designed form: its _drawPanel controls hold the form's objects.</summary>
    public class _drawPaper : Panel
    {
        public _formPageSetup _myPageSetup = new _formPageSetup();
    }
}

/*
 * Declares a delegate that returns a Stream for an XML file name.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace MyLib
{
    public delegate System.IO.Stream _getStreamEventHandler(string xmlFileName);
}

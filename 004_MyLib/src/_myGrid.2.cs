using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Data.SqlClient;

namespace MyLib
{
}

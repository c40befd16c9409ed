using System.Windows.Forms;
using System.Data.SqlClient;

namespace MyLib
{
}

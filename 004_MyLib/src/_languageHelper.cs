using System.Windows.Forms;
using System.Data.Odbc;
using System.Data.SqlClient;
using MyLib;
using System.Net.Http;
using Npgsql;

namespace MyLib
{
}

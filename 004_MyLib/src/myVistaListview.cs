using System.Windows.Forms;

namespace MyLib
{
}

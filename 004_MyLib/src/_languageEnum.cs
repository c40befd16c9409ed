/*
 * Language choices numbered from zero; Null comes before Khmer, which makes Khmer 7.
 */
using System.Windows.Forms;

namespace MyLib
{
    public enum _languageEnum
    {
        English,
        Thai,
        Malayu,
        Chainese,
        India,
        Lao,
        Null,
        Khmer
    }
}

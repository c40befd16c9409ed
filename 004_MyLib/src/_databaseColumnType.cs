/*
 * Four column kinds, String, Datetime, Number and Image, numbered from zero.
 */
using System;
using System.Windows.Forms;

namespace MyLib
{
    public enum _databaseColumnType
    {
        String,
        Datetime,
        Number,
        Image
    }

}

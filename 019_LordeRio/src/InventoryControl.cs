/*
 * Declares delegate types in the LordeRio namespace; the file holds no logic, so every handler
 * assigned to or raised through these types must match their parameter and return types exactly.
 */
using System;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


using MyLib;

namespace LordeRio
{
    public delegate void MenuItemClick(object sender, EventArgs e);

    public delegate void _submitButtonEventHandler(int mode);

    public delegate int GetUnitTypeEventHandler(object sender);

    public delegate void ChangeCreditDayEventHandler(int creditDay);

    public delegate string GetItemCodeEventHandler(object sender);
    public delegate string GetItemDescEventHandler(object sender);
    public delegate string GetUnitCodeEventHandler(object sender);
    /// <summary>
    /// Takes no arguments and returns a _g.g._vatTypeEnum value.
    /// </summary>
    public delegate _g.g._vatTypeEnum VatTypeEventHandler();
    public delegate int VatCaseEventHandler(object sender);
    public delegate void RadioButtonCheckedChangedEventHandler(object sender);

    public delegate void SelectInvoiceFromPosEventHandler();

    public delegate void SaveEventHandler(object sender);
    public delegate void saveSuccess(string itemCode, string barcode);

}

/*
 * Two double-click handler signatures with identical parameters: a sender and a string.
 */
namespace MyLib._databaseManage._linkDatabase
{
    public delegate void searchDatabaseDoubleClickEventHandler(object sender, string e);
    public delegate void searchDatabaseGroupDoubleClickEventHandler(object sender, string e);
}

namespace _g
{
    /// <summary>Search list of the suppliers (view format _search_screen_ap: code, then name).</summary>
    public class _searchApDialog : MyLib._searchDataFull
    {
        public _searchApDialog()
        {
            this._name = g._search_screen_ap;
            this._dataList._loadViewFormat(g._search_screen_ap, MyLib._myGlobal._userSearchScreenGroup, false);
        }
    }
}

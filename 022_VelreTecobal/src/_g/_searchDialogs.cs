namespace _g
{
    /// <summary>Search list of the chart of accounts (view format _search_screen_gl_chart_of_account).</summary>
    public class _searchChartOfAccountDialog : MyLib._searchDataFull
    {
        public _searchChartOfAccountDialog()
        {
            this._name = g._search_screen_gl_chart_of_account;
            this._dataList._loadViewFormat(g._search_screen_gl_chart_of_account, MyLib._myGlobal._userSearchScreenGroup, false);
        }
    }

    /// <summary>Search list of the journal books (view format _search_screen_gl_journal_book).</summary>
    public class _searchJournalBookDialog : MyLib._searchDataFull
    {
        public _searchJournalBookDialog()
        {
            this._name = g._search_screen_gl_journal_book;
            this._dataList._loadViewFormat(g._search_screen_gl_journal_book, MyLib._myGlobal._userSearchScreenGroup, false);
        }
    }
}

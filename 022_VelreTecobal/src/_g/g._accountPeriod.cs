/*
 * Loads the rows of erp_account_period once into a shared list, ordered by start date, and finds
 * the period that holds a date by scanning that list. _accountPeriodGet also picks one year: the
 * year of the period holding MyLib._myGlobal._workingDate. It copies that year's start and end
 * dates into two arrays indexed by period number - 1. _accountPeriodClassFind loads the list on
 * first use, and _companyProfileLoad sets it back to null so the next lookup reads it again.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace _g
{
    public partial class g
    {
        /// <summary>An account period (a row of erp_account_period); _status 0 is open.</summary>
        public class _accountPeriodClass
        {
            public int _year = 0;
            public int _number = 0;
            public int _status = 0;
            public DateTime _dateBegin;
            public DateTime _dateEnd;
        }

        /// <summary>
        /// Null until read, and set back to null by _companyProfileLoad so that the next lookup
        /// reloads it.
        /// </summary>
        static List<_accountPeriodClass> _accountPeriodList = null;

        /// <summary>First and last day of each period of the working year, by period number - 1.</summary>
        public static DateTime[] _accountPeriodDateBegin = new DateTime[0];
        public static DateTime[] _accountPeriodDateEnd = new DateTime[0];

        /// <summary>
        /// Reads the account periods of MyLib._myGlobal._databaseName, and fills
        /// _accountPeriodDateBegin/_accountPeriodDateEnd with the periods of the year that holds
        /// MyLib._myGlobal._workingDate (the last year when none does).
        /// </summary>
        public static void _accountPeriodGet()
        {
            List<_accountPeriodClass> __list = new List<_accountPeriodClass>();
            DataSet __data = new MyLib._myFrameWork()._query(MyLib._myGlobal._databaseName, "select period_year, period_number, status, date_start, date_end from erp_account_period order by date_start");
            if (__data.Tables.Count > 0)
            {
                foreach (DataRow __row in __data.Tables[0].Rows)
                {
                    _accountPeriodClass __period = new _accountPeriodClass();
                    __period._year = MyLib._myGlobal._intPhase(__row["period_year"].ToString());
                    __period._number = MyLib._myGlobal._intPhase(__row["period_number"].ToString());
                    __period._status = MyLib._myGlobal._intPhase(__row["status"].ToString());
                    __period._dateBegin = MyLib._myGlobal._convertDateFromQuery(__row["date_start"].ToString()).Date;
                    __period._dateEnd = MyLib._myGlobal._convertDateFromQuery(__row["date_end"].ToString()).Date;
                    __list.Add(__period);
                }
            }
            // This must be set before the lookup below, because with the list still null
            // _accountPeriodClassFind would call this method again without end.
            _accountPeriodList = __list;

            _accountPeriodClass __working = _accountPeriodClassFind(MyLib._myGlobal._workingDate);
            // When no period holds the working date, this takes the year of the last row, the one
            // that starts latest; with no rows at all it gives year 0 and empty arrays.
            int __year = (__working != null) ? __working._year : ((__list.Count > 0) ? __list[__list.Count - 1]._year : 0);
            int __count = 0;
            foreach (_accountPeriodClass __period in __list)
            {
                if (__period._year == __year)
                {
                    // The array length is the year's highest period number, not its row count:
                    // periods 1 to 12 give 12, and a year with only periods 1 and 13 gives 13 with
                    // default(DateTime) in the gaps.
                    __count = Math.Max(__count, __period._number);
                }
            }
            DateTime[] __begin = new DateTime[__count];
            DateTime[] __end = new DateTime[__count];
            foreach (_accountPeriodClass __period in __list)
            {
                // Numbers below 1 have no slot and are skipped; when a number repeats, the row
                // with the later start date wins because it is written last.
                if (__period._year == __year && __period._number >= 1)
                {
                    __begin[__period._number - 1] = __period._dateBegin;
                    __end[__period._number - 1] = __period._dateEnd;
                }
            }
            _accountPeriodDateBegin = __begin;
            _accountPeriodDateEnd = __end;
        }

        /// <summary>The period that holds the date, or null.</summary>
        public static _accountPeriodClass _accountPeriodClassFind(DateTime date)
        {
            if (_accountPeriodList == null)
            {
                _accountPeriodGet();
            }
            DateTime __date = date.Date;
            foreach (_accountPeriodClass __period in _accountPeriodList)
            {
                // Both ends are inclusive on whole days, so 31 March at 18:00 matches a period
                // ending 31 March; when ranges overlap, the earliest-starting period wins.
                if (__date >= __period._dateBegin && __date <= __period._dateEnd)
                {
                    return __period;
                }
            }
            return null;
        }

        /// <summary>Number (1, 2, ...) of the period that holds the date, 0 when none does.</summary>
        public static int _accountPeriodFind(DateTime date)
        {
            _accountPeriodClass __period = _accountPeriodClassFind(date);
            return (__period == null) ? 0 : __period._number;
        }
    }
}

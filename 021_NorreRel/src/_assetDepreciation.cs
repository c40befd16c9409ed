/*
 * Computes a depreciation schedule for one asset and writes it as an XML-like report row. The
 * constructor fixes the amount to spread, which is the asset or balance amount less scrap, and
 * derives a possibly fractional life from the start and end dates. The yearly rate comes from that
 * amount and life. processByYear builds rows per calendar year. processByMonth builds it again,
 * then splits it into months, balancing each December and the end month. processByDay builds both
 * lists and splits the months into days, balancing month ends, 31 December and the end date.
 * _processDepreciation picks one list by view and lays it out as columns over a date range; a sale
 * date set through saleDate changes all three lists, so it must be set before any of them runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using MyLib;
using System.Data.OleDb;

namespace NorreRel
{
    /// <summary>
    /// Each instance holds one asset's figures, fixed at construction. Only the sale flag, the sale
    /// date and _assetBuyPrice change afterwards. Every process method rebuilds its lists from
    /// these fields on each call, and none of them caches its results.
    /// </summary>
    public class _assetDepreciation
    {
        /// <summary>
        /// Span of the schedule. The loops start from _startDepreciationDate. They use the end
        /// date's year or month to decide where the remainder row goes.
        /// </summary>
        DateTime _startDepreciationDate, _endDepreciationDate;
        /// <summary>
        /// _assetValue is the total spread over the span and is set once by the constructor.
        /// _assetAmountCalc keeps the asset amount as passed in; the report prints it as
        /// as_buyprice and uses it for the opening value.
        /// </summary>
        decimal _assetValue = 0M,_assetAmountCalc = 0;
        /// <summary>
        /// _depreciationAges is the life in years as passed in. _depreciationYears is the life that
        /// _getYearAge derives from the dates, and _assetValue is divided by it to get the yearly
        /// amount.
        /// </summary>
        decimal _depreciationYears,_depreciationAges;
        /// <summary>
        /// _processDepreciation overwrites this on every call. The report's as_buyprice element is
        /// written from _assetAmountCalc, not from this field.
        /// </summary>
        public Decimal _assetBuyPrice = Decimal.Zero;
        public Decimal assetValue
        {
            get
            {
                return _assetValue;
            }
        }
        /// <summary>
        /// Assigning this public field directly leaves _isAssetSaled false, so the sale branches in
        /// the process methods only run after a value has gone through the saleDate setter.
        /// </summary>
        public DateTime _saleDate;
        public DateTime saleDate
        {
            get
            {
                return _saleDate;
            }
            set
            {
                // Any assigned value, even DateTime.MinValue, marks the asset as sold. The flag is
                // private and nothing in the class sets it back to false.
                this._isAssetSaled = true;
                _saleDate = value;
            }
        }
        bool _isAssetSaled = false;
        public bool isAssetSaled
        {
            get
            {
                return _isAssetSaled;
            }
        }
        public decimal depreciationYears
        {
            get
            {
                return _depreciationYears;
            }
        }
        /// <summary>
        /// Scrap amount, kept out of the spread total. The dead-asset report row prints it directly
        /// as the remaining value.
        /// </summary>
        decimal _scrapAmount = 0;
        public string _asCode= "";
        /// <summary>
        /// Chooses the base to spread. With a zero balance and a positive asset amount it uses
        /// assetAmount less scrap; otherwise it uses balanceAmount less scrap. Example: asset
        /// 100000, balance 0 and scrap 1 give 99999; asset 100000, balance 60000 and scrap 1 give
        /// 59999. A zero asset amount with a zero balance falls to the else branch and gives minus
        /// the scrap.
        /// </summary>
        public _assetDepreciation(decimal assetAmount,decimal balanceAmount,decimal scrapAmount, DateTime startProcess, DateTime endProcess, decimal numYears)
        {
            this._scrapAmount = scrapAmount;
            TimeSpan endAsset = endProcess.Subtract(startProcess);
            this._assetAmountCalc = assetAmount;
            if (balanceAmount == Decimal.Zero && assetAmount > Decimal.Zero)
            {
                this._assetValue = assetAmount - scrapAmount;
            }
            else
            {
                this._assetValue = balanceAmount - scrapAmount;
            }
            _startDepreciationDate = startProcess;
            _endDepreciationDate = endProcess;
            this._depreciationAges = numYears;
            // Must stay after the field assignments above, because _getYearAge reads both dates
            // and _depreciationAges.
            _depreciationYears = this._getYearAge();
        }
        /// <summary>
        /// Yearly amount: the spread total over the derived life, rounded to cents. For example,
        /// 99999 over 5 years gives 19999.80. It is recomputed on every read, and all monthly and
        /// daily rates start from it. A life of zero makes the division throw
        /// DivideByZeroException.
        /// </summary>
        public decimal _getYearDepreciationValue
        {
            get
            {
                return this._round
                (
                this._assetValue
                /
                this._depreciationYears
                );
            }
        }
        /// <summary>
        /// Amount for one month under the given mode, always built from a rate that is rounded
        /// before it is multiplied. Example with a yearly amount of 19999.80: the 360 mode gives
        /// 1666.80, the 365 mode gives 1698.49 for January, and the actual mode gives 1693.84 for
        /// January of a leap year.
        /// </summary>
        private decimal _getMonthDepreciationValue(DateTime date, DepreciationMode mode)
        {
            decimal ret = 0;
            // Days in date's month. The 365 and actual modes use it; the 360 mode ignores it and
            // always charges 30 days.
            decimal calcDayDepreciation = this.calcDayInMonth(date, mode);
            switch (mode)
            {
                case DepreciationMode.จำนวนวันบัญชี:     // ตกเดือน จำนวนวันตามบัญชี
                    // Uses a 30-day month in a 360-day year. 19999.80/360 = 55.555, which rounds
                    // away from zero to 55.56, and 30 × 55.56 = 1666.80.
                    ret = this._round(30 * this._round
                        (
                        this._getYearDepreciationValue
                        /
                        360));
                    break;
                case DepreciationMode.จำนวนวันสรรพากร:     // ตกเดือน จำนวนวันตามสรรพากร
                    // Days in the month (28 for a leap February in this mode) times the yearly
                    // amount over 365. 19999.80/365 rounds to 54.79, so January is 31 × 54.79 =
                    // 1698.49.
                    ret =  this._round(calcDayDepreciation * this._round
                        (
                        this._getYearDepreciationValue
                        /
                        (365)));
                    break;
                case DepreciationMode.จำนวนวันจริง:
                    // Uses the calendar length of the year. In a leap year 19999.80/366 rounds to
                    // 54.64, so January gives 31 × 54.64 = 1693.84.
                    decimal numDayInYear = System.DateTime.IsLeapYear(date.Year) ? 366 : 365;
                    ret = this._round(calcDayDepreciation * this._round
                        (
                        this._getYearDepreciationValue
                        /
                        (numDayInYear)));
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Counts the days from the first of date's month to the first of the next month, so the
        /// day part of date has no effect; any date in April gives 30. Only the 365 mode counts a
        /// leap February as 28. The other modes get 29.
        /// </summary>
        private decimal calcDayInMonth(DateTime date, DepreciationMode mode)
        {
            DateTime dateNextMonth1 = new DateTime(date.Year, date.Month, 1);
            DateTime dateNextMonth2 = dateNextMonth1.AddMonths(1);
            decimal retValue = (decimal)dateNextMonth2.Subtract(dateNextMonth1).Days;
            if (mode == DepreciationMode.จำนวนวันสรรพากร && System.DateTime.IsLeapYear(date.Year) && date.Month == 2)
            {
                retValue = 28;
            }
            return retValue;
        }
        /// <summary>
        /// All amounts are rounded to two decimals with midpoints away from zero: 0.125 becomes
        /// 0.13, where the default to-even rounding would give 0.12. Rates are rounded before they
        /// are multiplied by day counts, so totals drift by cents. The remainder rows in the
        /// process methods take up that drift.
        /// </summary>
        private decimal _round(decimal value)
        {
            return Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// Daily rate for each mode. The 360 mode takes the 30-day month amount over 30 (1666.80/30
        /// = 55.56). The actual mode divides the yearly amount by 365 or 366, depending on date's
        /// year. The 365 mode always divides by 365. Sale days and partial months multiply this
        /// rate by a day count.
        /// </summary>
        private decimal _calcDayDepreciationValue(DateTime date, DepreciationMode mode)
        {
            decimal ret = 0;
            switch (mode)
            {
                case DepreciationMode.จำนวนวันบัญชี:
                    ret = _round(this._getMonthDepreciationValue(date, mode) / 30);
                    break;
                case DepreciationMode.จำนวนวันจริง:
                    ret = _round(this._getYearDepreciationValue / ((DateTime.IsLeapYear(date.Year)) ? 366 : 365));
                    break;
                case DepreciationMode.จำนวนวันสรรพากร:
                    ret = _round(this._getYearDepreciationValue / (365));
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Runs a full processByYear and returns the last row's amount. That is the end-year
        /// remainder when the span reaches into the end year. An empty list, which occurs when the
        /// start is not before the end, throws ArgumentOutOfRangeException. processByMonth calls
        /// this for every end-year month, so each call repeats the whole yearly pass.
        /// </summary>
        private decimal _calcDepreciationLastYearAmount(DepreciationMode mode)
        {
            List<_assetDepreciationValue> dataReturn = this.processByYear(mode);
            return dataReturn[dataReturn.Count - 1]._value;
        }
        /// <summary>
        /// Runs processByYear and returns the amount of the row dated in year. If several rows
        /// match, the last one wins; if none matches, it returns 0.
        /// </summary>
        private decimal _calcDepreciationYearAmount(DepreciationMode mode, int year)
        {
            decimal ret = 0;
            List<_assetDepreciationValue> dataReturn = this.processByYear(mode);
            foreach (_assetDepreciationValue t in dataReturn)
            {
                if (t._date.Year == year)
                {
                    ret = t._value;
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns the life in years derived from the dates. If adding the passed whole life to the
        /// start lands exactly on the end, that life is returned unchanged: 2020-01-01 to
        /// 2025-01-01 with 5 gives 5. Otherwise it counts whole years and adds the covered fraction
        /// of the following year, up to and including the end day, rounded to cents.
        /// </summary>
        public decimal _getYearAge()
        {
            // Decimal.ToInt32 truncates, so a passed life of 5.5 is tested as 5 years.
            if (this._startDepreciationDate.AddYears(Decimal.ToInt32(this._depreciationAges)) == this._endDepreciationDate)
            {
                return this._depreciationAges;
            }
            // The year difference drops by one when the anniversary in the end year falls after
            // the end. For 2020-07-01 to 2023-06-30 it starts at 3 and becomes 2, because
            // 2023-07-01 is later than the end.
            int totalYearDiff = this._endDepreciationDate.Year - this._startDepreciationDate.Year;
            if (this._startDepreciationDate.AddYears(totalYearDiff) > this._endDepreciationDate)
            {
                totalYearDiff--;
            }
            // totalYear is the length of the partial year (365 or 366 days). totalDay runs from
            // the last anniversary through the end day inclusive. For 2020-07-01 to 2023-06-30
            // both are 365 from 2022-07-01, giving 1.00 + 2 = 3. For 2020-01-01 to 2024-12-31 both
            // are 366, giving 1 + 4 = 5.
            TimeSpan totalYear = this._startDepreciationDate.AddYears(totalYearDiff + 1).Subtract(this._startDepreciationDate.AddYears(totalYearDiff));
            TimeSpan totalDay = this._endDepreciationDate.AddDays(1).Subtract(this._startDepreciationDate.AddYears(totalYearDiff));
            return this._round((decimal)(totalDay.Days) / (decimal)(totalYear.Days))+totalYearDiff;
        }
        /// <summary>
        /// Chooses the list _processDepreciation lays out. ปี uses processByYear, เดือน uses
        /// processByMonth and วัน uses processByDay. The choice also sets the step between report
        /// columns.
        /// </summary>
        public enum DepreciationBy
        {
            ปี = 0,
            เดือน = 1,
            วัน = 2
        }
        /// <summary>
        /// Sets the day-count basis for the rates. จำนวนวันจริง uses calendar months and years of
        /// 365 or 366 days. จำนวนวันบัญชี uses 30-day months in a 360-day year. จำนวนวันสรรพากร
        /// uses a 365-day year in which a leap February counts 28 days.
        /// </summary>
        public enum DepreciationMode
        {
            จำนวนวันจริง = 0,
            จำนวนวันบัญชี = 1,
            จำนวนวันสรรพากร = 2
        }
        /// <summary>
        /// Produces one row per calendar year from the start year through the end year. The first
        /// year is prorated by mode unless it starts on 1 January. Middle years take the full
        /// yearly amount. The end-year row takes whatever of _assetValue the earlier rows have not
        /// used. After the first row, calcDate always sits on 1 January.
        /// </summary>
        public List<_assetDepreciationValue> processByYear(DepreciationMode mode)
        {
            List<_assetDepreciationValue> dataReturn = new List<_assetDepreciationValue>();
            DateTime calcDate = this._startDepreciationDate;
            decimal sumAmount = 0;
            while (calcDate < this._endDepreciationDate)
            {
                // Every row is dated the day before nextYear, which is 31 December of calcDate's
                // year. This holds even for the end year, where the span stops earlier.
                DateTime nextYear = new DateTime(calcDate.Year + 1, 1, 1);
                decimal calcDepreciationValue = 0;
                int _numIterate = 0;
                // Once the sale date is before the next 1 January, every later year comes here.
                // The sale year is charged at the daily rate for the days from calcDate through
                // the sale date. Each year after it gets a zero row. A sale falling exactly on
                // calcDate also gives a zero row.
                if (this._isAssetSaled && _saleDate < nextYear)
                {
                    if (calcDate < _saleDate && nextYear > _saleDate)
                    {
                        // Counts both ends. From 2024-01-01 to a sale on 2024-03-31 that is 90 + 1
                        // = 91 days.
                        int saleInDay = _saleDate.Subtract(calcDate).Days + 1;
                        switch (mode)
                        {
                            case DepreciationMode.จำนวนวันบัญชี:     // ตกเดือน จำนวนวันตามบัญชี
                                calcDepreciationValue = (decimal)saleInDay *
                                    this._calcDayDepreciationValue(calcDate, mode);
                                break;
                            case DepreciationMode.จำนวนวันสรรพากร:     // ตกเดือน จำนวนวันตามสรรพากร
                                calcDepreciationValue = (decimal)saleInDay *
                                    this._calcDayDepreciationValue(calcDate, mode);
                                break;
                            case DepreciationMode.จำนวนวันจริง:
                                calcDepreciationValue = (decimal)saleInDay *
                                    this._calcDayDepreciationValue(calcDate, mode);
                                break;
                        }
                        sumAmount = sumAmount + calcDepreciationValue;
                        dataReturn.Add(new _assetDepreciationValue(nextYear.AddDays(-1), calcDepreciationValue, saleInDay));
                    }
                    else
                    {
                        dataReturn.Add(new _assetDepreciationValue(nextYear.AddDays(-1), calcDepreciationValue));
                    }
                    _numIterate = nextYear.Subtract(calcDate).Days;
                }
                else if (dataReturn.Count == 0 && calcDate.Year != this._endDepreciationDate.Year)
                {
                    _numIterate = nextYear.Subtract(calcDate).Days;
                    if (calcDate.Day == 1 && calcDate.Month == 1)
                    {
                        calcDepreciationValue = this._getYearDepreciationValue;
                    }
                    else
                    {
                        switch (mode)
                        {
                            case DepreciationMode.จำนวนวันบัญชี:     // ตกเดือน จำนวนวันตามบัญชี
                                // Whole months after the start month count 30 days each, and the
                                // start month adds 30 minus the days already gone. A start on
                                // 2020-07-15 gives 5 × 30 + 16 = 166 days, so 166 × 55.56 =
                                // 9222.96. A start on 2020-07-01 counts July as a whole month,
                                // giving 180 days.
                                int numMonth = 12 - calcDate.Month;
                                int numDay = 0;
                                if (calcDate.Day == 1)
                                {
                                    numMonth++;
                                }
                                else
                                {
                                    numDay = 30 - (calcDate.Day - 1);
                                }
                                decimal totalDay = (decimal)numDay + ((decimal)numMonth * 30);
                                calcDepreciationValue = this._round(totalDay * this._round
                                    (
                                    this._getYearDepreciationValue
                                    /
                                    360));
                                break;
                            case DepreciationMode.จำนวนวันสรรพากร:     // ตกเดือน จำนวนวันตามสรรพากร
                                // Calendar days up to the next 1 January, less one in a leap year
                                // when the start's month is at most 2 and its day at most 28. A
                                // start on 2020-07-01 takes no cut: 184 × 54.79 = 10081.36.
                                decimal numDay2 = System.DateTime.IsLeapYear(calcDate.Year) && (calcDate.Month <= 2 && calcDate.Day <= 28) ? _numIterate - 1 : _numIterate;
                                decimal mateLam = (decimal)numDay2 * this._round
                                    (
                                    this._getYearDepreciationValue
                                    /
                                    365);
                                calcDepreciationValue =  this._round(mateLam);
                                break;
                            case DepreciationMode.จำนวนวันจริง:
                                // Calendar days times the 365- or 366-day rate: 184 × 54.64 =
                                // 10053.76 for a start on 2020-07-01.
                                calcDepreciationValue = (decimal)_numIterate * this._calcDayDepreciationValue(calcDate, mode);
                                break;
                        }
                    }
                    _assetDepreciationValue b = new _assetDepreciationValue(nextYear.AddDays(-1), calcDepreciationValue, _numIterate);
                    dataReturn.Add(b);
                }
                else if (calcDate.Year == this._endDepreciationDate.Year)
                {
                    calcDepreciationValue = this._assetValue - sumAmount;
                    _numIterate = this._endDepreciationDate.Subtract(calcDate).Days;
                    _assetDepreciationValue b = new _assetDepreciationValue(nextYear.AddDays(-1), calcDepreciationValue, _numIterate);
                    dataReturn.Add(b);
                }
                else
                {
                    // A whole calendar year at the full yearly amount. The step is then 365 or 366
                    // days, which moves calcDate from one 1 January to the next.
                    calcDepreciationValue = this._getYearDepreciationValue;
                    dataReturn.Add(new _assetDepreciationValue(nextYear.AddDays(-1), calcDepreciationValue, _numIterate));
                    _numIterate = (System.DateTime.IsLeapYear(calcDate.Year) ? 366 : 365);
                }
                // sumAmount collects the rows so the end-year branch can take the remainder.
                sumAmount = sumAmount + calcDepreciationValue;
                calcDate = calcDate.AddDays(_numIterate);

            }
            return dataReturn;
        }
        /// <summary>
        /// Returns the first row dated in year, or null when there is none. processByMonth turns
        /// null into an exception. processByDay reads _value from the result directly, so it needs
        /// a yearly row for every 31 December it visits.
        /// </summary>
        private _assetDepreciationValue _findYear(List<_assetDepreciationValue> data, int year)
        {
            foreach (_assetDepreciationValue r in data)
            {
                if (r._date.Year == year)
                {
                    return r;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first row in the given year and month, or null. processByDay reads _value
        /// from the result without checking, so it depends on processByMonth having a row for every
        /// month it walks through.
        /// </summary>
        private _assetDepreciationValue _findYearMonth(List<_assetDepreciationValue> data, int year, int month)
        {
            foreach (_assetDepreciationValue r in data)
            {
                if (r._date.Year == year && r._date.Month == month)
                {
                    return r;
                }
            }
            return null;
        }
        /// <summary>
        /// Produces rows per month, each dated on the month's last day, except the end month, which
        /// is dated on the end date. The yearly rows are built first. Each December takes that
        /// year's yearly amount minus the months already booked, so the months of a year without a
        /// sale add up to its yearly row. The end month takes what is left of _assetValue.
        /// monthAmount runs within a year, and sumAmount runs over the whole span.
        /// </summary>
        public List<_assetDepreciationValue> processByMonth(DepreciationMode mode)
        {
            List<_assetDepreciationValue> dataByMode = this.processByYear(mode);
            List<_assetDepreciationValue> dataReturn = new List<_assetDepreciationValue>();
            DateTime calcDate = this._startDepreciationDate;
            decimal sumAmount = 0;
            decimal monthAmount = 0;
            while (calcDate < this._endDepreciationDate)
            {
                decimal calcDepreciationValue = 0;
                int _numIterate = 0;
                DateTime nextMonth1;
                // calcDate is the start date on the first pass and the 1st of a month after that.
                // _numIterate is the number of days to the next 1st, so the first step may be a
                // partial month: from 2020-07-15 it is 17 days.
                DateTime nextMonth2 = new DateTime(calcDate.Year, calcDate.Month, 1);
                nextMonth1 = nextMonth2.AddMonths(1);
                _numIterate = nextMonth1.Subtract(calcDate).Days;

                // Sale handling per month follows the same pattern as processByYear. The sale
                // month is charged for the days up to and including the sale date at the daily
                // rate. Every later month gets a zero row.
                if (this._isAssetSaled && _saleDate < nextMonth1)
                {
                    if (calcDate < _saleDate && nextMonth1 > _saleDate)
                    {
                        int saleInDay = _saleDate.Subtract(calcDate).Days + 1;
                        switch (mode)
                        {
                            case DepreciationMode.จำนวนวันบัญชี:     // ตกเดือน จำนวนวันตามบัญชี
                                calcDepreciationValue = (decimal)saleInDay *
                                    this._calcDayDepreciationValue(calcDate, mode);
                                break;
                            case DepreciationMode.จำนวนวันสรรพากร:     // ตกเดือน จำนวนวันตามสรรพากร
                                calcDepreciationValue = (decimal)saleInDay *
                                    this._calcDayDepreciationValue(calcDate, mode);
                                break;
                            case DepreciationMode.จำนวนวันจริง:
                                calcDepreciationValue = (decimal)saleInDay *
                                    this._calcDayDepreciationValue(calcDate, mode);
                                break;
                        }
                        monthAmount += calcDepreciationValue;
                        dataReturn.Add(new _assetDepreciationValue(nextMonth1.AddDays(-1), calcDepreciationValue));
                    }
                    else
                    {
                        dataReturn.Add(new _assetDepreciationValue(nextMonth1.AddDays(-1), calcDepreciationValue));
                    }
                }
                else if (calcDate.Year == this._endDepreciationDate.Year && calcDate.Month == this._endDepreciationDate.Month)
                {
                    calcDepreciationValue = this._assetValue - sumAmount;
                    _assetDepreciationValue b = new _assetDepreciationValue(this._endDepreciationDate, calcDepreciationValue);
                    _numIterate = this._endDepreciationDate.Subtract(calcDate).Days;
                    dataReturn.Add(b);
                }
                else if (calcDate.Month == 12)
                {
                    _assetDepreciationValue calcYearValue = this._findYear(dataByMode, calcDate.Year);
                    if (calcYearValue == null)
                    {
                        throw new Exception("Not Found Depreciation Year " + calcDate.Year.ToString());
                    }
                    calcDepreciationValue = calcYearValue._value - monthAmount;
                    monthAmount = 0;
                    dataReturn.Add(new _assetDepreciationValue(nextMonth1.AddDays(-1), calcDepreciationValue));
                }
                else if (calcDate.Year == this._startDepreciationDate.Year && !(this._startDepreciationDate.Month == 1 && this._startDepreciationDate.Day == 1))
                {
                    switch (mode)
                    {
                        case DepreciationMode.จำนวนวันบัญชี:     // ตกเดือน จำนวนวันตามบัญชี
                            // The start month counts 30 minus the days already gone, at the 30-day
                            // daily rate: a start on the 15th gives 16 × 55.56 = 888.96. Later
                            // months of that year begin on the 1st and take the whole month
                            // amount.
                            if (calcDate.Day == 1)
                            {
                                calcDepreciationValue = this._getMonthDepreciationValue(calcDate, mode);
                            }
                            else
                            {
                                calcDepreciationValue =
                                    (decimal)(30 - (calcDate.Day - 1)) *
                                    this._calcDayDepreciationValue(calcDate, mode);
                            }
                            break;
                        case DepreciationMode.จำนวนวันสรรพากร:     // ตกเดือน จำนวนวันตามสรรพากร
                            // The daily rate comes from the first yearly row, its amount divided
                            // by its stored day count. For example, 10081.36 / 184 = 54.79.
                            decimal oneDayAmount = this._round(dataByMode[0]._value / dataByMode[0]._days);
                            // Same leap-February cut as processByYear. February 2020, taken from
                            // the 1st, gives 29 − 1 = 28 days.
                            decimal numDay = System.DateTime.IsLeapYear(calcDate.Year) && calcDate.Month == 2 && calcDate.Day <= 28 ? _numIterate - 1 : _numIterate;
                            calcDepreciationValue = this._round(numDay * oneDayAmount);
                            break;
                        case DepreciationMode.จำนวนวันจริง:
                            // Calendar days of the full or partial month, times the 365- or
                            // 366-day rate.
                            calcDepreciationValue = (decimal)_numIterate * this._calcDayDepreciationValue(calcDate, mode);
                            break;
                    }
                    monthAmount = monthAmount + calcDepreciationValue;
                    dataReturn.Add(new _assetDepreciationValue(nextMonth1.AddDays(-1), calcDepreciationValue));
                }
                else
                {
                    // End-year months before the end month. In every mode the end-year yearly row
                    // is spread over the days from 1 January to the end date. These rows are not
                    // added to monthAmount, since the end month balances against sumAmount
                    // instead.
                    if (calcDate.Year == this._endDepreciationDate.Year)
                    {
                        switch (mode)
                        {
                            case DepreciationMode.จำนวนวันสรรพากร:     
                                // Takes the days from 1 January through the end, less one in a
                                // leap year when the end is after 28 February. For an end of
                                // 2024-06-30 that is 182 − 1 = 181. The rounded daily rate is then
                                // multiplied by the month's days, with a leap February counting
                                // 28.
                                decimal depreciationValue2 = this._calcDepreciationLastYearAmount(mode);
                                decimal numDay2 = (decimal)this._endDepreciationDate.Subtract(new DateTime(this._endDepreciationDate.Year, 1, 1).AddDays(-1)).Days;
                                if (System.DateTime.IsLeapYear(this._endDepreciationDate.Year) && this._endDepreciationDate > new DateTime(this._endDepreciationDate.Year, 2, 28))
                                {
                                    numDay2 = numDay2 - 1;
                                }
                                decimal depreciationDayValue2 = this._round(depreciationValue2 / numDay2);
                                decimal nextMonthDay = (decimal)nextMonth1.Subtract(new DateTime(calcDate.Year, calcDate.Month, 1)).Days;
                                if (System.DateTime.IsLeapYear(calcDate.Year) && calcDate.Month == 2)
                                {
                                    nextMonthDay = 28;
                                }
                                calcDepreciationValue = this._round(nextMonthDay * depreciationDayValue2);
                                break;
                            case DepreciationMode.จำนวนวันบัญชี:               
                                decimal depreciationValue1 = this._calcDepreciationLastYearAmount(mode);
                                // When the span ends on 31 December and the end year is not a
                                // partial start year, each month gets one twelfth of the end-year
                                // row.
                                if (this._endDepreciationDate.Month == 12 && this._endDepreciationDate.Day == 31)
                                {
                                    if (this._startDepreciationDate.Year < this._endDepreciationDate.Year || (this._startDepreciationDate.Month == 1 && this._startDepreciationDate.Day == 1))
                                    {
                                        calcDepreciationValue = this._round(depreciationValue1 / 12);
                                        break;
                                    }
                                }
                                // Otherwise the end year is measured in 30-day months. Full months
                                // before the end month count only when the start lies in an
                                // earlier year. The end month counts 30 if it ends on day 30 or
                                // later (day 28 or later in February), otherwise its day number.
                                // An end of 2024-06-30 gives 5 × 30 + 30 = 180 days, and an end of
                                // 2024-06-15 gives 150 + 15 = 165.
                                decimal numDay = (decimal)0;
                                if (this._startDepreciationDate.Year < this._endDepreciationDate.Year)
                                {
                                    numDay = (decimal)(this._endDepreciationDate.Month - 1) * 30;
                                }
                                if (this._endDepreciationDate.Day >= 30 || (this._endDepreciationDate.Month == 2 && this._endDepreciationDate.Day >= 28))
                                {
                                    numDay = numDay + 30;
                                }
                                else
                                {
                                    numDay = numDay + (decimal)this._endDepreciationDate.Subtract(new DateTime(this._endDepreciationDate.Year, this._endDepreciationDate.Month, 1).AddDays(-1)).Days;

                                }
                                // Each month then gets 30 times the rounded daily rate, so the
                                // split follows the 30-day month even for 31-day months.
                                decimal oneDayAmount = this._round(depreciationValue1 / numDay);
                                decimal oneMonthAmount = this._round(30 * oneDayAmount);
                                calcDepreciationValue = oneMonthAmount;
                                break;
                            case DepreciationMode.จำนวนวันจริง:
                                // The same spread on calendar days. The divisor is the days from 1
                                // January through the end with no leap cut. It is multiplied by
                                // the month's days, with a leap February counted as 28.
                                decimal depreciationValue = this._calcDepreciationLastYearAmount(mode);
                                decimal numDay3 = (decimal)this._endDepreciationDate.Subtract(new DateTime(this._endDepreciationDate.Year, 1, 1).AddDays(-1)).Days;
                                decimal nextMonthDay2 = (decimal)nextMonth1.Subtract(new DateTime(calcDate.Year, calcDate.Month, 1)).Days;
                                if (System.DateTime.IsLeapYear(calcDate.Year) && calcDate.Month == 2)
                                {
                                    nextMonthDay2 = 28;
                                }
                                calcDepreciationValue = this._round(nextMonthDay2 * this._round(depreciationValue / numDay3));
                                break;

                        }
                        _assetDepreciationValue b2 = new _assetDepreciationValue(nextMonth1.AddDays(-1), calcDepreciationValue);
                        dataReturn.Add(b2);
                    }
                    else
                    {
                        // Ordinary months take calendar days at the daily rate, where a leap
                        // February counts one day less in the 365 mode, or the fixed 30-day month
                        // amount in the 360 mode. These rows add to monthAmount so that December
                        // can balance the year.
                        switch (mode)
                        {
                            case DepreciationMode.จำนวนวันสรรพากร:     // ตกเดือน จำนวนวันตามสรรพากร
                                calcDepreciationValue = (decimal)(System.DateTime.IsLeapYear(calcDate.Year)
                                    && (calcDate.Month == 2) && (calcDate.Day <= 28) ? _numIterate - 1 : _numIterate) * _calcDayDepreciationValue(calcDate, mode);
                                break;
                            case DepreciationMode.จำนวนวันจริง:
                                calcDepreciationValue = (decimal)_numIterate * _calcDayDepreciationValue(calcDate, mode);
                                break;
                            case DepreciationMode.จำนวนวันบัญชี:
                                calcDepreciationValue = this._getMonthDepreciationValue(calcDate, mode);
                                break;
                        }
                        monthAmount = monthAmount + calcDepreciationValue;
                        dataReturn.Add(new _assetDepreciationValue(nextMonth1.AddDays(-1), calcDepreciationValue));

                    }
                }
                // sumAmount gathers every row for the end-month remainder. calcDate moves to the
                // next 1st, or to the end date, which stops the loop.
                sumAmount = sumAmount + calcDepreciationValue;
                calcDate = calcDate.AddDays(_numIterate);

            }
            return dataReturn;
        }
        /// <summary>
        /// Splits the monthly rows into days, from the start through the end date inclusive. Most
        /// days take the month amount over a day count. The last day of each month, 31 December and
        /// the end date instead take a balancing difference, so rounding drift lands on those days.
        /// The yearly and monthly lists are each built once, before the loop.
        /// </summary>
        public List<_assetDepreciationValue> processByDay(DepreciationMode mode)
        {
            List<_assetDepreciationValue> dataByYear = this.processByYear(mode);
            List<_assetDepreciationValue> dataByMonth = this.processByMonth(mode);
            List<_assetDepreciationValue> dataReturn = new List<_assetDepreciationValue>();
            DateTime calcDate = this._startDepreciationDate;
            decimal sumValue = 0;
            decimal sumMonthValue = 0;
            decimal sumYearValue = 0;
            while (calcDate <= this._endDepreciationDate)
            {
                decimal calcAmount = 0;
                // isLeapYear is true only on 31 December, when the next day is 1 January.
                // monthFirstDay is true only on a month's last day, when the next day is a 1st.
                // Each one triggers a balancing branch below.
                bool isLeapYear = false, monthFirstDay = false;
                if (calcDate.AddDays(1) == new DateTime(calcDate.Year + 1, 1, 1))
                {
                    isLeapYear = true;
                }
                if (calcDate.AddDays(1).Day == 1)
                {
                    monthFirstDay = true;
                }
                // The month total restarts on each 1st and the year total on each 1 January,
                // before today's amount is added.
                if (calcDate.Day == 1)
                {
                    sumMonthValue = 0;
                }
                if (calcDate.Day == 1 && calcDate.Month == 1)
                {
                    sumYearValue = 0;
                }
                // Days after the sale get a zero row here. Because the amount stays zero, they
                // skip the non-zero add at the bottom, so each appears once.
                if (this._isAssetSaled && _saleDate < calcDate)
                {
                    dataReturn.Add(new _assetDepreciationValue(calcDate, calcAmount));
                }
                else if (calcDate == this._endDepreciationDate)
                {
                    calcAmount = this._assetValue - sumValue;
                }
                else if (isLeapYear)
                {
                    calcAmount = this._findYear(dataByYear, calcDate.Year)._value - sumYearValue;
                }
                else if (calcDate.Year == this._endDepreciationDate.Year && calcDate.Month == this._endDepreciationDate.Month)
                {
                    decimal dayInMonth = (decimal)this._endDepreciationDate.Subtract(new DateTime(this._endDepreciationDate.Year, this._endDepreciationDate.Month, 1).AddDays(-1)).Days;
                    switch (mode)
                    {
                        case DepreciationMode.จำนวนวันบัญชี:     // ตกเดือน จำนวนวันตามบัญชี
                            _assetDepreciationValue depreciationValue1 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue1._value / dayInMonth);
                            break;
                        case DepreciationMode.จำนวนวันสรรพากร:     // ตกเดือน จำนวนวันตามสรรพากร
                            _assetDepreciationValue depreciationValue2 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue2._value / dayInMonth);
                            break;
                        case DepreciationMode.จำนวนวันจริง:
                            _assetDepreciationValue depreciationValue3 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue3._value / dayInMonth);
                            break;
                    }
                }
                else if (monthFirstDay)
                {
                    calcAmount = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month)._value - sumMonthValue;
                }
                else if (calcDate.Year == this._startDepreciationDate.Year && calcDate.Month == this._startDepreciationDate.Month)
                {
                    DateTime dateNextMonth = new DateTime(this._startDepreciationDate.Year, this._startDepreciationDate.Month, 1);
                    dateNextMonth = dateNextMonth.AddMonths(1);
                    decimal totalDayInMonth = (decimal)dateNextMonth.Subtract(this._startDepreciationDate).Days;
                    if (calcDate == this._startDepreciationDate)
                    {
                        switch (mode)
                        {
                            case DepreciationMode.จำนวนวันบัญชี:     
                                int _numIterate = 30 - (calcDate.Day - 1);
                                if (_numIterate <= 1)
                                {
                                    break;
                                }
                                _assetDepreciationValue depreciationValue1 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                                calcAmount = this._round(depreciationValue1._value / totalDayInMonth);
                                break;
                            case DepreciationMode.จำนวนวันสรรพากร:     
                            case DepreciationMode.จำนวนวันจริง:     
                                _assetDepreciationValue depreciationValue3 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                                calcAmount = this._round(depreciationValue3._value / totalDayInMonth);
                                break;
                        }
                    }
                    else
                    {
                        _assetDepreciationValue depreciationValue3 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                        calcAmount = this._round((decimal)depreciationValue3._value / totalDayInMonth);
                    }
                }
                else if (calcDate.Year == this._endDepreciationDate.Year)
                {
                    switch (mode)
                    {
                        case DepreciationMode.จำนวนวันบัญชี:     // ตกเดือน จำนวนวันตามบัญชี

                            _assetDepreciationValue depreciationValue1 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue1._value / this.calcDayInMonth(calcDate, DepreciationMode.จำนวนวันจริง));
                            break;
                        case DepreciationMode.จำนวนวันสรรพากร:     // ตกเดือน จำนวนวันตามสรรพากร
                            _assetDepreciationValue depreciationValue2 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue2._value / this.calcDayInMonth(calcDate, DepreciationMode.จำนวนวันจริง));
                            break;
                        case DepreciationMode.จำนวนวันจริง:
                            _assetDepreciationValue depreciationValue3 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue3._value / this.calcDayInMonth(calcDate, DepreciationMode.จำนวนวันจริง));
                            break;
                    }
                }
                else if (this._isAssetSaled && calcDate.Year == this._saleDate.Year && calcDate.Month == this._saleDate.Month)
                {
                    int numDay = this._saleDate.Subtract(new DateTime(this._saleDate.Year, this._saleDate.Month, 1)).Days + 1;
                    switch (mode)
                    {
                        case DepreciationMode.จำนวนวันบัญชี:     
                            _assetDepreciationValue depreciationValue1 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue1._value / numDay);
                            break;
                        case DepreciationMode.จำนวนวันสรรพากร:     // ตกเดือน จำนวนวันตามสรรพากร
                            _assetDepreciationValue depreciationValue2 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue2._value / numDay);
                            break;
                        case DepreciationMode.จำนวนวันจริง:
                            _assetDepreciationValue depreciationValue3 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue3._value / numDay);
                            break;
                    }
                }
                else
                {
                    switch (mode)
                    {
                        case DepreciationMode.จำนวนวันบัญชี:     // ตกเดือน จำนวนวันตามบัญชี
                            _assetDepreciationValue depreciationValue1 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue1._value / this.calcDayInMonth(calcDate, DepreciationMode.จำนวนวันจริง));
                            break;
                        case DepreciationMode.จำนวนวันสรรพากร:     // ตกเดือน จำนวนวันตามสรรพากร
                            _assetDepreciationValue depreciationValue2 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue2._value / this.calcDayInMonth(calcDate, DepreciationMode.จำนวนวันจริง));
                            break;
                        case DepreciationMode.จำนวนวันจริง:
                            _assetDepreciationValue depreciationValue3 = this._findYearMonth(dataByMonth, calcDate.Year, calcDate.Month);
                            calcAmount = this._round(depreciationValue3._value / this.calcDayInMonth(calcDate, DepreciationMode.จำนวนวันจริง));
                            break;
                    }

                }
                // These running totals feed the balancing branches above. Days whose amount comes
                // out as zero leave no row.
                sumMonthValue = sumMonthValue + calcAmount;
                sumYearValue = sumYearValue + calcAmount;
                sumValue = sumValue + calcAmount;
                if (calcAmount != Decimal.Zero)
                {
                    dataReturn.Add(new _assetDepreciationValue(calcDate, calcAmount));
                }
                calcDate = calcDate.AddDays(1);
            }
            return dataReturn;
        }
        /// <summary>
        /// Builds one &lt;Row&gt; string for the asset over dateBegin to dateEnd. It holds a column
        /// c0, c1, … for each year, month or day of that range, depending on viewBy, plus totals
        /// before and within the range. It returns an empty string when the chosen list is empty,
        /// or when the list's dates miss the range and showDeadAsset is false. Only asCode and
        /// asName pass through _convertTextToXml; the other strings are written as given.
        /// </summary>
        public string _processDepreciation(string asCode, string asName, decimal  buyPrice, string forReport, string depreciationAccountCode, 
            string depreciationSumAccountCode, decimal depreciationBalanceAmount, DepreciationBy viewBy, DepreciationMode processMode, DateTime dateBegin, 
            DateTime dateEnd, bool showDeadAsset = false)
        {
            _assetBuyPrice = buyPrice;
            bool isDeadAsset = false;
            List<_assetDepreciationValue> data = null;
            // A viewBy outside the three cases leaves data null, which also ends in an empty
            // string.
            switch (viewBy)
            {
                case DepreciationBy.ปี:
                    data = this.processByYear(processMode);
                    break;
                case DepreciationBy.เดือน:
                    data = this.processByMonth(processMode);
                    break;
                case DepreciationBy.วัน:
                    data = this.processByDay(processMode);
                    break;
            }
            StringBuilder retValue = new StringBuilder();
            if (data != null && data.Count > 0)
            {
                StringBuilder dayColValue = new StringBuilder();
                decimal sum1Value = Decimal.Zero;
                decimal sumValue = 0;
                int numCol = 0;
                // Taken together, the four tests ask whether the list's first-to-last date span
                // and [dateBegin, dateEnd] share any date. Yearly rows dated 2020–2024 and a range
                // within 2023 pass by the third test.
                if ((data[0]._date >= dateBegin && data[0]._date <= dateEnd) ||
                    (data[data.Count - 1]._date >= dateBegin && data[data.Count - 1]._date <= dateEnd) ||
                    (data[0]._date <= dateBegin && dateBegin <= data[data.Count - 1]._date) ||
                    (data[0]._date <= dateEnd && dateEnd <= data[data.Count - 1]._date)
                    )
                {
                    // Amounts dated before the range are summed into sum1Value. In the year view
                    // the sum stops at the first row whose year is not before dateBegin's year; in
                    // the other views it stops at the first row dated on or after dateBegin.
                    // Yearly rows for 2020–2024 and a range starting 2023-03-01 sum 2020 through
                    // 2022.
                    if (data[0]._date < dateBegin && dateBegin <= data[data.Count - 1]._date)
                    {
                        foreach (_assetDepreciationValue t in data)
                        {
                            if (viewBy == DepreciationBy.ปี && dateBegin.Year <= t._date.Year)
                            {
                                break;
                            }
                            if (viewBy == DepreciationBy.เดือน && dateBegin <= t._date)
                            {
                                break;
                            }
                            if (viewBy == DepreciationBy.วัน && dateBegin <= t._date)
                            {
                                break;
                            }
                            sum1Value = sum1Value + t._value;
                        }
                    }
                    // Walks the range one period at a time. Every period after the last row gets a
                    // 0 column. Otherwise the rows are scanned in order. A row in calcDate's
                    // period writes a column with its amount, adds it to sumValue and steps
                    // calcDate, and the scan then continues with the new calcDate, so one pass can
                    // fill several columns.
                    numCol = 0;
                    DateTime calcDate = dateBegin;
                    while (calcDate <= dateEnd)
                    {
                        bool isNow = true;
                        if (calcDate > data[data.Count - 1]._date)
                        {
                            dayColValue.Append("<c" + numCol.ToString() + ">0</c" + numCol.ToString() + ">");
                            numCol++;
                        }
                        else
                        {
                            foreach (_assetDepreciationValue t in data)
                            {
                                // A row after dateEnd ends the scan. If nothing matched before
                                // that point, calcDate still steps one period below, without
                                // writing a column.
                                if (t._date > dateEnd)
                                {
                                    break;
                                }
                                // Rows dated before calcDate are skipped. The first row not before
                                // it decides between an amount column and a 0 column.
                                if (!(calcDate > t._date))
                                {
                                    if (
                                        (viewBy == DepreciationBy.ปี && calcDate.Year == t._date.Year)
                                        ||
                                        (viewBy == DepreciationBy.เดือน && calcDate.Year == t._date.Year && calcDate.Month == t._date.Month)
                                        ||
                                        (viewBy == DepreciationBy.วัน && calcDate == t._date)
                                    )
                                    {
                                        dayColValue.Append("<c" + numCol.ToString() + ">" + t._value.ToString() + "</c" + numCol.ToString() + ">");
                                        sumValue = sumValue + t._value;
                                        numCol++;
                                        int increaseValue = 0;
                                        // Steps to the start of the next period. From 2024-01-15
                                        // the month view moves 17 days to 2024-02-01, and from
                                        // 2024-03-10 the year view moves to 2025-01-01. After the
                                        // first step, calcDate sits on period starts.
                                        switch (viewBy)
                                        {
                                            case DepreciationBy.ปี:
                                                DateTime nextYear = new DateTime(calcDate.Year + 1, 1, 1);
                                                increaseValue = nextYear.Subtract(calcDate).Days;
                                                break;
                                            case DepreciationBy.เดือน:
                                                DateTime nextMonth = new DateTime(calcDate.Year, calcDate.Month, 1);
                                                nextMonth = nextMonth.AddMonths(1);
                                                increaseValue = nextMonth.Subtract(calcDate).Days;
                                                break;
                                            case DepreciationBy.วัน:
                                                increaseValue = 1;
                                                break;
                                        }
                                        calcDate = calcDate.AddDays(increaseValue);
                                        isNow = false;
                                    }
                                    else
                                    {
                                        // The first row found lies in a later period, so this
                                        // period gets a 0 column. isNow makes the block below step
                                        // past it.
                                        dayColValue.Append("<c" + numCol.ToString() + ">0</c" + numCol.ToString() + ">");
                                        numCol++;
                                        isNow = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // Runs when the current period got a 0 column or no column at all. It
                        // steps calcDate to the next period the same way as above.
                        if (isNow)
                        {
                            int increaseValue = 0;
                            switch (viewBy)
                            {
                                case DepreciationBy.ปี:
                                    DateTime nextYear = new DateTime(calcDate.Year + 1, 1, 1);
                                    increaseValue = nextYear.Subtract(calcDate).Days;
                                    break;
                                case DepreciationBy.เดือน:
                                    DateTime nextMonth = new DateTime(calcDate.Year, calcDate.Month, 1);
                                    nextMonth = nextMonth.AddMonths(1);
                                    increaseValue = nextMonth.Subtract(calcDate).Days;
                                    break;
                                case DepreciationBy.วัน:
                                    increaseValue = 1;
                                    break;
                            }
                            calcDate = calcDate.AddDays(increaseValue);

                        }
                    }
                }
                else if(showDeadAsset)
                {
                    isDeadAsset = true;
                    int increaseValue = 0;
                    DateTime calcDate = dateBegin;
                    while (calcDate <= dateEnd)
                    {
                        bool isNow = true;
                        if (calcDate > data[data.Count - 1]._date)
                        {
                            dayColValue.Append("<c" + numCol.ToString() + ">0</c" + numCol.ToString() + ">");
                            numCol++;
                        }
                            if (isNow)
                        {
                            switch (viewBy)
                            {
                                case DepreciationBy.ปี:
                                    DateTime nextYear = new DateTime(calcDate.Year + 1, 1, 1);
                                    increaseValue = nextYear.Subtract(calcDate).Days;
                                    break;
                                case DepreciationBy.เดือน:
                                    DateTime nextMonth = new DateTime(calcDate.Year, calcDate.Month, 1);
                                    nextMonth = nextMonth.AddMonths(1);
                                    increaseValue = nextMonth.Subtract(calcDate).Days;
                                    break;
                                case DepreciationBy.วัน:
                                    increaseValue = 1;
                                    break;
                            }
                            calcDate = calcDate.AddDays(increaseValue);

                        }
                    }
                }

                // When no column was written there is no row, and the result stays an empty
                // string.
                if (dayColValue.Length > 0)
                {
                    if (isDeadAsset)
                    {
                        retValue.Append("<Row>");
                        retValue.Append("<as_code>" + MyLib._myUtil._convertTextToXml(asCode) + "</as_code>");
                        retValue.Append("<as_name>" + MyLib._myUtil._convertTextToXml(asName) + "</as_name>");
                        retValue.Append("<as_buyprice>" + this._assetAmountCalc.ToString() + "</as_buyprice>");
                        // In the dead-asset row, the total depreciated is the asset amount less
                        // scrap and the opening value is 0. The remaining value is the scrap, and
                        // as_result stays 0.
                        retValue.Append("<sum_depreciate>" + (this._assetAmountCalc - this._scrapAmount).ToString() + "</sum_depreciate>");
                        retValue.Append("<as_come>0</as_come>");
                        retValue.Append(dayColValue.ToString());
                        // as_result is the sum of this range's columns only. It does not include
                        // sum1Value or the balance passed in.
                        retValue.Append("<as_result>" + sumValue.ToString() + "</as_result>");
                        retValue.Append("<as_valuego>" + this._scrapAmount.ToString() + "</as_valuego>");
                        retValue.Append("<as_report>" + forReport + "</as_report>");
                        // The element names for the two account codes are read from _g.d.as_asset.
                        // The code values themselves are written as given.
                        retValue.Append("<" + _g.d.as_asset._depreciation_account_code + ">" + depreciationAccountCode + "</" + _g.d.as_asset._depreciation_account_code + ">");
                        retValue.Append("<" + _g.d.as_asset._depreciation_sum_account_code + ">" + depreciationSumAccountCode + "</" + _g.d.as_asset._depreciation_sum_account_code + ">");
                        retValue.Append("</Row>");
                    }
                    else
                    {
                        retValue.Append("<Row>");
                        retValue.Append("<as_code>" + MyLib._myUtil._convertTextToXml(asCode) + "</as_code>");
                        retValue.Append("<as_name>" + MyLib._myUtil._convertTextToXml(asName) + "</as_name>");
                        retValue.Append("<as_buyprice>" + this._assetAmountCalc.ToString() + "</as_buyprice>");
                        // Accumulated depreciation is the amount before and in the period plus the
                        // balance passed in. The opening value is the buy amount minus the balance
                        // and the amount before the period. Example: buy 100000, balance 20000,
                        // nothing before, period 19999.80 gives an opening value of 80000 and a
                        // closing value of 60000.20.
                        retValue.Append("<sum_depreciate>" + (sum1Value + sumValue + depreciationBalanceAmount).ToString() + "</sum_depreciate>");
                        decimal valueGo = this._assetAmountCalc - (sum1Value + depreciationBalanceAmount);
                        retValue.Append("<as_come>" + valueGo.ToString() + "</as_come>");
                        retValue.Append(dayColValue.ToString());
                        retValue.Append("<as_result>" + sumValue.ToString() + "</as_result>");
                        decimal totalValueGo = valueGo - sumValue;
                        // The closing value is forced to 0 when the sale date falls inside the
                        // range, whatever the columns add up to.
                        if (this._isAssetSaled && _saleDate>= dateBegin && _saleDate <= dateEnd)
                            totalValueGo = 0;
                        retValue.Append("<as_valuego>" + totalValueGo.ToString() + "</as_valuego>");
                        retValue.Append("<as_report>" + forReport + "</as_report>");
                        retValue.Append("<" + _g.d.as_asset._depreciation_account_code + ">" + depreciationAccountCode + "</" + _g.d.as_asset._depreciation_account_code + ">");
                        retValue.Append("<" + _g.d.as_asset._depreciation_sum_account_code + ">" + depreciationSumAccountCode + "</" + _g.d.as_asset._depreciation_sum_account_code + ">");
                        retValue.Append("</Row>");
                    }
                }
            }
            return retValue.ToString();
        }
    }
}

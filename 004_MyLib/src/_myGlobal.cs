using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MyLib
{
    /// <summary>
    /// Program-wide state and helpers: the current database and session, SQL text helpers, number
    /// and date conversion, resources. The start (ErpMain) fills the session fields.
    /// </summary>
    public static partial class _myGlobal
    {
        #region Nested types

        /// <summary>
        /// Server dialects the callers branch on. Every server reached here is PostgreSQL
        /// (see _myFrameWork._setDataBaseCode).
        /// </summary>
        public enum _databaseType
        {
            PostgreSql,
            Postgresql,
            MsSqlServer,
            SqlServer2000,
            Sql2005,
            Sql2008,
            MySql,
            MsSql2000,
            MsSql,
            LocalMySql
        }

        /// <summary>
        /// Program edition; switches slip layouts, sync steps and document-number formats.
        /// </summary>
        public enum _versionType
        {
            Restaurant,
            Cafe,
            TrialVersion,
            PaidVersion,
            RestaurantV4Version,
            RestaurantMini2015Version,
            MOBILE_3_VERSION,
            DESKTOP_5_VERSION,
            FOMULA_5_VERSION,
            FnbHH,
            FnbHHshop,
            Queue,
            PhareDataCollecting,
            POSVersion,
            POSRestaurant,
            POSRestaurantAisinWood,
            MiniPOS,
            ICVersion
        }

        /// <summary>
        /// A field that refers a document (returned by _ManageTransData.referFieldList).
        /// </summary>
        public class _referFieldType
        {
            /// <summary>Data type code of a document-number field.</summary>
            public const int doctype = 1;
            public string _fieldName = "";
            public int _fieldDataType = 0;
        }

        #endregion

        #region Database and connection state

        /// <summary>Database of the current company; set by the start (setting Database) or a login.</summary>
        public static string _databaseName = "erp";
        /// <summary>Database holding the users and sessions (sml_user_list, sml_guid); setting MainDatabase.</summary>
        public static string _mainDatabase = "erp";
        /// <summary>Database the journal logs (erp_logs) are written to; setting LogsDatabase.</summary>
        public static string _logsDatabaseName = "erp";
        /// <summary>Declaration put in front of every batch document: _xmlHeader + "&lt;node&gt;" + ... + "&lt;/node&gt;".</summary>
        public static string _xmlHeader = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
        /// <summary>Name of the server configuration (the key of the own server's settings).</summary>
        public static string _databaseConfig = "";
        public static string _providerCode = "";
        public static string _webServiceServer = "";
        public static List<_myWebserviceType> _webServiceServerList = new List<_myWebserviceType>();
        public static string _guid = "";
        public static string _computerName = Environment.MachineName;
        public static string _tableCustomNameView = "";
        public static string _tableCustomNameViewColumn = "";
        public static string _dataViewTemplateXmlFileName = "viewTemplate.xml";
        public static int _userSearchScreenGroup = 1;

        /// <summary>
        /// The first server of the list, else the single server name; "" means the own server of
        /// the settings.
        /// </summary>
        public static string _getFirstWebServiceServer
        {
            get
            {
                if (_webServiceServerList.Count > 0 && _webServiceServerList[0]._webServiceName.Length > 0)
                {
                    return _webServiceServerList[0]._webServiceName;
                }
                return _webServiceServer;
            }
        }

        /// <summary>
        /// True when an HTTP GET of the address answers with a success status within a few seconds.
        /// </summary>
        public static bool _checkConnectionAvailable(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.Timeout = 5000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return (int)response.StatusCode < 400;
                }
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region SQL text helpers

        /// <summary>Escapes a text for a quoted SQL literal; the caller adds the quotes.</summary>
        public static string _convertStrToQuery(string str)
        {
            return (str == null) ? "" : str.Replace("'", "''");
        }

        /// <summary>Joins field names (or any SQL pieces) with commas.</summary>
        public static string _fieldAndComma(params string[] fields)
        {
            return string.Join(",", fields);
        }

        public static string _addUpper(string fieldName)
        {
            return "upper(" + fieldName + ")";
        }

        public static string _addUpper(string fieldName, bool addUpper)
        {
            return (addUpper) ? _addUpper(fieldName) : fieldName;
        }

        /// <summary>
        /// [0] goes right after SELECT, [1] after ORDER BY, to keep the first row only.
        /// </summary>
        public static string[] _getTopAndLimitOneRecord()
        {
            return new string[] { "", " limit 1 " };
        }

        /// <summary>
        /// A condition on a field from a list of values separated by commas; a value with % is
        /// matched with like. "" when the list is empty.
        /// </summary>
        public static string BuildQueryConditionFilter(string fieldName, string filterValue)
        {
            List<string> values = new List<string>();
            List<string> likes = new List<string>();
            if (filterValue != null)
            {
                foreach (string item in filterValue.Split(','))
                {
                    string value = item.Trim();
                    if (value.Length == 0)
                    {
                        continue;
                    }
                    if (value.IndexOf('%') != -1)
                    {
                        likes.Add(fieldName + " like '" + _convertStrToQuery(value) + "'");
                    }
                    else
                    {
                        values.Add("'" + _convertStrToQuery(value) + "'");
                    }
                }
            }
            List<string> result = new List<string>();
            if (values.Count == 1)
            {
                result.Add(fieldName + "=" + values[0]);
            }
            else if (values.Count > 1)
            {
                result.Add(fieldName + " in (" + string.Join(",", values) + ")");
            }
            result.AddRange(likes);
            return string.Join(" or ", result);
        }

        #endregion

        #region Numbers

        static readonly CultureInfo _invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// Reads a number from text as shown or stored ("1,234.50", " 12 ", "(5.00)" for -5, a
        /// boolean cell's True/False for 1/0); empty or bad text gives 0.
        /// </summary>
        public static decimal _decimalPhase(string str)
        {
            if (str == null)
            {
                return 0M;
            }
            string text = str.Replace(",", "").Trim();
            if (text.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                return 1M;
            }
            bool negative = false;
            if (text.StartsWith("(") && text.EndsWith(")"))
            {
                negative = true;
                text = text.Substring(1, text.Length - 2).Trim();
            }
            decimal result;
            if (decimal.TryParse(text, NumberStyles.Number | NumberStyles.AllowExponent, _invariant, out result) == false)
            {
                double doubleResult;
                if (double.TryParse(text, NumberStyles.Float, _invariant, out doubleResult) == false
                    || double.IsNaN(doubleResult) || double.IsInfinity(doubleResult)
                    || Math.Abs(doubleResult) > (double)decimal.MaxValue)
                {
                    return 0M;
                }
                result = (decimal)doubleResult;
            }
            return (negative) ? -result : result;
        }

        /// <summary>
        /// Reads a whole number from text as _decimalPhase does, decimals cut off; out-of-range
        /// text gives 0.
        /// </summary>
        public static int _intPhase(string str)
        {
            decimal value = decimal.Truncate(_decimalPhase(str));
            if (value > int.MaxValue || value < int.MinValue)
            {
                return 0;
            }
            return (int)value;
        }

        /// <summary>Rounds half away from zero (money rounding).</summary>
        public static decimal _round(decimal value, int decimals)
        {
            if (decimals < 0)
            {
                decimals = 0;
            }
            return Math.Round(value, Math.Min(decimals, 28), MidpointRounding.AwayFromZero);
        }

        static string _numberPattern(int decimals)
        {
            return "#,##0" + ((decimals > 0) ? "." + new string('0', decimals) : "");
        }

        /// <summary>A number with thousands separators and the given decimals: (2, 1234.5) gives "1,234.50".</summary>
        public static string _formatNumberForReport(int decimals, decimal value)
        {
            return _round(value, decimals).ToString(_numberPattern(decimals), _invariant);
        }

        /// <summary>
        /// A composite format for string.Format from a number format code: a letter and the number
        /// of decimals ("m02" gives "{0:#,##0.00}"); a .NET format is wrapped ("#,0.00" gives
        /// "{0:#,0.00}"); a composite format is returned as it is.
        /// </summary>
        public static string _getFormatNumber(string formatCode)
        {
            if (formatCode == null || formatCode.Trim().Length == 0)
            {
                return "{0:" + _numberPattern(2) + "}";
            }
            string code = formatCode.Trim();
            if (code.IndexOf('{') != -1)
            {
                return code;
            }
            Match match = Regex.Match(code, @"^[A-Za-z](\d+)$");
            if (match.Success)
            {
                return "{0:" + _numberPattern(int.Parse(match.Groups[1].Value, _invariant)) + "}";
            }
            return "{0:" + code + "}";
        }

        /// <summary>
        /// Applies a discount word to an amount. The word holds steps separated by commas or '+':
        /// "10%" takes 10 % of what is left, "50" takes 50 for each unit of qty. Each step is
        /// rounded to the decimals unless noStepRound; the result is rounded at the end.
        /// "10%,5%" on 1000 gives 855.
        /// </summary>
        public static decimal _calcAfterDiscount(string discountWord, decimal amount, int decimals, decimal qty, bool noStepRound)
        {
            decimal result = amount;
            foreach (string step in _discountSteps(discountWord))
            {
                decimal discount;
                if (step.EndsWith("%"))
                {
                    discount = result * _decimalPhase(step.Substring(0, step.Length - 1)) / 100M;
                }
                else
                {
                    discount = _decimalPhase(step) * qty;
                }
                if (noStepRound == false)
                {
                    discount = _round(discount, decimals);
                }
                result -= discount;
            }
            return _round(result, decimals);
        }

        /// <summary>
        /// The discount that the word gives on amount (one unit); _realPrice is amount2 less that
        /// discount. 3% of 1000 gives _discountAmount 30.
        /// </summary>
        public static _calcDiscountResultStruct _calcDiscountOnly(decimal amount, string discountWord, decimal amount2, int decimals)
        {
            _calcDiscountResultStruct result = new _calcDiscountResultStruct();
            result._discountWord = (discountWord == null) ? "" : discountWord.Trim();
            result._newPrice = _calcAfterDiscount(discountWord, amount, decimals, 1M, false);
            result._discountAmount = _round(amount - result._newPrice, decimals);
            result._realPrice = _round(amount2 - result._discountAmount, decimals);
            return result;
        }

        static List<string> _discountSteps(string discountWord)
        {
            List<string> steps = new List<string>();
            if (discountWord != null)
            {
                foreach (string part in discountWord.Split(new char[] { ',', '+' }))
                {
                    string step = part.Replace(" ", "").Trim();
                    if (step.Length > 0)
                    {
                        steps.Add(step);
                    }
                }
            }
            return steps;
        }

        #endregion

        #region Dates

        /// <summary>Added to a year where a report shows it in another era (0 = Gregorian).</summary>
        public static int _year_add = 0;
        public static DateTime _workingDate = DateTime.Now.Date;
        public static string[] _monthList = new string[] { "มกราคม", "กุมภาพันธ์", "มีนาคม", "เมษายน", "พฤษภาคม", "มิถุนายน", "กรกฎาคม", "สิงหาคม", "กันยายน", "ตุลาคม", "พฤศจิกายน", "ธันวาคม" };
        public static string[] _monthListShort = new string[] { "ม.ค.", "ก.พ.", "มี.ค.", "เม.ย.", "พ.ค.", "มิ.ย.", "ก.ค.", "ส.ค.", "ก.ย.", "ต.ค.", "พ.ย.", "ธ.ค." };

        static readonly string[] _queryDateFormats = new string[]
        {
            "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss.FFFFFFF",
            "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyyMMdd"
        };

        /// <summary>Date literal body for SQL ('yyyy-MM-dd', Gregorian); the caller adds the quotes.</summary>
        public static string _convertDateToQuery(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", _invariant);
        }

        /// <summary>Timestamp literal body for SQL ('yyyy-MM-dd HH:mm:ss'); the caller adds the quotes.</summary>
        public static string _convertDateTimeToQuery(DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss", _invariant);
        }

        /// <summary>
        /// Reads a date as the database gives it: the text of a DataSet cell (DateTime.ToString()
        /// of the current culture) or an ISO text (yyyy-MM-dd[ HH:mm:ss]). Empty or bad text gives
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime _convertDateFromQuery(string dateText)
        {
            if (dateText == null || dateText.Trim().Length == 0)
            {
                return DateTime.MinValue;
            }
            string text = dateText.Trim();
            DateTime result;
            if (DateTime.TryParseExact(text, _queryDateFormats, _invariant, DateTimeStyles.AllowWhiteSpaces, out result))
            {
                return result;
            }
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out result))
            {
                return result;
            }
            if (DateTime.TryParse(text, _invariant, DateTimeStyles.AllowWhiteSpaces, out result))
            {
                return result;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Reads a date as a screen shows it (dd/MM/yyyy), else as _convertDateFromQuery does.
        /// </summary>
        public static DateTime _convertDate(string dateText)
        {
            if (dateText != null)
            {
                DateTime result;
                // A DateTime's own ToString() (a grid cell, a DataSet cell) is read in this
                // machine's culture first: under the invariant culture it is MM/dd/yyyy HH:mm:ss.
                if (DateTime.TryParseExact(dateText.Trim(), CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns('G'), CultureInfo.CurrentCulture, DateTimeStyles.None, out result))
                {
                    return result;
                }
                if (DateTime.TryParseExact(dateText.Trim(), new string[] { "dd/MM/yyyy", "d/M/yyyy", "dd/MM/yyyy HH:mm:ss" }, _invariant, DateTimeStyles.None, out result))
                {
                    return result;
                }
            }
            return _convertDateFromQuery(dateText);
        }

        public static string _convertDateToString(DateTime date, bool showTime)
        {
            return _convertDateToString(date, showTime, false, "dd/MM/yyyy");
        }

        public static string _convertDateToString(DateTime date, bool showTime, bool buddhistYear)
        {
            return _convertDateToString(date, showTime, buddhistYear, "dd/MM/yyyy");
        }

        /// <summary>
        /// A date in the given format, with " HH:mm:ss" after it when showTime; buddhistYear shows
        /// the Thai year (Gregorian + 543) and Thai month names.
        /// </summary>
        public static string _convertDateToString(DateTime date, bool showTime, bool buddhistYear, string format)
        {
            string fullFormat = ((format == null || format.Length == 0) ? "dd/MM/yyyy" : format) + ((showTime) ? " HH:mm:ss" : "");
            if (buddhistYear)
            {
                return date.ToString(fullFormat, _thaiCulture());
            }
            return date.ToString(fullFormat, _cultureInfo());
        }

        /// <summary>
        /// A new th-TH culture (Thai Buddhist calendar) with month names: Mono's th-TH has none
        /// ("d MMMM yyyy" gave "31  2567"), so they come from _monthList and _monthListShort there.
        /// </summary>
        public static CultureInfo _thaiCulture()
        {
            CultureInfo thai = new CultureInfo("th-TH");
            // Setting the calendar drops the names set before it.
            thai.DateTimeFormat.Calendar = new ThaiBuddhistCalendar();
            if (thai.DateTimeFormat.MonthNames[0].Length == 0)
            {
                string[] _names = new string[13];
                string[] _shortNames = new string[13];
                _monthList.CopyTo(_names, 0);
                _monthListShort.CopyTo(_shortNames, 0);
                _names[12] = _shortNames[12] = "";
                thai.DateTimeFormat.MonthNames = thai.DateTimeFormat.MonthGenitiveNames = _names;
                thai.DateTimeFormat.AbbreviatedMonthNames = thai.DateTimeFormat.AbbreviatedMonthGenitiveNames = _shortNames;
            }
            return thai;
        }

        /// <summary>Culture for formatting dates with a Gregorian calendar.</summary>
        public static CultureInfo _cultureInfo()
        {
            return CultureInfo.GetCultureInfo("en-US");
        }

        /// <summary>Month name (a resource key) of month 1..12.</summary>
        public static string _monthName(int month, bool shortName)
        {
            if (month < 1 || month > 12)
            {
                return "";
            }
            return (shortName) ? _monthListShort[month - 1] : _monthList[month - 1];
        }

        public static TimeSpan TraceTimespan(DateTime begin)
        {
            return DateTime.Now - begin;
        }

        #endregion

        #region Language and resources

        public static _languageEnum _language = _languageEnum.Thai;

        /// <summary>Text of a resource key; with no stored text the key itself is shown.</summary>
        public static string _resource(string key)
        {
            return (key == null) ? "" : key;
        }

        public static string _resource(string key, _languageEnum language, bool upperCase, bool fromKey)
        {
            string result = _resource(key);
            return (upperCase) ? result.ToUpper() : result;
        }

        #endregion

        #region Session, company and edition (set by the start or a login)

        public static string _userCode = "";
        public static string _password = "";
        public static string _branchCode = "";
        public static int _branch_type = 0;
        public static string _branch_code = "";
        public static string _ltdName = "";
        public static string _ltdBusinessName = "";
        public static string _ltdAddress = "";
        public static string _ltdTax = "";
        public static string _ltdTel = "";
        public static string _ltdFax = "";
        public static string _productCode = "";
        public static string _OEMVersion = "";
        /// <summary>Address of the e-order service; setting FenbetoEorderUrl (variable ERP_FENBETO_EORDER_URL).</summary>
        public static string _fenbetoEorderUrl = _myFrameWork._setting("FenbetoEorderUrl", "ERP_FENBETO_EORDER_URL", "http://127.0.0.1:8090");
        public static _versionType _isVersionEnum = _versionType.ICVersion;
        public static bool _isVersionAccount = true;
        public static bool _isVersionTomYumGoong = false;
        public static bool _nonPermission = false;
        public static string _syncStatusText = "";
        public static string _syncAlwaysStatusText = "";
        public static bool _syncDataActive = false;
        public static bool _syncDataAlwaysActive = false;

        #endregion

        #region UI

        /// <summary>Main window, owner of the dialogs; null when no window runs (tests, verbs).</summary>
        public static Form _mainForm = null;
        public static bool _isDesignMode = false;
        public static Font _myFont = new Font("Tahoma", 9f);

        /// <summary>
        /// Tells that data were deleted (0) or saved (1), or shows msg. Without a main window
        /// (tests, command-line verbs) the text goes to the console instead of a dialog.
        /// </summary>
        public static void _displayWarning(int code, string msg)
        {
            string text = msg;
            if (text == null || text.Length == 0)
            {
                text = (code == 0) ? _resource("ลบข้อมูลเรียบร้อยแล้ว") : _resource("บันทึกข้อมูลเรียบร้อยแล้ว");
            }
            if (_mainForm == null)
            {
                Console.WriteLine(text);
                return;
            }
            MessageBox.Show(_mainForm, text, _resource("ข้อความ"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region Strings

        /// <summary>The leading letters of a code: "INV2401-0001" gives "INV".</summary>
        public static string _firstString(string str)
        {
            if (str == null)
            {
                return "";
            }
            StringBuilder result = new StringBuilder();
            foreach (char c in str.Trim())
            {
                if (char.IsLetter(c) == false)
                {
                    break;
                }
                result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>The code part of a search text: the text up to the first space, trimmed.</summary>
        public static string _codeRemove(string str)
        {
            if (str == null)
            {
                return "";
            }
            string text = str.Trim();
            int space = text.IndexOf(' ');
            return (space == -1) ? text : text.Substring(0, space);
        }

        #endregion
    }
}

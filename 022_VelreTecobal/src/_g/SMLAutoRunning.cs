/*
 * Builds the next document number for a table column. The format, either given or read from
 * erp_doc_format, is split at its first run of # into a prefix, a digit width and a suffix, with
 * the format code and date parts filled in. The table is then searched for the highest existing
 * value of exactly that shape, and one is added. The document date is instance state, so
 * Next(DateTime) also changes it for later calls.
 */
using System;
using System.Data;
using System.Text;

namespace _g
{
    /// <summary>
    /// The next running number of a document. The format (erp_doc_format.format) is text where @
    /// stands for the format code, YYYY, YY, MM and DD for the document date and a run of # for the
    /// running number ("@YYMM-####" gives SI2401-0001 for format code SI in January 2024). The
    /// number is one more than the highest one of the same form already in the table's field; a
    /// format without # gets four digits at its end.
    /// </summary>
    public class SMLAutoRunning
    {
        string _tableName;
        string _fieldName;
        string _docFormatCode;
        string _format;
        DateTime _docDate;
        /// <summary>Extra SQL condition on the rows counted (e.g. " trans_flag = 602").</summary>
        public string extraWhere = "";

        /// <summary>The format is read from erp_doc_format by the format code.</summary>
        public SMLAutoRunning(string tableName, string fieldName, string docFormatCode)
        {
            this._tableName = tableName;
            this._fieldName = fieldName;
            this._docFormatCode = docFormatCode ?? "";
            // A null format makes each Next call read it from erp_doc_format, since the result is
            // never stored back.
            this._format = null;
            this._docDate = DateTime.Now;
        }

        public SMLAutoRunning(string tableName, string fieldName, string docFormatCode, string format, DateTime docDate)
        {
            this._tableName = tableName;
            this._fieldName = fieldName;
            this._docFormatCode = docFormatCode ?? "";
            // A given null format becomes empty, which skips the lookup and falls back to the
            // format code plus four digits.
            this._format = format ?? "";
            this._docDate = docDate;
        }

        public string Next(DateTime docDate)
        {
            this._docDate = docDate;
            return this.Next();
        }

        public string Next()
        {
            string __format = this._format;
            if (__format == null)
            {
                __format = "";
                // The code is trimmed and compared case-insensitively; with no row the format
                // stays empty.
                DataSet __data = MyLib._queryParameter._query(MyLib._myGlobal._databaseName, "select format from erp_doc_format where upper(code) = upper(?)", this._docFormatCode.Trim());
                if (__data.Tables.Count > 0 && __data.Tables[0].Rows.Count > 0)
                {
                    __format = __data.Tables[0].Rows[0][0].ToString();
                }
            }
            return _next(this._tableName, this._fieldName, this._docFormatCode.Trim(), __format, this._docDate, this.extraWhere, 1);
        }

        /// <summary>The next number of the form that format and date give, in table.field.</summary>
        internal static string _next(string tableName, string fieldName, string docFormatCode, string format, DateTime docDate, string extraWhere, int startNumber)
        {
            string __prefix;
            int __width;
            string __suffix;
            _expand(format, docFormatCode, docDate, out __prefix, out __width, out __suffix);
            StringBuilder __query = new StringBuilder("select " + fieldName + " from " + tableName);
            // The LIKE pattern fixes prefix and suffix, the length check rules out longer values,
            // and the regex keeps only rows whose number slot is all digits, since each _ matches
            // any character.
            __query.Append(" where " + fieldName + " like ? and length(" + fieldName + ") = ? and substr(" + fieldName + ", ?, ?) ~ '^[0-9]+$'");
            if (extraWhere != null && extraWhere.Trim().Length > 0)
            {
                __query.Append(" and (" + extraWhere + ")");
            }
            // Every candidate has the same prefix, suffix and digit count, so the text maximum is
            // also the numeric maximum.
            __query.Append(" order by " + fieldName + " desc limit 1");
            // For SI, January 2024 and "@YYMM-####" this passes "SI2401-____", length 11, start 8
            // and width 4.
            DataSet __data = MyLib._queryParameter._query(MyLib._myGlobal._databaseName, __query.ToString(),
                _likeEscape(__prefix) + new string('_', __width) + _likeEscape(__suffix),
                __prefix.Length + __width + __suffix.Length, __prefix.Length + 1, __width);
            long __number = Math.Max(startNumber, 1);
            if (__data.Tables.Count > 0 && __data.Tables[0].Rows.Count > 0)
            {
                string __last = __data.Tables[0].Rows[0][0].ToString();
                // A last value of SI2401-0041 gives Substring(7, 4) = "0041", so the next number
                // is 42.
                __number = Math.Max(__number, long.Parse(__last.Substring(__prefix.Length, __width)) + 1);
            }
            // ToString with a zero pattern pads to the width, so 42 becomes "0042" and the result
            // is SI2401-0042.
            return __prefix + __number.ToString(new string('0', __width)) + __suffix;
        }

        static void _expand(string format, string docFormatCode, DateTime docDate, out string prefix, out int width, out string suffix)
        {
            string __format = (format == null || format.Trim().Length == 0) ? "@" : format.Trim();
            if (__format.IndexOf('#') == -1)
            {
                __format += "####";
            }
            // Only the first run of # is the number: "A##B#" gives width 2 and suffix "B#".
            int __start = __format.IndexOf('#');
            int __end = __start;
            while (__end < __format.Length && __format[__end] == '#')
            {
                __end++;
            }
            width = __end - __start;
            prefix = _expandText(__format.Substring(0, __start), docFormatCode, docDate);
            suffix = _expandText(__format.Substring(__end), docFormatCode, docDate);
        }

        static string _expandText(string text, string docFormatCode, DateTime docDate)
        {
            // Invariant culture keeps the year Gregorian and the digits fixed whatever the current
            // culture.
            System.Globalization.CultureInfo __culture = System.Globalization.CultureInfo.InvariantCulture;
            StringBuilder __result = new StringBuilder();
            int __index = 0;
            while (__index < text.Length)
            {
                if (text[__index] == '@')
                {
                    __result.Append(docFormatCode);
                    __index++;
                }
                else if (string.CompareOrdinal(text, __index, "YYYY", 0, 4) == 0)
                {
                    __result.Append(docDate.ToString("yyyy", __culture));
                    __index += 4;
                }
                else if (string.CompareOrdinal(text, __index, "YY", 0, 2) == 0)
                {
                    __result.Append(docDate.ToString("yy", __culture));
                    __index += 2;
                }
                else if (string.CompareOrdinal(text, __index, "MM", 0, 2) == 0)
                {
                    __result.Append(docDate.ToString("MM", __culture));
                    __index += 2;
                }
                else if (string.CompareOrdinal(text, __index, "DD", 0, 2) == 0)
                {
                    __result.Append(docDate.ToString("dd", __culture));
                    __index += 2;
                }
                else
                {
                    __result.Append(text[__index]);
                    __index++;
                }
            }
            return __result.ToString();
        }

        static string _likeEscape(string text)
        {
            // The backslash is escaped first so the escapes added for % and _ are not doubled;
            // without this, a _ in a format code would match any character.
            return text.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }
    }
}

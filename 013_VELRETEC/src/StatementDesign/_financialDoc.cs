/*
 * Holds a statement design document: title, page settings, date conditions, a top-level list of
 * rows, up to twelve numbered sheets of rows, and a chart of accounts. Rows are _financialContent
 * objects whose coluums hold the cells. Cells are addressed by Excel-style column letters and
 * 1-based row numbers, which NumberFromExcelColumn converts. _getCellNumberValue reads the
 * top-level content list, while getCellContent and getCellRange read a numbered sheet.
 * getFontStyle parses the style text that _financialContent's Font setter writes.
 */
using MyLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELRETEC.StatementDesign
{
    /// <summary>
    /// Without a JsonObject attribute Json.NET uses its default and serializes every public
    /// property here. Nested _financialContent items still follow their own opt-in rule.
    /// </summary>
    public class _financialDoc
    {
        public string title { get; set; }
        public string description { get; set; }
        public int conditionMode { get; set; }
        public List<StatementCondition> conditions { get; set; }
        public string fontName { get; set; }
        public float fontSize { get; set; }
        public pageSize pageSize { get; set; }
        public string pageSource { get; set; }
        public pageMargin pageMargin { get; set; }
        public Boolean isLandscape { get; set; }
        public string pageOrientation { get; set; }
        public List<_financialContent> content { get; set; }
        public ChartOfAccountColletion chartOfAccountDatas { get; set; }
        public contentSheet Sheet1 { get; set; }
        public contentSheet Sheet2 { get; set; }
        public contentSheet Sheet3 { get; set; }
        public contentSheet Sheet4 { get; set; }
        public contentSheet Sheet5 { get; set; }
        public contentSheet Sheet6 { get; set; }
        public contentSheet Sheet7 { get; set; }
        public contentSheet Sheet8 { get; set; }
        public contentSheet Sheet9 { get; set; }
        public contentSheet Sheet10 { get; set; }
        public contentSheet Sheet11 { get; set; }
        public contentSheet Sheet12 { get; set; }

        /// <summary>
        /// Only numbers 1 to 12 map to a sheet; any other number gives null. A sheet property can
        /// also be null when it was never assigned.
        /// </summary>
        public contentSheet GetSheet(int sheetNumber)
        {
            switch (sheetNumber)
            {
                case 1: return Sheet1;
                case 2: return Sheet2;
                case 3: return Sheet3;
                case 4: return Sheet4;
                case 5: return Sheet5;
                case 6: return Sheet6;
                case 7: return Sheet7;
                case 8: return Sheet8;
                case 9: return Sheet9;
                case 10: return Sheet10;
                case 11: return Sheet11;
                case 12: return Sheet12;

                default: return null;
            }
        }

        public _financialDoc()
        {
            // Both lists start empty so that the count checks in the lookups never meet a null
            // list. The sheets are left null.
            this.conditions = new List<StatementCondition>();
            this.content = new List<_financialContent>();
        }

        /// <summary>
        /// Example: ("B", 3) gives column 2, so it reads content[2].coluums[1].text as a decimal. A
        /// row or column beyond the stored rows and cells returns 0.
        /// </summary>
        public decimal _getCellNumberValue(string column, int row)
        {
            int vcolumn = _financialDoc.NumberFromExcelColumn(column);
            if (this.content.Count > row - 1 && this.content[row - 1].coluums != null && this.content[row - 1].coluums.Count > vcolumn - 1)
            {
                return MyLib._myGlobal._decimalPhase(this.content[row - 1].coluums[vcolumn - 1].text);
            }
            else
            {
                return (decimal)0;
            }
        }
        public _financialContent getCellContent(int CellSheetNumber, string column, int row)
        {

            // An unknown sheet number gives null here.
            contentSheet vcontentSheet = this.GetSheet(CellSheetNumber);
            if (vcontentSheet != null && vcontentSheet.contents.Count > 0)
            {
                int vcolumn = _financialDoc.NumberFromExcelColumn(column);
                // As in _getCellNumberValue, the row is checked against the sheet's row
                // count.
                if (vcontentSheet.contents.Count > row - 1 && vcontentSheet.contents[row - 1].coluums != null && vcontentSheet.contents[row - 1].coluums.Count > vcolumn - 1)
                {
                    return vcontentSheet.contents[row - 1].coluums[vcolumn - 1];
                }
            }
            return null;
        }
        public _financialContent[] getCellRange(int CellSheetNumber, string fromColumn, int fromRow, string toColumn, int toRow)
        {
            List<_financialContent> v = new List<_financialContent>();
            contentSheet vcontentSheet = this.GetSheet(CellSheetNumber);
            if (vcontentSheet != null && vcontentSheet.contents.Count > 0)
            {
                // The addresses are turned into 0-based indexes. An empty column letter gives 0
                // and therefore -1, so an empty toColumn means a single column. A toRow of 0
                // likewise means a single row.
                int vfromColumn = _financialDoc.NumberFromExcelColumn(fromColumn) - 1;
                int vtoColumn = _financialDoc.NumberFromExcelColumn(toColumn) - 1;
                if (vtoColumn == -1) vtoColumn = vfromColumn;
                int vfromRow = fromRow - 1;
                int vtoRow = toRow - 1;
                if (vtoRow == -1) vtoRow = vfromRow;

                // Columns form the outer loop, so A1:B2 returns A1, A2, B1, B2. Cells outside the
                // sheet are skipped, so the array can be shorter than the rectangle. A range whose
                // start is after its end returns an empty array.
                for (int col = vfromColumn; col <= vtoColumn; col++)
                {
                    for (int row = vfromRow; row <= vtoRow; row++)
                    {
                        if (row < vcontentSheet.contents.Count && vcontentSheet.contents[row].coluums != null && vcontentSheet.contents[row].coluums.Count > col)
                        {
                            _financialContent vcell = vcontentSheet.contents[row].coluums[col];
                            v.Add(vcell);
                        }
                    }
                }
            }
            return v.ToArray();
        }
        /// <summary>
        /// Example: 28 gives (27 % 26) = 1, so 'B', then (28 - 2) / 26 = 1 gives 'A', making "AB".
        /// A value of 0 or less gives "".
        /// </summary>
        public static string ExcelColumnFromNumber(int column)
        {
            string columnString = "";
            decimal columnNumber = column;
            while (columnNumber > 0)
            {
                decimal currentLetterNumber = (columnNumber - 1) % 26;
                char currentLetter = (char)(currentLetterNumber + 65);
                columnString = currentLetter.ToString() + columnString;
                columnNumber = (columnNumber - (currentLetterNumber + 1)) / 26;
            }
            return columnString;
        }
        /// <summary>
        /// Letters are read case-insensitively as base-26 digits with 'A' = 1. For example, "AB"
        /// gives 1 * 26 + 2 = 28, and "" gives 0.
        /// </summary>
        public static int NumberFromExcelColumn(string column)
        {
            int retVal = 0;
            string col = column.ToUpper();
            for (int iChar = col.Length - 1; iChar >= 0; iChar--)
            {
                int val = col[iChar] - 64;
                retVal += val * (int)Math.Pow(26, col.Length - (iChar + 1));
            }
            return retVal;

        }

        /// <summary>
        /// Counts only the top-level content rows, not the sheets. The result is at least 1, even
        /// when there are no rows or every row is empty.
        /// </summary>
        public int maxColumn()
        {
            int vint = 1;
            foreach (_financialContent vcontent in content)
            {
                if (vcontent.coluums != null && vcontent.coluums.Count > vint)
                {
                    vint = vcontent.coluums.Count;
                }
            }
            return vint;
        }

        /// <summary>
        /// Splits on commas, then trims and lowercases each part, so "Bold, Italic" gives Bold |
        /// Italic. Unknown words are ignored, and null gives Regular.
        /// </summary>
        public static System.Drawing.FontStyle getFontStyle(string fontStyleText)
        {
            if (fontStyleText == null)
                return FontStyle.Regular;
            string[] vfontstyle = fontStyleText.Split(',');
            System.Drawing.FontStyle vstyle = FontStyle.Regular;
            foreach (string vfonttext in vfontstyle)
            {
                switch (vfonttext.Trim().ToLower())
                {
                    case "bold":
                        vstyle ^= FontStyle.Bold;
                        break;
                    case "italic":
                        vstyle ^= FontStyle.Italic;
                        break;
                    case "underline":
                        vstyle ^= FontStyle.Underline;
                        break;
                    case "strikeout":
                        vstyle ^= FontStyle.Strikeout;
                        break;
                }
            }
            return vstyle;
        }

    }
    /// <summary>
    /// Keeps the dates as query-form strings. Each Get property converts them again through
    /// _myGlobal on every read.
    /// </summary>
    public class StatementCondition
    {
        public string fromDate { get; set; }
        public string toDate { get; set; }
        public DateTime GetFromDate
        {
            get
            {
                return _myGlobal._convertDateFromQuery(this.fromDate);
            }
        }
        public DateTime GetToDate
        {
            get
            {
                return _myGlobal._convertDateFromQuery(this.toDate);
            }
        }
    }
    /// <summary>
    /// Holds one sheet's rows. Its maxColumn follows the same rule as _financialDoc.maxColumn, with
    /// a minimum of 1.
    /// </summary>
    public class contentSheet
    {
        public int sheetNumber { get; set; }
        public List<_financialContent> contents { get; set; }
        public contentSheet()
        {
            contents = new List<_financialContent>();
        }
        public int maxColumn()
        {
            int vint = 1;
            foreach (_financialContent vcontent in this.contents)
            {
                if (vcontent.coluums != null && vcontent.coluums.Count > vint)
                {
                    vint = vcontent.coluums.Count;
                }
            }
            return vint;
        }
    }
}

/*
 * Tests static helpers of _myGlobal, _myUtil and _myFrameWork without a database: splitting an
 * escaped batch, lenient parsing of numbers, discount words, number format patterns and a Thai
 * date heading.
 */
using System.Collections.Generic;
using MyLib;
using Xunit;

namespace Tests.MyLib
{
    /// <summary>Rules of _myGlobal and _myUtil that the parts rely on.</summary>
    public class GlobalRulesTests
    {
        [Fact]
        public void BatchSplitterDecodesEscapedSqlAndKeepsUnescapedFormatArguments()
        {
            System.Text.StringBuilder batch = new System.Text.StringBuilder(_myGlobal._xmlHeader + "<node>");
            batch.Append(_myUtil._convertTextToXmlForQuery("select * from t where a < 3 and b = 'x&y' and c = \"q\""));
            batch.Append(_myUtil._convertTextToXmlForQuery(""));
            batch.AppendFormat(_myUtil._convertTextToXmlForQuery("delete from {0} {1}"), "ic_trans", " where doc_no='A&B' and amount < 5 and x <> 'y'");
            batch.Append("</node>");

            // The empty piece gives no statement; the AppendFormat arguments were never escaped,
            // so their & and < come back as written, and the space before {1} plus the argument's
            // leading space leave two spaces.
            List<string> statements = _myFrameWork._splitBatch(batch.ToString());

            Assert.Equal(new[]
            {
                "select * from t where a < 3 and b = 'x&y' and c = \"q\"",
                "delete from ic_trans  where doc_no='A&B' and amount < 5 and x <> 'y'"
            }, statements);
        }

        /// <summary>
        /// Text that is not wholly a number gives 0, parentheses mean negative, "True" gives 1, and
        /// the int form truncates toward zero and gives 0 beyond the int range, as with
        /// 99999999999.
        /// </summary>
        [Theory]
        [InlineData(null, 0, 0)]
        [InlineData("", 0, 0)]
        [InlineData("abc", 0, 0)]
        [InlineData("12abc", 0, 0)]
        [InlineData(" 1,234.50 ", 1234.50, 1234)]
        [InlineData("-12.9", -12.9, -12)]
        [InlineData("(5.00)", -5, -5)]
        [InlineData("True", 1, 1)]
        [InlineData("99999999999", 99999999999, 0)]
        public void NumbersFromTextAreLenient(string text, double decimalValue, int intValue)
        {
            Assert.Equal((decimal)decimalValue, _myGlobal._decimalPhase(text));
            Assert.Equal(intValue, _myGlobal._intPhase(text));
        }

        /// <summary>
        /// Words apply in turn: 1000 less 10% is 900, less 5% of that is 855; a plain 50 is taken
        /// per unit, so 2 units take 100.
        /// </summary>
        [Theory]
        [InlineData("10%", 1000, 1, 900)]
        [InlineData("10%,5%", 1000, 1, 855)]
        [InlineData("50", 1000, 2, 900)]
        [InlineData("", 1000, 1, 1000)]
        public void DiscountWordsApplyStepByStep(string word, double amount, double qty, double expected)
        {
            Assert.Equal((decimal)expected, _myGlobal._calcAfterDiscount(word, (decimal)amount, 2, (decimal)qty, true));
        }

        [Fact]
        public void DiscountOnlyAndNumberFormatsGiveWhatTheReportsShow()
        {
            // 021 _creditCardChargeProcess: 1000 at 3% gives 30.
            Assert.Equal(30M, _myGlobal._calcDiscountOnly(1000M, "3%", 1000M, 2)._discountAmount);
            Assert.Equal("1,234.50", string.Format(System.Globalization.CultureInfo.InvariantCulture, _myGlobal._getFormatNumber("m02"), 1234.5M));
            Assert.Equal("1,234.500", _myUtil._moneyFormat(1234.5M, _myGlobal._getFormatNumber("#,0.000")));
            // 1234.5 becomes 1,235, so the midpoint rounds up rather than to even.
            Assert.Equal("1,235", _myGlobal._formatNumberForReport(0, 1234.5M));
        }

        /// <summary>
        /// The expected year 2567 for 2024 shows the heading counts years 543 ahead.
        /// </summary>
        [Fact]
        public void ReportHeadingsNameTheMonthInThai()
        {
            // 013 _report_profit_and_lost_sum_year's heading.
            Assert.Equal("31 ธันวาคม 2567", _myGlobal._convertDateToString(new System.DateTime(2024, 12, 31), false, true, "d MMMM yyyy"));
            // 013 _reportVatBuy's heading.
            Assert.Equal("มีนาคม", _myResource._findResource(_g.d.resource_report_vat._table + ".มีนาคม")._str);
        }
    }
}

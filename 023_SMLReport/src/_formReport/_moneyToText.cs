/*
 * Spells an amount of money in words two ways: Thai baht and satang, or English dollars and cents.
 * Both round the absolute value to two places away from zero and split it into a whole part and a
 * hundredths part. The Thai path builds the whole part from groups below a million joined by ล้าน.
 * The English path builds it from groups of three digits with scale words.
 */
using System;
using System.Globalization;
using System.Text;

namespace SMLReport._formReport
{
    /// <summary>An amount of money in words, for the "amount in letters" line of a bill.</summary>
    public class _moneyToText
    {
        private static readonly string[] _thaiDigit = { "ศูนย์", "หนึ่ง", "สอง", "สาม", "สี่", "ห้า", "หก", "เจ็ด", "แปด", "เก้า" };
        private static readonly string[] _thaiPlace = { "", "สิบ", "ร้อย", "พัน", "หมื่น", "แสน" };

        /// <summary>
        /// Thai baht text, rounded to the satang: 1234.50 is หนึ่งพันสองร้อยสามสิบสี่บาทห้าสิบสตางค์,
        /// 21 is ยี่สิบเอ็ดบาทถ้วน, 0.25 is ยี่สิบห้าสตางค์.
        /// </summary>
        public string _toText(decimal amount)
        {
            decimal __amount = Math.Round(Math.Abs(amount), 2, MidpointRounding.AwayFromZero);
            decimal __baht = decimal.Truncate(__amount);
            // Example: -1234.505 rounds to 1234.51, giving 1234 baht and 51 satang; with two
            // places left, the product is whole.
            int __satang = (int)((__amount - __baht) * 100m);
            StringBuilder __result = new StringBuilder();
            // Tested on the rounded value, so -0.001, which rounds to 0, gets no prefix.
            if (amount < 0 && __amount > 0)
            {
                __result.Append("ลบ");
            }
            // Baht words appear for whole baht or when there are no satang at all, so 0 gives
            // ศูนย์บาทถ้วน.
            if (__baht > 0 || __satang == 0)
            {
                __result.Append(__baht == 0 ? _thaiDigit[0] : _thaiNumber(__baht));
                __result.Append("บาท");
            }
            if (__satang == 0)
            {
                __result.Append("ถ้วน");
            }
            else
            {
                // Satang are 1 to 99, so one group call covers them; with hasHigher false, 1
                // satang reads หนึ่ง, while 21 still ends in เอ็ด.
                __result.Append(_thaiGroup(__satang, false));
                __result.Append("สตางค์");
            }
            return __result.ToString();
        }

        /// <summary>A whole number in Thai, millions counted by ล้าน.</summary>
        private static string _thaiNumber(decimal number)
        {
            if (number >= 1000000m)
            {
                decimal __high = decimal.Truncate(number / 1000000m);
                int __low = (int)(number - __high * 1000000m);
                // Example 2,000,001: high is 2 and low is 1, read with hasHigher set so its unit
                // is เอ็ด. High recurses, so a million millions repeats ล้าน, and a low of 0 adds
                // an empty group.
                return _thaiNumber(__high) + "ล้าน" + _thaiGroup(__low, true);
            }
            return _thaiGroup((int)number, false);
        }

        /// <summary>
        /// A number below a million. A 1 in the units is เอ็ด when a higher digit stands before it
        /// (11, 101, or the units of 1,000,001); a 2 in the tens is ยี่สิบ and a 1 there is สิบ.
        /// </summary>
        private static string _thaiGroup(int number, bool hasHigher)
        {
            StringBuilder __result = new StringBuilder();
            string __digits = number.ToString(CultureInfo.InvariantCulture);
            int __length = __digits.Length;
            for (int __index = 0; __index < __length; __index++)
            {
                int __digit = __digits[__index] - '0';
                // Place is the power of ten, 0 for units up to 5 for hundred-thousands, matching
                // _thaiPlace, so number must stay below a million.
                int __place = __length - __index - 1;
                // A zero digit writes nothing, not even its place word, so 105 reads as one
                // hundred then five.
                if (__digit == 0)
                {
                    continue;
                }
                if (__place == 1 && __digit == 1)
                {
                    __result.Append("สิบ");
                }
                else if (__place == 1 && __digit == 2)
                {
                    __result.Append("ยี่สิบ");
                }
                else if (__place == 0 && __digit == 1 && (number > 1 || hasHigher))
                {
                    __result.Append("เอ็ด");
                }
                else
                {
                    __result.Append(_thaiDigit[__digit]);
                    __result.Append(_thaiPlace[__place]);
                }
            }
            return __result.ToString();
        }

        private static readonly string[] _englishOnes = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        private static readonly string[] _englishTens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };
        private static readonly string[] _englishScale = { "", "Thousand", "Million", "Billion", "Trillion" };

        /// <summary>
        /// An amount given as text in English dollar words: "1234.5" is One Thousand Two Hundred
        /// Thirty Four Dollars And Fifty Cents; text that is no number counts as 0.
        /// </summary>
        public string _convertNumToDolla(string number)
        {
            decimal __amount;
            // Thousands commas are dropped and the text parsed with the invariant culture; text
            // that doesn't parse counts as 0, giving "Zero Dollars".
            if (!decimal.TryParse((number ?? "").Replace(",", "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out __amount))
            {
                __amount = 0;
            }
            // The sign is discarded, so "-5" reads the same as "5".
            __amount = Math.Round(Math.Abs(__amount), 2, MidpointRounding.AwayFromZero);
            decimal __dollar = decimal.Truncate(__amount);
            int __cent = (int)((__amount - __dollar) * 100m);
            // Only exactly 1 takes the singular; 0 reads "Zero Dollars".
            string __result = _englishNumber(__dollar) + (__dollar == 1 ? " Dollar" : " Dollars");
            if (__cent > 0)
            {
                __result += " And " + _englishNumber(__cent) + (__cent == 1 ? " Cent" : " Cents");
            }
            return __result;
        }

        private static string _englishNumber(decimal number)
        {
            if (number == 0)
            {
                return _englishOnes[0];
            }
            StringBuilder __result = new StringBuilder();
            int __scale = 0;
            // Each pass takes the lowest three digits and puts their words, with that group's
            // scale word, in front. Example 1,002,003: Three, Two Thousand, One Million. All-zero
            // groups add nothing. At most five passes, through Trillion.
            while (number > 0 && __scale < _englishScale.Length)
            {
                int __group = (int)(number % 1000m);
                number = decimal.Truncate(number / 1000m);
                if (__group > 0)
                {
                    string __words = _englishHundreds(__group) + (_englishScale[__scale].Length > 0 ? " " + _englishScale[__scale] : "");
                    __result.Insert(0, __result.Length > 0 ? __words + " " : __words);
                }
                __scale++;
            }
            return __result.ToString();
        }

        private static string _englishHundreds(int number)
        {
            StringBuilder __result = new StringBuilder();
            if (number >= 100)
            {
                __result.Append(_englishOnes[number / 100] + " Hundred");
                number %= 100;
            }
            if (number > 0)
            {
                if (__result.Length > 0)
                {
                    __result.Append(" ");
                }
                // Below 20 one word from _englishOnes; otherwise the tens word plus any unit.
                // Example 115: One Hundred Fifteen; 45: Forty Five.
                __result.Append(number < 20 ? _englishOnes[number] : _englishTens[number / 10] + (number % 10 > 0 ? " " + _englishOnes[number % 10] : ""));
            }
            return __result.ToString();
        }
    }
}

/*
 * Holds the data types for asset depreciation. _assetDepreciationValue pairs a date with a decimal
 * amount and a day count. _assetListType is one row with code, name and date strings and float
 * amounts. Two IComparer classes order these rows by their Date string: one sorts rows against
 * each other, the other compares a row with a bare string key for binary search. Dates are
 * compared as text, so order matches the calendar only if every Date string is written in a form
 * that sorts lexically.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;

namespace NorreRel
{
    public class _assetDepreciationValue
    {
        public DateTime _date;
        public decimal _value;
        /// <summary>
        /// Defaults to 1 so that values built with the two-argument constructor count as a single
        /// day.
        /// </summary>
        public int _days = 1;

        public _assetDepreciationValue(DateTime date, decimal value)
        {
            this._date = date;
            this._value = value;
        }

        public _assetDepreciationValue(DateTime date, decimal value, int days)
        {
            this._date = date;
            this._value = value;
            this._days = days;
        }

        public override string ToString()
        {
            // Produces "date:value", with both parts in the current culture's default format.
            return this._date.ToString() + ":" +this._value.ToString();
        }
    }

    public class _assetListType
    {
        private string _code;
        private string _name;
        private string _date;
        private float _result;
        private float _come;
        private float _valuego;
        /// <summary>
        /// No property exposes this field under its own name; it is reached through
        /// sumDepreciationValue. The parameterless and six-argument constructors leave it at 0.
        /// </summary>
        private float _sumValueBalance;

        public _assetListType()
        {
            this._code = "";
            this._name = "";
            this._date = "";
            this._result = 0;
            this._come = 0;
            this._valuego = 0;
        }

        public _assetListType(string code, string name, string date, float result, float come, float valuego)
        {
            this._code = code;
            this._name = name;
            this._date = date;
            this._result = result;
            this._come = come;
            this._valuego = valuego;
        }

        public _assetListType(string code, string name, string date, float result, float come, float valuego, float sumValue)
        {
            this._code = code;
            this._name = name;
            this._date = date;
            this._result = result;
            this._come = come;
            this._valuego = valuego;
            this._sumValueBalance = sumValue;
        }

        public string Code
        {
            set { this._code = value; }
            get { return this._code; }
        }

        public string Name
        {
            set { this._name = value; }
            get { return this._name; }
        }

        public string Date
        {
            set { this._date = value; }
            get { return this._date; }
        }

        public float Result
        {
            set { this._result = value; }
            get { return this._result; }
        }

        public float Come
        {
            set { this._come = value; }
            get { return this._come; }
        }

        public float ValueGo
        {
            set { this._valuego = value; }
            get { return this._valuego; }
        }

        public float sumDepreciationValue
        {
            set { this._sumValueBalance = value; }
            get { return this._sumValueBalance; }
        }
    }
    
    /// <summary>
    /// Sort comparer for lists of _assetListType. It compares Date strings through String.Compare
    /// with ignoreCase true, so it uses the current culture and treats letter case as equal.
    /// </summary>
    public class _dateCompareSort : System.Collections.IComparer{
        int System.Collections.IComparer.Compare(Object x, Object y){
            // Both arguments are cast with "as", so any item that is not an _assetListType becomes
            // null here.
            return String.Compare((x as _assetListType).Date, (y as _assetListType).Date, true);
        }
    }

    /// <summary>
    /// Comparer for binary search, such as ArrayList.BinarySearch with a string key. x is the
    /// stored row and y is the key, so y must be a string or the cast throws.
    /// </summary>
    public class _dateCompareSearch : System.Collections.IComparer{
        int System.Collections.IComparer.Compare(object x, object y) {
            // string.CompareTo uses the current culture and is case-sensitive, unlike the sort
            // comparer. The list should already be sorted in an order that agrees with it.
            return (x as _assetListType).Date.CompareTo((string)y);                
        }
    }
}

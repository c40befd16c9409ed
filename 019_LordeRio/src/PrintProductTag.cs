/*
 * Prints product labels: a ProductTag holds the data for one label, and PrintProductTag gathers
 * tags in a public list and prints them through a label-form printer chosen by form code and
 * printer name. Print makes one page per tag. For each text element on a page, the printer calls
 * back, and the callback swaps placeholder tokens for the fields of the tag at that page's index.
 * An empty list prints nothing.
 */
using System;
using System.Collections.Generic;

namespace LordeRio
{
    public class ProductTag
    {
        string _productCode;
        public string ProductCode
        {
            get { return _productCode; }
            set { _productCode = value; }
        }

        string _productName;
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }

        decimal _qty;
        public decimal Qty
        {
            get { return _qty; }
            set { _qty = value; }
        }

        string _lotNumber;
        public string LotNumber
        {
            get { return _lotNumber; }
            set { _lotNumber = value; }
        }

        DateTime _mfdDate;
        public DateTime MfdDate
        {
            get { return _mfdDate; }
            set { _mfdDate = value; }
        }

        DateTime _expireDate;
        public DateTime ExpireDate
        {
            get { return _expireDate; }
            set { _expireDate = value; }
        }

        string _unitCode;
        public string UnitCode
        {
            get { return _unitCode; }
            set { _unitCode = value; }
        }
    }

    public class PrintProductTag
    {
        string _formCode;
        string _printerName;

        /// <summary>
        /// Callers fill this before calling Print, and the list order is the page order, since page
        /// N reads ProductTagList[N].
        /// </summary>
        public List<ProductTag> ProductTagList = new List<ProductTag>();

        public PrintProductTag(string printerName, string formCode)
        {
            _printerName = printerName;
            _formCode = formCode;
        }

        public void Print(bool isPreview)
        {
            // With no tags, no printer is created and nothing is shown or printed, even in preview
            // mode.
            if (ProductTagList.Count > 0)
            {
                SMLReport._formReport._formDesignLabelPrint _designDocPrinter = new SMLReport._formReport._formDesignLabelPrint(_formCode, _printerName);
                // The page count matches the list length, so every page index passed to the
                // callback stays within the list.
                _designDocPrinter.PageCount = ProductTagList.Count;
                _designDocPrinter.GetDataVariableEvent += new SMLReport._formReport._formDesignLabelPrint.GetDataVariable((text, page) =>
                {
                    // A null text element yields an empty string instead of going through the
                    // replacements.
                    if (text == null)
                        return "";
                
                    // Qty uses "#,###.00", so 1234.5 prints as "1,234.50" and 0.5 as ".50", and
                    // both dates print as yyyy-MM-dd.
                    return text
                        .Replace("&item_code&", ProductTagList[page].ProductCode)
                        .Replace("&item_name&", ProductTagList[page].ProductName)
                        .Replace("&qty&", ProductTagList[page].Qty.ToString("#,###.00"))
                        .Replace("&lotnumber&", ProductTagList[page].LotNumber)
                        .Replace("&unit_code&", ProductTagList[page].UnitCode)
                        .Replace("&mfd&", MyLib._myGlobal._convertDateToString(ProductTagList[page].MfdDate, false, false, "yyyy-MM-dd"))
                        .Replace("&exp&", MyLib._myGlobal._convertDateToString(ProductTagList[page].ExpireDate, false, false, "yyyy-MM-dd"));
                });

                // isPreview is passed straight through, so one call covers both preview and real
                // printing.
                _designDocPrinter.Print(isPreview);
            }
        }
    }
}

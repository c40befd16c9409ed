/*
 * Holds the design of one statement cell or row and turns it into layout and display values. A
 * _financialContent acts as a row when its coluums list holds child cells, and as a cell
 * otherwise. calcActualWidth on a row splits the page width among its cells, and getText formats a
 * cell's text by its data type. The Font property is saved as fontName, fontSize and a
 * comma-separated fontStyle, which _financialDoc.getFontStyle parses back. A statmentCellFormula
 * points a cell at account or cell ranges and is edited in a property grid through
 * StatementConfigTypeConverter and ChartOfAccontSelectorEditor, which reads the formula's
 * accountList.
 */
using MyLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace VELRETEC.StatementDesign
{
    /// <summary>
    /// With opt-in serialization only members marked JsonProperty are saved, so actualWidth,
    /// fontText, ZeroSign and the computed properties exist only at run time.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class _financialContent
    {
        public _financialContent()
        {
            // A new cell always has a formula object, but ToString still checks for null because
            // the setter is public and JSON can assign null.
            this.formula = new statmentCellFormula();
        }

        /// <summary>
        /// Read by the parent row's calcActualWidth: "*" or any text containing '*' means
        /// automatic, "25%" means a share of the page width, and a plain number is a fixed width.
        /// Null also counts as automatic.
        /// </summary>
        [JsonProperty]
        public string width { get; set; }
        /// <summary>
        /// Written only by the parent row's calcActualWidth, which resets it to 0 on each run
        /// before assigning it.
        /// </summary>
        public float actualWidth { get; set; }
        [JsonProperty]
        public string text { get; set; }
        [JsonProperty]
        public ContentAlignment alignment { get; set; }
        [JsonProperty]
        public string fontName { get; set; }
        [JsonProperty]
        public float fontSize { get; set; }
        [JsonProperty]
        public string fontStyle { get; set; }
        /// <summary>
        /// Filled by the Font setter with FontConverter's string for the whole font. It is not
        /// serialized, so after loading from JSON it is null and the getter rebuilds the font from
        /// name, size and style.
        /// </summary>
        public string fontText { get; set; }
        [JsonProperty]
        public ContentDataType dataType { get; set; }
        [JsonProperty]
        public string dataFormat { get; set; }
        /// <summary>
        /// Shown by getText in place of a Number value of zero. Null or empty falls back to "-".
        /// </summary>
        public string ZeroSign { get; set; }
        public Font Font
        {
            get
            {
                // A null result means the cell has no font of its own. A name with size 0 also
                // counts as no font.
                if (fontName == null || fontName == "" || fontSize == 0)
                    return null;
                Font vfont;
                // The converter string wins when present because it keeps the whole description
                // the setter captured.
                if (fontText != null && fontText.Length > 0)
                {
                    FontConverter vfc = new FontConverter();
                    vfont = vfc.ConvertFromString(this.fontText) as Font;
                }
                else
                {
                    // fontStyle is text such as "Bold, Italic", turned into flags by getFontStyle.
                    // Null gives a regular font.
                    vfont = new Font(fontName, fontSize, _financialDoc.getFontStyle(fontStyle));
                }
                return vfont;
            }
            set
            {
                //เก็บข้อมูล Font ให้สามารเรียกมาสร้าง Font ได้ทันที
                FontConverter fc = new FontConverter();
                // Name and size are stored as well as fontText so the serialized fields can
                // rebuild the font once fontText is lost.
                fontText = fc.ConvertToString(value);
                fontName = value.Name;
                fontSize = value.Size;
                //เก็บ FontStyle
                StringBuilder sb = new StringBuilder();
                // The style names are joined with ", ", so a bold italic font gives "Bold,
                // Italic". This is the form getFontStyle splits on commas and trims.
                if (value.Bold == true)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append("Bold");
                }
                if (value.Italic == true)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append("Italic");
                }
                if (value.Underline == true)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append("Underline");
                }
                if (value.Strikeout == true)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append("Strikeout");
                }
                // If the new font has no styles, fontStyle is cleared, so the cell is rebuilt as
                // regular from the saved fields.
                if (sb.Length > 0)
                {
                    this.fontStyle = sb.ToString();
                }
                else
                {
                    this.fontStyle = null;
                }
            }
        }
        [TypeConverter(typeof(StatementConfigTypeConverter))]
        [JsonProperty]
        public statmentCellFormula formula { get; set; }
        [JsonProperty]
        public string border { get; set; }
        [JsonProperty]
        public List<_financialContent> coluums { get; set; }
        /// <summary>
        /// Only Center and Right have their own report alignment. Every other alignment value,
        /// including left and unset ones, maps to alLeft.
        /// </summary>
        public SMLReport._report._cellAlign getCellAlignment
        {
            get
            {
                if (this.alignment == ContentAlignment.Center)
                    return SMLReport._report._cellAlign.alCenter;
                if (this.alignment == ContentAlignment.Right)
                    return SMLReport._report._cellAlign.alRight;
                return SMLReport._report._cellAlign.alLeft;
            }
        }
        /// <summary>
        /// Sets actualWidth on each child of this row; a row with null coluums is left as it is.
        /// Example with pageWidth 500 and widths "20%", "100", null and "*": the percent gives 100
        /// and the fixed width 100, so remainWidth is 200. The two automatic cells then each get
        /// (500 - 200) / 2 = 150.
        /// </summary>
        public void calcActualWidth(float pageWidth)
        {
            if (this.coluums != null)
            {
                int autoColumn = 0;
                float remainWidth = 0;
                for (int i = 0; i < this.coluums.Count; i++)
                {
                    _financialContent vtemp = coluums[i];
                    vtemp.actualWidth = 0;
                    if (vtemp.width != null)
                    {
                        if (vtemp.width.Equals("*"))
                        {
                            autoColumn++;
                        }
                        else if (vtemp.width.EndsWith("%"))
                        {
                            // "12.5%" becomes 12.5 and then pageWidth / 100 * 12.5. float.Parse
                            // uses the current culture and throws FormatException on text it
                            // cannot read.
                            float ponearea = float.Parse(vtemp.width.Replace("%", ""));
                            float thisconWidth = (pageWidth / 100) * ponearea;
                            remainWidth += thisconWidth;
                            this.coluums[i].actualWidth = thisconWidth;
                        }
                        else if (vtemp.width.IndexOf('*') == -1)
                        {
                            float areaWidth = float.Parse(vtemp.width);
                            // A fixed width at least as wide as the page is not applied, so
                            // actualWidth stays 0 after this pass.
                            if (areaWidth < pageWidth)
                            {
                                remainWidth += areaWidth;
                                this.coluums[i].actualWidth = areaWidth;
                            }
                        }
                        else
                        {
                            autoColumn++;
                        }

                    }
                    else
                    {
                        autoColumn++;
                    }
                }
                // Any column still at 0 is filled here; widths are cleared at the start of each
                // run, so every call recomputes them.
                if (autoColumn > 0)
                {
                    for (int i = 0; i < this.coluums.Count; i++)
                    {
                        if (this.coluums[i].actualWidth == 0)
                        {
                            // Automatic columns share the leftover width equally.
                            this.coluums[i].actualWidth = (pageWidth - remainWidth) / autoColumn;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A null text gives "". Number cells are parsed and formatted, Date cells are reformatted
        /// only when dataFormat is set, and every other type returns the raw text.
        /// </summary>
        public string getText()
        {
            if (this.text != null)
            {
                switch (this.dataType)
                {
                    case ContentDataType.Number:
                        Decimal vvalue = MyLib._myGlobal._decimalPhase(this.text);
                        // A zero value is never formatted as a number; it always becomes ZeroSign
                        // or "-".
                        if (vvalue == 0)
                        {
                            if (this.ZeroSign != null && this.ZeroSign.Length > 0)
                            {
                                return this.ZeroSign;
                            }
                            else
                            {
                                return "-";
                            }
                        }
                        else
                        {
                            if (this.dataFormat != null && this.dataFormat.Length > 0)
                            {
                                return vvalue.ToString(this.dataFormat);
                            }
                            else
                            {
                                // The default pattern puts negatives in brackets: 1234.5 gives
                                // "1,234.50" and -1234.5 gives "(1,234.50)". Because of the
                                // leading '#', 0.5 gives ".50".
                                return vvalue.ToString("#,###.00;(#,###.00)");
                            }
                        }
                    case ContentDataType.Date:
                        if (this.dataFormat != null)
                        {
                            // The stored text is in the query date form, so it is converted to a
                            // DateTime first and then formatted with _myGlobal's culture.
                            return _myGlobal._convertDateFromQuery(this.text).ToString(this.dataFormat, _myGlobal._cultureInfo());
                        }
                        else
                        {
                            return this.text;
                        }
                    default:
                        return this.text;
                }
            }
            return "";
        }
        /// <summary>
        /// A found formula wins over text, so a cell that has both shows the formula, as produced
        /// by statmentCellFormula.ToString.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder vstr = new System.Text.StringBuilder();
            if (this.formula != null && this.formula.FoundFormula)
            {
                vstr.Append(this.formula.ToString());
            }
            else if (this.text != null && this.text.Length > 0)
            {
                vstr.Append(this.text);
            }
            return vstr.ToString();
        }
    }
    [JsonObject(MemberSerialization.OptIn)]
    public class statmentCellFormula
    {
        private AccountAmountType _amountType;
        /// <summary>
        /// Not serialized and hidden from the property grid. It must be assigned before the account
        /// editor opens, because the editor reads it through GetAccountList.
        /// </summary>
        [Browsable(false)]
        public ChartOfAccountData[] accountList;

        /// <summary>
        /// Edited in a modal dialog by ChartOfAccontSelectorEditor; the value is whatever that
        /// dialog's selection returns.
        /// </summary>
        [Editor(typeof(ChartOfAccontSelectorEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [JsonProperty]
        public string accountrange { get; set; }
        [Description("กำหนดประเภทมูลค่าของบัญชี")]
        [JsonProperty]
        public AccountAmountType AmountType
        {
            get
            {
                return this._amountType;
            }
            set
            {
                this._amountType = value;
            }
        }
        [JsonProperty]
        public int period { get; set; }
        [Description(("กำหนดให้ใช้ข้อมูลจาก Cell \n" +
        "รูปแบบ [(COLUMNTEXT)(ROWNUMBER)] ตัวอย่าง \n" +
        "[SHEET1!B5:B8] \n" +
        "[A3], ([A3]+[A5]), ([A1:A5]) \n" +
        "[@ACC:ACC,ACC] = ดึงข้อมูลจากผังบัญชีมาแทน"))]
        [JsonProperty]
        public string cellrange { get; set; }
        /// <summary>
        /// True when either range has text. An empty string counts as not set.
        /// </summary>
        [Browsable(false)]
        public bool FoundFormula
        {
            get
            {
                if (this.accountrange != null && this.accountrange.Length > 0)
                    return true;
                if (this.cellrange != null && this.cellrange.Length > 0)
                    return true;

                return false;
            }
        }

        public ChartOfAccountData[] GetAccountList()
        {
            return this.accountList;
        }
        /// <summary>
        /// With period 3 and cellrange "[A3]" this returns "P3:[A3]". With period 0 it returns
        /// "[A3]". With neither range set, object.ToString returns the type's full name.
        /// </summary>
        public override string ToString()
        {
            string preiodText = this.period > 0 ? "P" + this.period.ToString() + ":" : "";
            // An empty accountrange is ignored here, as in FoundFormula, so cellrange is used.
            if (this.accountrange != null && this.accountrange.Length > 0)
            {
                return preiodText + this.accountrange.ToString();
            }
            else if (this.cellrange != null)
            {
                return preiodText + this.cellrange;
            }
            return base.ToString();
        }
    }
    /// <summary>
    /// Lets the property grid expand a cell's formula into its sub-properties. The descriptors
    /// always come from the statmentCellFormula type, whatever value is passed.
    /// </summary>
    public class StatementConfigTypeConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(typeof(statmentCellFormula));
        }
    }
    public class ChartOfAccontSelectorEditor : System.Drawing.Design.UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService)) as System.Windows.Forms.Design.IWindowsFormsEditorService;
            ChartOfAccountData[] vac = null;
            // When several objects are selected, the grid passes them as an object array, and the
            // account list of the first one is used.
            if (context.Instance.GetType().IsArray)
            {
                vac = ((statmentCellFormula)((object[])context.Instance)[0]).GetAccountList();
            }
            else
            {
                vac = ((statmentCellFormula)context.Instance).GetAccountList();
            }
            using (SelecteAccountRangeEditorForm form = new SelecteAccountRangeEditorForm(vac))
            {
                // Any result other than OK returns the original value unchanged. The using block
                // disposes the form on both paths.
                if (edSvc.ShowDialog(form) == DialogResult.OK)
                {
                    return form._selectList();
                }
            }
            return value;
        }

    }

}

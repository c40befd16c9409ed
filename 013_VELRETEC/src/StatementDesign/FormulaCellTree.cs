/*
 * Builds a tree of spreadsheet-style cell references for a financial statement design and resolves
 * it into decimal amounts, and also provides two WinForms views of the statement contents.
 * FormulaNodeExtract parses a node's formula with four reference patterns, asks FindContentCell
 * for the referenced cells, adds them as child nodes and recurses into them. FindContentCell
 * always climbs to the root, which resolves cells through its _doc or, failing that, through the
 * getCellContentEventArgs event. CellFormulaAmount reads the result back: it sums the children for
 * a bare reference and returns Amount when the formula had arithmetic. _gridDetailData shows
 * contents as grid rows, and StatementOutlineTree shows them as a row/column outline whose clicks
 * report the cell through an event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


using System.Text.RegularExpressions;

namespace VELRETEC.StatementDesign
{
    public class FormulaCellResult
    {
        public decimal amount { get; set; }

        public bool foundFormula { get; set; }
    }

    public class FormulaCellTree : TreeNode
    {
        /// <summary>
        /// Fallback resolver that the root node raises when it has no document with
        /// chart-of-account data; for a single cell it receives an empty columnTo and rowTo 0.
        /// </summary>
        public delegate FormulaCellTree[] GetCellContentRange(int sheet, string columnFrom, int rowFrom, string columnTo, int rowTo);
        public event GetCellContentRange getCellContentEventArgs;

        /// <summary>
        /// Reference text this node was created for, shared by every cell of the same range;
        /// FormulaNodeExtract compares it with each reference found to skip a self-reference, and
        /// the parent's substitution looks children up by it.
        /// </summary>
        public string CellFormulaName { get; set; }
        public int SheetId { get; set; }
        public string ColumnName { get; set; }
        public int ColumnNumber { get; set; }
        public int Row { get; set; }
        /// <summary>
        /// Value of a plain cell, or the result of evaluating an arithmetic formula; it is set to 0
        /// when evaluation fails.
        /// </summary>
        public decimal Amount { get; set; }
        public decimal NodeAmount { get; set; }
        public string CellFormula { get; set; }

        /// <summary>
        /// Starts as a copy of CellFormula and has each matched reference cut out as
        /// FormulaNodeExtract handles it, so the later patterns do not see it again.
        /// </summary>
        public string CellFormulaProcess { get; set; }

        public int OriginalRow { get; set; }

        public int OriginalColumnNumber { get; set; }

        /// <summary>
        /// Used only by the root to resolve references; child nodes are created without it and
        /// reach it through their Parent chain.
        /// </summary>
        public _financialDoc _doc { get; set; }

        /// <summary>
        /// With children and no +, -, * or / in CellFormula, it sums the children recursively, e.g.
        /// a range whose three cells hold 1, 2 and 3 gives 6; otherwise it returns Amount, set by
        /// FormulaNodeExtract for arithmetic or by FindContentCell for plain cells, so read it
        /// after extraction.
        /// </summary>
        public decimal CellFormulaAmount
        {
            get
            {
                decimal incomeAmount = 0M;

                if (this.Nodes.Count > 0 && this.CellFormula.IndexOf("+") == -1 && this.CellFormula.IndexOf("-") == -1 && this.CellFormula.IndexOf("*") == -1 && this.CellFormula.IndexOf("/") == -1)
                {
                    foreach (FormulaCellTree child in this.Nodes)
                    {
                        incomeAmount += child.CellFormulaAmount;
                    }
                }
                else
                {
                    incomeAmount += this.Amount;
                }

                return incomeAmount;
            }
        }

        public FormulaCellTree()
        {
            
        }

        /// <summary>
        /// Both formula fields start equal; only CellFormulaProcess is consumed during extraction.
        /// </summary>
        public FormulaCellTree(string formula)
        {
            this.CellFormula = formula;
            this.CellFormulaProcess = formula;
        }

        /// <summary>
        /// True when the content holds a formula whose cell-range text matches any of the four
        /// reference patterns, so it must be expanded into further nodes instead of read as a
        /// value.
        /// </summary>
        public bool FoundCellFormulaContext(_financialContent context)
        {
            if (context.formula != null && context.formula.FoundFormula == true
                    && context.formula.cellrange != null && context.formula.cellrange.Length > 0)
            {
                if (
                    _glFinanceReport.regexFormulaSumWithSheet.IsMatch(context.formula.cellrange)
                    || _glFinanceReport.regexFormulaWithSheet.IsMatch(context.formula.cellrange)
                    || _glFinanceReport.regexGetCellSumRange.IsMatch(context.formula.cellrange)
                    || _glFinanceReport.regexFormulaWithOutSheet.IsMatch(context.formula.cellrange)
                    )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the patterns in a fixed order (sheet range, sheet cell, range on own sheet, cell on
        /// own sheet), adds the cells found for each reference as children, recurses into them, and
        /// evaluates arithmetic formulas with the children's amounts substituted. Does nothing when
        /// CellFormulaProcess is null, as it is for nodes built for plain values.
        /// </summary>
        public void FormulaNodeExtract()
        {
            if (this.CellFormulaProcess != null)
            {
                // Kept whole for the operator check and the substitution below, since
                // CellFormulaProcess shrinks as references are consumed.
                string cellFormulaOriginal = this.CellFormulaProcess;

                if (_glFinanceReport.regexFormulaSumWithSheet.IsMatch(this.CellFormulaProcess))
                {
                    foreach (Match match in _glFinanceReport.regexFormulaSumWithSheet.Matches(this.CellFormulaProcess))
                    {
                        // Group 0 is the full reference text; groups 2 to 6 give sheet, start
                        // column, start row, end column and end row.
                        string cellFormulaName = match.Groups[0].ToString();

                        string sheetFrom = match.Groups[2].Value.ToString();
                        string columnFrom = match.Groups[3].Value.ToString();
                        string rowFrom = match.Groups[4].Value.ToString();

                        string columnTo = match.Groups[5].Value.ToString();
                        string rowTo = match.Groups[6].Value.ToString();


                        int intSheetFrom = MyLib._myGlobal._intPhase(sheetFrom);
                        int intRowFrom = MyLib._myGlobal._intPhase(rowFrom);
                        int intRowTo = MyLib._myGlobal._intPhase(rowTo);

                        // A reference equal to this node's own name on its own sheet is skipped so
                        // the node is not expanded into itself; a null name never matches.
                        if (this.SheetId != intSheetFrom || this.CellFormulaName == null || (!this.CellFormulaName.Equals(cellFormulaName)))
                        {
                            FormulaCellTree[] contents = this.FindContentCell(cellFormulaName, intSheetFrom, columnFrom, intRowFrom, columnTo, intRowTo);
                            if (contents != null)
                            {
                                this.Nodes.AddRange(contents);
                            }
                        }

                        // The reference is removed even when skipped, so the sheetless patterns
                        // below cannot match it again.
                        this.CellFormulaProcess = this.CellFormulaProcess.Replace(cellFormulaName, "");
                    }
                }

                if (_glFinanceReport.regexFormulaWithSheet.IsMatch(this.CellFormulaProcess))
                {
                    foreach (Match match in _glFinanceReport.regexFormulaWithSheet.Matches(this.CellFormulaProcess))
                    {
                        string cellFormulaName = match.Groups[0].ToString();

                        string sheetFrom = match.Groups[2].Value.ToString();
                        string columnFrom = match.Groups[3].Value.ToString();
                        string rowFrom = match.Groups[4].Value.ToString();

                        int intSheetFrom = MyLib._myGlobal._intPhase(sheetFrom);
                        int intRowFrom = MyLib._myGlobal._intPhase(rowFrom);
                        
                        /* เช็คการอ้างอิงตัวเอง */
                        if (this.SheetId != intSheetFrom || this.CellFormulaName == null || (!this.CellFormulaName.Equals(cellFormulaName)))
                        {
                            // A single cell is passed as an empty end column and end row 0.
                            FormulaCellTree[] contents = this.FindContentCell(cellFormulaName, intSheetFrom, columnFrom, intRowFrom, "", 0);
                            if (contents != null)
                            {
                                this.Nodes.AddRange(contents);
                            }
                        }

                        this.CellFormulaProcess = this.CellFormulaProcess.Replace(cellFormulaName, "");
                    }
                }

                if (_glFinanceReport.regexGetCellSumRange.IsMatch(this.CellFormulaProcess))
                {
                    foreach (Match match in _glFinanceReport.regexGetCellSumRange.Matches(this.CellFormulaProcess))
                    {
                        string cellFormulaName = match.Groups[0].ToString();

                        // With no sheet group, groups 1 to 4 give the range bounds and the node's
                        // own sheet is used, or sheet 1 when SheetId is 0 or negative.
                        string columnFrom = match.Groups[1].Value.ToString();
                        string rowFrom = match.Groups[2].Value.ToString();
                        string columnTo = match.Groups[3].Value.ToString();

                        string rowTo = match.Groups[4].Value.ToString();

                        int intRowFrom = MyLib._myGlobal._intPhase(rowFrom);
                        int intRowTo = MyLib._myGlobal._intPhase(rowTo);

                        int useSheet = this.SheetId > 0 ? this.SheetId : 1;

                        // Only the name is compared, since this reference carries no sheet of its
                        // own.
                        if (this.CellFormulaName == null || (!this.CellFormulaName.Equals(cellFormulaName)))
                        {
                            FormulaCellTree[] contents = this.FindContentCell(cellFormulaName, useSheet, columnFrom, intRowFrom, columnTo, intRowTo);
                            if (contents != null)
                            {
                                this.Nodes.AddRange(contents);
                            }
                        }

                        this.CellFormulaProcess = this.CellFormulaProcess.Replace(cellFormulaName, "");
                    }
                }

                if (_glFinanceReport.regexFormulaWithOutSheet.IsMatch(this.CellFormulaProcess))
                {
                    foreach (Match match in _glFinanceReport.regexFormulaWithOutSheet.Matches(this.CellFormulaProcess))
                    {
                        string cellFormulaName = match.Groups[0].ToString();

                        string columnFrom = match.Groups[1].Value.ToString();
                        string rowFrom = match.Groups[2].Value.ToString();

                        int intRowFrom = MyLib._myGlobal._intPhase(rowFrom);
                        int useSheet = this.SheetId > 0 ? this.SheetId : 1;

                        if (this.CellFormulaName == null || (!this.CellFormulaName.Equals(cellFormulaName)))
                        {
                            FormulaCellTree[] contents = this.FindContentCell(cellFormulaName, useSheet, columnFrom, intRowFrom, "", 0);
                            if (contents != null)
                            {
                                this.Nodes.AddRange(contents);
                            }
                        }

                        this.CellFormulaProcess = this.CellFormulaProcess.Replace(cellFormulaName, "");
                    }
                }

                // The children were added to Nodes already, so their Parent is set and their own
                // FindContentCell calls reach the root.
                if (this.Nodes.Count > 0)
                {
                    // Children are resolved first so their CellFormulaAmount is final before it is
                    // substituted below.
                    foreach (FormulaCellTree c in this.Nodes)
                    {
                        c.FormulaNodeExtract();
                    }

                    /* ถ้าเป็นสูตร วาดค่าแทนเพื่อหาค่าฟังก์ชั่น */
                    if (cellFormulaOriginal.IndexOf("+") != -1 ||
                        cellFormulaOriginal.IndexOf("-") != -1 ||
                        cellFormulaOriginal.IndexOf("*") != -1 ||
                        cellFormulaOriginal.IndexOf("/") != -1)
                    {
                        foreach (FormulaCellTree c in this.Nodes)
                        {
                            // Each child's reference text is replaced by its amount, e.g. "A1+B2"
                            // with 10 and 5 becomes "10+5" and evaluates to 15. A range child
                            // shares its name with the other cells of that range, so the amounts
                            // of all children with that name are summed.
                            cellFormulaOriginal = cellFormulaOriginal.Replace(c.CellFormulaName, this.Nodes.Cast<FormulaCellTree>().Where(n => n.CellFormulaName == c.CellFormulaName).Sum(n => n.CellFormulaAmount).ToString());
                        }

                        // If evaluation throws, the failure is written to the console with
                        // ToString and the substituted text, and Amount becomes 0.
                        decimal totalAmount = 0M;
                        try
                        {
                            totalAmount = (decimal)((new Evaluant.Calculator.Expression(cellFormulaOriginal)).Evaluate());
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Failed on " + this.ToString() + " : " + cellFormulaOriginal + "\n" + ex.StackTrace);
                        }

                        this.Amount = totalAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Climbs to the root, which returns an empty string, so every node yields "".
        /// </summary>
        public string GetCellContent()
        {
            if (this.Parent != null)
            {
                return ((FormulaCellTree)this.Parent).GetCellContent();
            }

            return "";
        }

        /// <summary>
        /// Non-root nodes pass the call up, so only the root does the work: with a document holding
        /// chart-of-account data it turns every content in the range into a node named
        /// FormulaCellName on the given sheet; otherwise it asks the event handler, or returns null
        /// if none is attached, and the caller then adds nothing.
        /// </summary>
        public FormulaCellTree[] FindContentCell(string FormulaCellName, int sheet, string columnFrom, int rowFrom, string columnTo, int rowTo)
        {
            if (this.Parent != null)
            {
                return ((FormulaCellTree)this.Parent).FindContentCell(FormulaCellName, sheet, columnFrom, rowFrom, columnTo, rowTo);
            }

            if (this._doc != null && this._doc.chartOfAccountDatas != null)
            {
                List<FormulaCellTree> cellResults = new List<FormulaCellTree>();

                _financialContent[] foundedContents = this._doc.getCellRange(sheet, columnFrom, rowFrom, columnTo, rowTo);

                // Each content becomes one node: a formula with a cell reference keeps that
                // formula for later expansion, a formula with an account range gets that range's
                // sum for its period and amount type, and anything else has its text parsed as a
                // decimal.
                foreach (_financialContent c in foundedContents)
                {
                    if (FoundCellFormulaContext(c))
                    {
                        FormulaCellTree cellResult = new FormulaCellTree(c.formula.cellrange);

                        cellResult.SheetId = sheet;
                        cellResult.CellFormulaName = FormulaCellName;

                        cellResults.Add(cellResult);
                    }
                    else if (c.formula != null && c.formula.FoundFormula == true && c.formula.accountrange.Length > 0)
                    {
                        FormulaCellTree cellResult = new FormulaCellTree();

                        cellResult.CellFormulaName = FormulaCellName;
                        cellResult.SheetId = sheet;

                        /* กรณีเป็นการรวมค่าหาค่า */
                        cellResult.Amount = this._doc.chartOfAccountDatas._sumRange(c.formula.accountrange, c.formula.period, c.formula.AmountType);

                        cellResults.Add(cellResult);
                    }
                    else
                    {
                        FormulaCellTree cellResult = new FormulaCellTree();

                        cellResult.CellFormulaName = FormulaCellName;
                        cellResult.SheetId = sheet;

                        cellResult.Amount = MyLib._myGlobal._decimalPhase(c.text);

                        cellResults.Add(cellResult);
                    }
                }
                return cellResults.ToArray();
            }

            if (this.getCellContentEventArgs != null)
            {
                // Nodes from the handler are returned as they come; their name and sheet are not
                // set here.
                return this.getCellContentEventArgs(sheet, columnFrom, rowFrom, columnTo, rowTo);
            }

            return null;
        }

        /// <summary>
        /// Used in the evaluation failure log, e.g. sheet 1, row 4, column 2 and formula A1+B2 give
        /// "SHEET:1[4,2]A1+B2 ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("SHEET:{0}[{1},{2}]{3} ", this.SheetId, this.Row, this.ColumnNumber, this.CellFormula);
        }
    }

    /// <summary>
    /// Read-only grid showing one row per content, starting with a single column "A", with column
    /// widths kept as percentages.
    /// </summary>
    public class _gridDetailData : MyLib._myGrid
    {

        public _gridDetailData()
            : base()
        {
            this._isEdit = false;

            this._addColumn("A", 1, 20, 20);

            this._width_by_persent = true;
        }

        /// <summary>
        /// The new column is named by ExcelColumnFromNumber from the current count plus one.
        /// Existing rows get an empty cell inserted at the new column's index, which keeps it ahead
        /// of the trailing boolean each row ends with; nothing is inserted when there are no
        /// columns yet.
        /// </summary>
        public void _addDataColumn()
        {
            String nextColumn = _financialDoc.ExcelColumnFromNumber(this._columnList.Count + 1);

            if (this._columnList.Count != 0)
            {
                for (int i = 0; i < this._rowData.Count; i++)
                {
                    ((System.Collections.ArrayList)this._rowData[i]).Insert(this._columnList.Count, "");
                }
            }

            this._addColumn(nextColumn, 1, 20, 20);

            this._calcPersentWidthToScatter();

            this.Invalidate();
        }

        /// <summary>
        /// Replaces all rows; columns are added up to maxColumn but never removed. Sub-columns fill
        /// one cell per grid column, padded with empty strings, while a content without them puts
        /// its text in the first cell. Every row ends with false, e.g. three grid columns and two
        /// sub-columns give [c0, c1, "", false].
        /// </summary>
        public void LoadFinanceDoc(int maxColumn, _financialContent[] contents)
        {
            this._rowData.Clear();

            if (maxColumn > this._columnList.Count)
            {
                int countMissingColumn = maxColumn - this._columnList.Count;

                for (int i = 0; i < countMissingColumn; i++)
                {
                    this._addDataColumn();
                }
            }

            foreach (_financialContent content in contents)
            {
                System.Collections.ArrayList newRow = new System.Collections.ArrayList();

                if (content.coluums != null && content.coluums.Count > 0)
                {
                    for (int i = 0; i < this._columnList.Count; i++)
                    {
                        if (i < content.coluums.Count)
                        {
                            newRow.Add(content.coluums[i].ToString());
                        }
                        else
                        {
                            newRow.Add("");
                        }
                    }
                }
                else
                {
                    newRow.Add(content.text);

                    for (int i = 1; i < this._columnList.Count; i++)
                    {
                        newRow.Add("");
                    }

                }
                newRow.Add(false);
                this._rowData.Add(newRow);
            }

            this.Invalidate();
        }


        /// <summary>
        /// Sizes the grid by the sheet's maxColumn before loading its contents.
        /// </summary>
        public void LoadFinanceDesignSheet(contentSheet sheet)
        {
            int maxColumn = sheet.maxColumn();
            LoadFinanceDoc(maxColumn, sheet.contents.ToArray());
        }
        /// <summary>
        /// The new content gets one empty sub-content per current grid column, matching the grid's
        /// width.
        /// </summary>
        public _financialContent newContent()
        {
            _financialContent newc = new _financialContent();
            newc.coluums = new List<_financialContent>();

            for (int i = 0; i < this._columnList.Count; i++)
            {
                newc.coluums.Add(new _financialContent());
            }
            return newc;
        }
    }

    /// <summary>
    /// Top-level nodes are named "ROW:n" and their children "&lt;column&gt;:n"; a click parses
    /// these names back into a row and column raised through onSelectedNodeEventArgs.
    /// </summary>
    public class StatementOutlineTree : System.Windows.Forms.TreeView
    {
        public delegate void _selectedNodeDelegate(int row, int col);
        public event _selectedNodeDelegate onSelectedNodeEventArgs;

        public StatementOutlineTree()
            : base()
        {
            this.NodeMouseClick += new TreeNodeMouseClickEventHandler(StatementOutlineTree_NodeMouseClick);
        }

        /// <summary>
        /// A top-level click gives its row with column -1, and a top-level node not named "ROW:"
        /// leaves row 0. A child click takes the row from its parent's name and the column from the
        /// text before ':', e.g. parent "ROW:3" and child "B:3" give row 3 and
        /// NumberFromExcelColumn("B").
        /// </summary>
        void StatementOutlineTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            string nameKey = e.Node.ToString();

            int row = 0;
            int col = -1;

            if (e.Node.Parent == null)
            {
                /* กรณีคลิกแถว */
                if (e.Node.Name.StartsWith("ROW:"))
                {
                    row = MyLib._myGlobal._intPhase(e.Node.Name.Replace("ROW:", ""));
                }
            }
            else
            {
                row = MyLib._myGlobal._intPhase(e.Node.Parent.Name.Replace("ROW:", ""));
                col = _financialDoc.NumberFromExcelColumn(e.Node.Name.Split(':')[0]);
            }

            if (this.onSelectedNodeEventArgs != null)
            {
                this.onSelectedNodeEventArgs(row, col);
            }
        }

        /// <summary>
        /// Rows are numbered from 0 in list order; a content with sub-columns gets one child per
        /// sub-column named from ExcelColumnFromNumber(i) with i from 0, otherwise a single child
        /// "A:n" holding its text. All nodes are expanded afterwards.
        /// </summary>
        public void LoadFinanceStatementDoc(List<_financialContent> contents)
        {
            this.Nodes.Clear();

            int row = 0;

            foreach (_financialContent content in contents)
            {
                string rowName = "ROW:" + row.ToString();

                TreeNode treeNode = new TreeNode();
                treeNode.Name = rowName;
                treeNode.Text = "Row";

                if (content.coluums != null && content.coluums.Count > 0)
                {
                    for (int i = 0; i < content.coluums.Count; i++)
                    {
                        string columnName = _financialDoc.ExcelColumnFromNumber(i) + ":" + row.ToString();

                        TreeNode subTree = new TreeNode();
                        subTree.Name = columnName;

                        subTree.Text = content.coluums[i].text;

                        treeNode.Nodes.Add(subTree);
                    }
                }
                else
                {
                    string columnName = "A:" + row.ToString();

                    TreeNode subTree = new TreeNode();
                    subTree.Name = columnName;
                    subTree.Text = content.text;

                    treeNode.Nodes.Add(subTree);
                }

                this.Nodes.Add(treeNode);
                row++;
            }

            this.ExpandAll();
        }



    }
}

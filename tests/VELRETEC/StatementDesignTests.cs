using System;
using System.Windows.Forms;
using global::VELRETEC.StatementDesign;
using Xunit;

namespace Tests.VELRETEC
{
    /// <summary>The statement designer's sheet (J5): rows pasted from the clipboard, column names.</summary>
    public class StatementDesignTests
    {
        /// <summary>A sheet shown in the form, with the text pasted from the clipboard.</summary>
        static _statementSheetDesign Pasted(Form form, string text)
        {
            _statementSheetDesign sheet = new _statementSheetDesign();
            form.Controls.Add(sheet);
            form.Show();
            Application.DoEvents();
            Clipboard.SetText(text);
            Screen.Call(sheet, "_pasteClipboardButton_Click", null, EventArgs.Empty);
            return sheet;
        }
        [Fact]
        public void PastedLinesBecomeRowsOfCellsOrTextRows()
        {
            using (Form form = new Form())
            {
                _statementSheetDesign sheet = Pasted(form, "A\tB\nTitle");
                contentSheet content = sheet.ContentSheet;
                Assert.Equal(2, content.contents.Count);
                Assert.Equal(2, content.contents[0].coluums.Count);
                Assert.Equal("A", content.contents[0].coluums[0].text);
                Assert.Equal("*", content.contents[0].coluums[1].width);
                Assert.Equal("Title", content.contents[1].text);
            }
            Assert.Equal("AA", _financialDoc.ExcelColumnFromNumber(27));
            Assert.Equal(28, _financialDoc.NumberFromExcelColumn("AB"));
        }

        [Fact]
        public void CellsAndColumnsAreRemovedAndInsertedInStepWithTheGrid()
        {
            using (Form form = new Form())
            {
                _statementSheetDesign sheet = Pasted(form, "A\tB\tC\nTitle\nD\tE");
                contentSheet content = sheet.ContentSheet;
                global::MyLib._myGrid grid = Screen.Field<global::MyLib._myGrid>(sheet, "_gridDetailData");
                DataGridView view = Screen.Field<DataGridView>(grid, "_dgv");

                // Two cells of a row removed at once: B and C go, A stays.
                view.ClearSelection();
                view.Rows[0].Cells[1].Selected = true;
                view.Rows[0].Cells[2].Selected = true;
                Screen.Call(sheet, "_removeCellButton_Click", null, EventArgs.Empty);
                Assert.Equal("A", string.Join("|", content.contents[0].coluums.ConvertAll(c => c.text)));

                // A column inserted before the first: the title row, without cells, is left as it is.
                view.CurrentCell = view.Rows[2].Cells[0];
                Screen.Call(sheet, "_insertColumnButton_Click", null, EventArgs.Empty);
                Assert.Equal(3, content.contents[2].coluums.Count);
                Assert.Null(content.contents[1].coluums);

                // Removing the first cell of the title row removes the row from the sheet and the grid.
                view.ClearSelection();
                view.Rows[1].Cells[0].Selected = true;
                Screen.Call(sheet, "_removeCellButton_Click", null, EventArgs.Empty);
                Assert.Equal(2, content.contents.Count);
                Assert.Equal(content.contents.Count, grid._rowData.Count);
                Assert.Equal("D", grid._cellGet(1, 1).ToString());
            }
        }
    }
}

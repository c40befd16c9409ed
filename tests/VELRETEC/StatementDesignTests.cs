using System;
using System.Windows.Forms;
using global::VELRETEC.StatementDesign;
using Xunit;

namespace Tests.VELRETEC
{
    /// <summary>The statement designer's sheet (J5): rows pasted from the clipboard, column names.</summary>
    public class StatementDesignTests
    {
        [Fact]
        public void PastedLinesBecomeRowsOfCellsOrTextRows()
        {
            using (Form form = new Form())
            {
                _statementSheetDesign sheet = new _statementSheetDesign();
                form.Controls.Add(sheet);
                form.Show();
                Application.DoEvents();
                // A tab splits a line into cells and a newline splits rows. A line with no tab
                // becomes a text row rather than a row of cells.
                Clipboard.SetText("A\tB\nTitle");
                Screen.Call(sheet, "_pasteClipboardButton_Click", null, EventArgs.Empty);
                contentSheet content = sheet.ContentSheet;
                Assert.Equal(2, content.contents.Count);
                Assert.Equal(2, content.contents[0].coluums.Count);
                Assert.Equal("A", content.contents[0].coluums[0].text);
                // Pasted cells get the "*" width.
                Assert.Equal("*", content.contents[0].coluums[1].width);
                Assert.Equal("Title", content.contents[1].text);
            }
            // Column letters count from A = 1: 27 is AA and AB is 28.
            Assert.Equal("AA", _financialDoc.ExcelColumnFromNumber(27));
            Assert.Equal(28, _financialDoc.NumberFromExcelColumn("AB"));
        }
    }
}

/*
 * Stores a label form in a fresh database's form_design table and prints two pages of it through
 * _formDesignLabelPrint into a preview controller. Each page's label, field and barcode image text
 * is passed to GetDataVariableEvent, whose handler swaps the tags for that page's values and
 * records each call. The test then checks the page count and size, the order of calls, that
 * barcode bars are drawn, and that an unknown form code gives no paper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Npgsql;
using SMLReport._formReport;
using Xunit;

namespace Tests.Report
{
    public class FormDesignLabelPrintTests
    {
        [Fact]
        public void ALabelFormPrintsOnePagePerTagWithItsValues()
        {
            string database = TestDb.Create("t_rep_form");
            try
            {
                using (NpgsqlConnection connection = new NpgsqlConnection(new global::MyLib._myFrameWork()._connectionString(database)))
                {
                    connection.Open();
                    using (NpgsqlCommand command = new NpgsqlCommand("insert into form_design (code, name_1, form_xml) values (@code, @name, @xml)", connection))
                    {
                        command.Parameters.AddWithValue("code", "TAG");
                        command.Parameters.AddWithValue("name", "product tag");
                        // The XML escapes the ampersands, so the handler receives the tags as
                        // &item_code&, &qty& and &barcode&.
                        command.Parameters.AddWithValue("xml",
                            "<form width=\"300\" height=\"150\">" +
                            "<label x=\"10\" y=\"10\" width=\"280\" height=\"25\" size=\"12\" bold=\"1\">&amp;item_code&amp;</label>" +
                            "<field x=\"10\" y=\"40\" width=\"280\" height=\"25\" type=\"Decimal\" format=\"#,##0.00\">&amp;qty&amp;</field>" +
                            "<image x=\"10\" y=\"70\" width=\"200\" height=\"60\" barcode=\"EAN13\">&amp;barcode&amp;</image>" +
                            "</form>");
                        command.ExecuteNonQuery();
                    }
                }
                string[] codes = { "A-001", "B-002" };
                string[] barcodes = { "8850999320014", "8850999320021" };
                List<string> asked = new List<string>();

                _formDesignLabelPrint printer = new _formDesignLabelPrint("TAG", "erp_file");
                // Page numbers passed to the handler run from 0 to PageCount - 1, which index
                // codes and barcodes.
                printer.PageCount = 2;
                printer.GetDataVariableEvent += new _formDesignLabelPrint.GetDataVariable((text, page) =>
                {
                    asked.Add(page + ":" + text);
                    return text.Replace("&item_code&", codes[page]).Replace("&qty&", (1234.5m * (page + 1)).ToString()).Replace("&barcode&", barcodes[page]);
                });
                PreviewPrintController controller = new PreviewPrintController();
                printer._printController = controller;
                printer.Print(false);

                PreviewPageInfo[] sheets = controller.GetPreviewPageInfo();
                Assert.Equal(2, sheets.Length);
                // The sheet size equals the form's width and height attributes.
                Assert.Equal(new Size(300, 150), sheets[0].PhysicalSize);
                // Calls come page by page, in the order the elements appear in the form: label,
                // field, image.
                Assert.Equal(new[] { "0:&item_code&", "0:&qty&", "0:&barcode&", "1:&item_code&", "1:&qty&", "1:&barcode&" }, asked);
                Bitmap sheet = (Bitmap)sheets[1].Image;
                int barcodeDark = 0;
                for (int x = 0; x < sheet.Width; x++)
                {
                    // The scan line sits 100 of 150 units down, inside the image that spans 70 to
                    // 130, and a red value under 100 counts as a dark bar pixel.
                    Color c = sheet.GetPixel(x, sheet.Height * 100 / 150);
                    if (c.R < 100)
                    {
                        barcodeDark++;
                    }
                }
                Assert.True(barcodeDark > 20, "barcode bars " + barcodeDark);

                // A form code that is not there prints nothing.
                Assert.Null(new _formDesignLabelPrint("NONE", "erp_file")._paper);
            }
            finally
            {
                TestDb.Drop(database);
            }
        }
    }
}

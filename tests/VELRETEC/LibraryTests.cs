/*
 * Checks the GL document-format templates that _glData builds in code and the one it imports from
 * a file. getDocFormat is expected to give a format code and action lines for two inventory
 * transaction types, and null for a sale type. importDocFormatTemplate reads gl_doc_format.json
 * from the current directory and throws FileNotFoundException when it is absent. _sides turns line
 * codes into the debit or credit side of each template line.
 */
using System;
using System.IO;
using System.Linq;
using global::VELRETEC._data;
using Xunit;

namespace Tests.VELRETEC
{
    /// <summary>The GL document-format templates (J18, a library call of part 013).</summary>
    public class LibraryTests
    {
        [Fact]
        public void TheFinishedGoodsTemplateDebitsStockAndCreditsWorkInProgress()
        {
            // This transaction type yields code "IF" with exactly two action lines, one for each
            // side of the entry.
            _g._docFormatClass format = new _glData().getDocFormat(_g.g._transControlTypeEnum.คลัง_สินค้าสำเร็จรูป);
            Assert.Equal("IF", format._docCode);
            Assert.Equal(2, format._actionGL.Count);
            Assert.Equal("IO", new _glData().getDocFormat(_g.g._transControlTypeEnum.คลัง_เบิกใช้วัตถุดิบ)._docCode);
            // A sale type has no template here, so the lookup gives null rather than an empty
            // format.
            Assert.Null(new _glData().getDocFormat(_g.g._transControlTypeEnum.ขาย_ขายสินค้าและบริการ));
            string current = Directory.GetCurrentDirectory();
            // A new directory with a GUID name is sure to hold no gl_doc_format.json, so the
            // import is made to fail first.
            string empty = Path.Combine(Path.GetTempPath(), "t_gl_lib_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(empty);
            try
            {
                // The import finds its file relative to the current directory, so switching into
                // the empty directory decides whether the file is found.
                Directory.SetCurrentDirectory(empty);
                Assert.Throws<FileNotFoundException>(() => new _glData().importDocFormatTemplate());
                // A minimal JSON with one format is enough, and each JSON field name becomes a
                // column of the returned table's rows.
                File.WriteAllText("gl_doc_format.json", "{\"formats\":[{\"code\":\"IF\",\"condition_number\":1}]}");
                Assert.Equal("IF", new _glData().importDocFormatTemplate().Rows[0]["code"].ToString());
            }
            finally
            {
                // Restoring the directory in finally keeps later tests in the same process from
                // running inside a deleted temp directory.
                Directory.SetCurrentDirectory(current);
                Directory.Delete(empty, true);
            }
        }

        /// <summary>
        /// Gives the side of each requested line code in the order asked, so the result compares
        /// position by position with the expected array.
        /// </summary>
        static _g.AccountTypeEnum[] _sides(_g._docFormatClass format, params int[] codes)
        {
            return codes.Select(code => format._actionGL.Find(a => a._code == code)._accountType).ToArray();
        }

        [Fact]
        public void StockDecreaseAndSupplierDepositTemplatesPutEachLineOnItsSide()
        {
            _g.AccountTypeEnum debit = _g.AccountTypeEnum.เดบิต, credit = _g.AccountTypeEnum.เครดิต;
            // Stock decrease: 1 expense, 2 stock.
            Assert.Equal(new[] { debit, credit }, _sides(new _glData().docInventoryAdjustDown(), 1, 2));
            // Deposit payment: 1 deposit, 2 VAT, 3 withholding tax, 5 cash, 6 cheque.
            Assert.Equal(new[] { debit, debit, credit, credit, credit }, _sides(new _glData().docAPDepositPayment(), 1, 2, 3, 5, 6));
            // Deposit refund: 1 deposit, 2 VAT, 5 cash.
            Assert.Equal(new[] { credit, credit, debit }, _sides(new _glData().docAPDepositPaymentReturn(), 1, 2, 5));
        }
    }
}

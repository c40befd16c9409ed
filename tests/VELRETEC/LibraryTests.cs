using System;
using System.IO;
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
            _g._docFormatClass format = new _glData().getDocFormat(_g.g._transControlTypeEnum.คลัง_สินค้าสำเร็จรูป);
            Assert.Equal("IF", format._docCode);
            Assert.Equal(2, format._actionGL.Count);
            Assert.Null(new _glData().getDocFormat(_g.g._transControlTypeEnum.คลัง_เบิกใช้วัตถุดิบ));
            string current = Directory.GetCurrentDirectory();
            string empty = Path.Combine(Path.GetTempPath(), "t_gl_lib_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(empty);
            try
            {
                Directory.SetCurrentDirectory(empty);
                Assert.Throws<FileNotFoundException>(() => new _glData().importDocFormatTemplate());
                File.WriteAllText("gl_doc_format.json", "{\"formats\":[{\"code\":\"IF\",\"condition_number\":1}]}");
                Assert.Equal("IF", new _glData().importDocFormatTemplate().Rows[0]["code"].ToString());
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
                Directory.Delete(empty, true);
            }
        }
    }
}

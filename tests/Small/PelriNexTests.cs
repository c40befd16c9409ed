/*
 * Loads a table structure and a verify script from XML and checks what the loader made of them.
 * Field lengths become numbers, the attribute names indentity and custer are kept as they are
 * spelled, and a Thai table name survives. The table's Base64 encoding decodes to its own JSON,
 * and a missing file gives null.
 */
using System;
using System.IO;
using System.Text;
using PelriNex;
using Xunit;

namespace Tests.Small
{
    public class PelriNexTests
    {
        [Fact]
        public void StructureFileIsReadWithItsFields()
        {
            // A GUID in the temp file name keeps one run's file apart from any other run's.
            string file = Path.Combine(Path.GetTempPath(), "t_small_structure_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<node><table name=\"ar_customer\" thai=\"ลูกค้า\"><field name=\"code\" type=\"varchar\" length=\"25\" indentity=\"1\"/>"
                + "<field name=\"name_1\" type=\"varchar\" length=\"255\" allow_null=\"true\"/><index index_name=\"ar_customer_pk\" field=\"code\" custer=\"true\" unique=\"true\"/></table></node>");
            try
            {
                _pelriNex loader = new _pelriNex();
                _fenbetoDatabase database = loader.LoadStructure(file);

                // Fields from every table come back in one flat list, each one carrying its
                // table_name, in the order the XML lists them.
                var fields = database.ListAllFields();
                Assert.Equal(2, fields.Count);
                Assert.Equal("ar_customer.code", fields[0].table_name + "." + fields[0].name);
                Assert.Equal(25, fields[0].length);
                Assert.Equal("1", fields[0].indentity);
                Assert.True(fields[1].allow_null);
                Assert.True(database.table[0].index[0].custer);
                Assert.Equal("ลูกค้า", database.table[0].thai);

                // The encoded form is Base64 over the UTF-8 bytes of the same text that
                // jsonString() returns.
                string json = Encoding.UTF8.GetString(Convert.FromBase64String(database.table[0]._encodeBase64TableStructure()));
                Assert.Equal(database.table[0].jsonString(), json);
                Assert.Contains("\"table_name\":\"ar_customer\"", json);

                Assert.Null(loader.LoadStructure(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void VerifyScriptKeepsTheScriptsInOrder()
        {
            _fenbetoDBVerifyScript script = new _pelriNex().LoadVerifyScriptText(
                "<node><before><postgres><script>select 1</script><script>select 2</script></postgres></before></node>");

            Assert.Equal(new[] { "select 1", "select 2" }, script.before.postgreScripts);
            // A section left out of the XML stays null rather than becoming an empty object.
            Assert.Null(script.after);
        }
    }
}

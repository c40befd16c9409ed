/*
 * Exercises library calls the other parts rely on: a licence registry whose every request is
 * refused, cluster info read from a web service, row de-duplication on a DataTable, reading the
 * language resource XML, capturing the desktop and painting a form, and the built-in self-tests.
 * The registry and cluster tests each start their own local server from Stubs and dispose it at
 * the end. The registry learns the server address from an environment variable, which is cleared
 * in a finally block so later tests in the same process do not pick it up.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MyLib;
using MyLib._resource;
using Stubs;
using Xunit;

namespace Tests.MyLib
{
    /// <summary>004's own library calls: licence registry, cluster info, distinct rows, language XML, screen capture, a form's Paint event, self-tests.</summary>
    public class MyLibJobsTests
    {
        [Fact]
        public void LicenceRegistryRefuses()
        {
            using (LicenseRegistryServer server = new LicenseRegistryServer())
            {
                // SMLRegisterService takes its address from this variable, as the assertion after
                // construction checks, so the variable has to be set before the service is built.
                Environment.SetEnvironmentVariable("ERP_REGISTER_SERVICE_URL", server.RegistryUrl);
                try
                {
                    SMLRegisterService registry = new SMLRegisterService();
                    Assert.Equal(server.RegistryUrl, registry.RegisterServiceURL);
                    // Every call below is refused: registration comes back unsuccessful with a
                    // refusal text naming the product code P1 and no data, the lookups give null,
                    // and the user/password lookup gives an unsuccessful response with no data.
                    RegisterServerResponse register = registry.RegisterSMLServer("P1", "SRV1", "127.0.0.1", "u", "p");
                    Assert.False(register.success);
                    Assert.Equal("Registration refused: P1", register.message);
                    Assert.Null(register.data);
                    Assert.Null(registry.GetSMLLicensesProductCode("P1"));
                    Assert.Null(registry.FindRegisterCodeFromServerMacAddress("00-11-22-33-44-55"));
                    ServerAddressResponse address = registry.FindRegisterCodeFromUserPassword("u", "p");
                    Assert.False(address.success);
                    Assert.Null(address.data);

                    // The periodic register tick: each tick's report of the address is refused too.
                    ManualResetEvent ticked = new ManualResetEvent(false);
                    // Starts true, so the final false can only come from UpdateLastIP having run
                    // and been refused.
                    bool reported = true;
                    ProcessRegister process = new ProcessRegister(1);
                    process.process += delegate
                    {
                        // WaitOne(0) reads the event without blocking, so only the first tick
                        // calls UpdateLastIP; later ticks find the event already set and do
                        // nothing.
                        if (ticked.WaitOne(0) == false)
                        {
                            reported = registry.UpdateLastIP("P1", "127.0.0.1");
                            ticked.Set();
                        }
                    };
                    // Fails the test if no tick arrives within ten seconds.
                    Assert.True(ticked.WaitOne(10000));
                    Assert.False(reported);
                }
                finally
                {
                    // Cleared even when an assertion fails, so the registry address does not reach
                    // other tests.
                    Environment.SetEnvironmentVariable("ERP_REGISTER_SERVICE_URL", null);
                }
            }
        }

        [Fact]
        public void ClusterInfoComesFromTheWebService()
        {
            string url;
            using (ClusterInfoServer server = new ClusterInfoServer("c1", "PG,PostgreSQL"))
            {
                url = server.Url;
                // Given without a scheme, as a server name: http:// is put in front.
                _clusterInfo info = new _myRESTFrameWork(url.Substring("http://".Length)).GetClusterInfo();
                Assert.Equal("c1", info.clusterName);
                Assert.False(info.hasRegisterCode);
                Assert.Equal("SMLConfigPG.xml", info.configList[0]);
                // The provider entry "PG,PostgreSQL" given to the server is split by
                // FromProviderClusterInfo into a code and a name.
                _providerType provider = _providerType.FromProviderClusterInfo(info.providerList[0]);
                Assert.Equal("PG", provider._code);
                Assert.Equal("PostgreSQL", provider._name);
            }
            // Once the server is disposed, the same address gives null instead of throwing.
            Assert.Null(new _myRESTFrameWork(url).GetClusterInfo());
        }

        [Fact]
        public void SelectDistinctAsStaticAndAsExtension()
        {
            DataTable table = new DataTable();
            table.Columns.Add("chq_get_date", typeof(string));
            table.Columns.Add("status", typeof(int));
            // The rows run x1, x1, y2, x1, so the copies of x1 are not all next to each other, and
            // the counts below depend on that.
            table.Rows.Add("x", 1);
            table.Rows.Add("x", 1);
            table.Rows.Add("y", 2);
            table.Rows.Add("x", 1);

            // As 003 report_chq_pay_by_status calls it.
            DataTable both = _dataTableExtension._selectDistinct(table, "chq_get_date, status");
            // Three rows, not two: the two leading x1 rows become one, but the last x1 follows y2
            // and is kept, so a row is dropped only when it equals the row before it.
            Assert.Equal(3, both.Rows.Count);
            Assert.Equal(2, both.Columns.Count);
            // As 003 _report_chq_receive_by_status calls it.
            DataTable dates = table._selectDistinct("chq_get_date");
            // With one column the same rule gives x, y, x.
            Assert.Equal(new object[] { "x", "y", "x" }, new object[] { dates.Rows[0][0], dates.Rows[1][0], dates.Rows[2][0] });
            // The filter is applied first and leaves three x1 rows in a row, which collapse to
            // one; the column list works with or without a space after the comma.
            Assert.Equal(1, table._selectDistinct("chq_get_date,status", "status = 1").Rows.Count);
            // A column list that names an unknown column gives null rather than an exception.
            Assert.Null(table._selectDistinct("chq_get_date,nothing"));
        }

        [Fact]
        public void LanguageResourceXmlIsRead()
        {
            // The second row lists its fields in a different order and has no lao_lang field.
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ROOT>"
                + "<row><field name=\"english_lang\">Save</field><field name=\"thai_lang\">บันทึก</field><field name=\"lao_lang\">ບັນທຶກ</field></row>"
                + "<row><field name=\"thai_lang\">ลบ</field><field name=\"english_lang\">Delete</field></row></ROOT>";
            using (StreamReader reader = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(xml)), Encoding.UTF8))
            {
                _resourceLanguageXML language = _resourceLanguageXML.LoadFromStreamReader(reader);
                Assert.Equal(2, language.rows.Count);
                Assert.Equal("Save", language.rows[0].english_lang);
                Assert.Equal("บันทึก", language.rows[0].thai_lang);
                Assert.Equal("ບັນທຶກ", language.rows[0].lao_lang);
                Assert.Equal("Delete", language.rows[1].english_lang);
                // A field that is missing from a row is left null.
                Assert.Null(language.rows[1].lao_lang);
            }
        }

        [Fact]
        public void CaptureScreenGivesTheScreen()
        {
            using (Form form = new Form())
            {
                form.StartPosition = FormStartPosition.Manual;
                form.FormBorderStyle = FormBorderStyle.None;
                // The borderless form covers x 10 to 130 and y 10 to 100, so screen point (70, 55)
                // lies inside it and must read as pure red.
                form.Location = new Point(10, 10);
                form.Size = new Size(120, 90);
                form.BackColor = Color.FromArgb(255, 0, 0);
                form.Show();
                // About half a second of pumped messages gives the form time to paint before the
                // screen is read.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(25);
                }
                using (Bitmap screen = CaptureScreen.GetDesktopImage())
                {
                    Assert.Equal(Screen.PrimaryScreen.Bounds.Size, screen.Size);
                    Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), screen.GetPixel(70, 55).ToArgb());
                }
            }
        }

        [Fact]
        public void FormRunsItsPaintHandlers()
        {
            using (_myForm form = new _myForm())
            using (Bitmap image = new Bitmap(100, 80))
            {
                form.Size = new Size(100, 80);
                bool painted = false;
                form.Paint += delegate { painted = true; };
                // DrawToBitmap paints the form into the bitmap without showing it, and this raises
                // its Paint event.
                form.DrawToBitmap(image, new Rectangle(0, 0, 100, 80));
                Assert.True(painted);
            }
        }

        [Fact]
        public void SystemTestsPass()
        {
            SystemTests system = new SystemTests();
            // Exactly one self-test is registered, the JSON one, and it passes.
            Assert.Single(system.tests);
            Assert.Equal("JSON.newtonsoft", system.tests[0].processName);
            Assert.True(system.tests[0].doTest());
        }
    }
}

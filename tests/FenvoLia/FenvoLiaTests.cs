using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FenvoLia;
using MyLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs;
using Xunit;

namespace Tests.FenvoLia
{
    public class FenvoLiaTests
    {
        /// <summary>
        /// Two roots: A holds B (whose child C has an ImageKey) and D (which has a Tag), and E
        /// stands alone. That makes five nodes, which the listing string and the count of 5 below
        /// rely on.
        /// </summary>
        const string _menuJson = "[{\"Name\":\"A\",\"Text\":\"a\",\"Children\":[{\"Name\":\"B\",\"Text\":\"b\",\"Children\":[{\"Name\":\"C\",\"Text\":\"c\",\"ImageKey\":\"i\"}]},{\"Name\":\"D\",\"Text\":\"d\",\"Tag\":\"t\"}]},{\"Name\":\"E\",\"Text\":\"e\"}]";

        [Fact]
        public void MenuJsonToTreeAndBack()
        {
            _smlMenuObject[] menu = new _fenbetoMenuManager()._loadFromJson(_menuJson);
            TreeNode tree = _smlMenuObject.Menu2TreeNode(menu[0]);
            Assert.Equal("a", tree.Text);
            Assert.Equal(new[] { "B", "D" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Name).ToArray());
            Assert.Equal("i", tree.Nodes[0].Nodes[0].ImageKey);
            Assert.Equal("t", tree.Nodes[1].Tag);

            // Ignore drops null members, so nodes without ImageKey, Tag or Children can equal the
            // JSON that leaves those keys out.
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            string back = JsonConvert.SerializeObject(new[] { _smlMenuObject.TreeNode2Menu(tree), _smlMenuObject.TreeNode2Menu(_smlMenuObject.Menu2TreeNode(menu[1])) }, settings);
            // The whole structure is compared; the serialised text becomes the failure message.
            Assert.True(JToken.DeepEquals(JArray.Parse(_menuJson), JArray.Parse(back)), back);

            using (StreamReader reader = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(_menuJson))))
            {
                _fenbetoMenuManager manager = new _fenbetoMenuManager(reader);
                _resourceStruct[] resources = manager.ListResourceFromMenu();
                Assert.Equal("A=a B=b C=c D=d E=e", string.Join(" ", resources.Select(r => r.Code + "=" + r.Name1)));
                // Every resource listed from the menu reports a Length of 0.
                Assert.All(resources, r => Assert.Equal(0, r.Length));
                // Listing leaves the menu tree whole.
                Assert.Equal(5, manager.AllChildMenu().Length);
            }
        }

        /// <summary>
        /// The protected ProcessCmdKey is exposed so keys can be pressed without showing the form.
        /// </summary>
        class _keyForm : _cloneForm
        {
            public bool Press(Keys key)
            {
                Message message = new Message();
                return this.ProcessCmdKey(ref message, key);
            }
        }

        [Fact]
        public void F11TogglesFullScreen()
        {
            using (_keyForm form = new _keyForm())
            {
                // Not shown: with no window manager on the test's X server a shown window stays Normal.
                Assert.True(form.Press(Keys.F11));
                Assert.Equal(FormWindowState.Maximized, form.WindowState);
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.True(form.TopMost);
                // Ctrl+F11 is also handled, and it brings back the normal, sizable, non-topmost
                // window.
                Assert.True(form.Press(Keys.F11 | Keys.Control));
                Assert.Equal(FormWindowState.Normal, form.WindowState);
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
                Assert.False(form.TopMost);
                // F10 is not handled, so the press returns false.
                Assert.False(form.Press(Keys.F10));
            }
        }

        [Fact]
        public void EorderPushReachesTheService()
        {
            const string db = "t_mlj_eorder";
            string url = _myGlobal._fenbetoEorderUrl;
            string productCode = _myGlobal._productCode;
            TestDb.Create(db);
            try
            {
                _myFrameWork frameWork = new _myFrameWork();
                StringBuilder insert = new StringBuilder("insert into ic_inventory (code, name_1, item_brand, unit_standard, unit_standard_name, is_eordershow) values ");
                // Thirteen items are inserted; only I13 has is_eordershow 0.
                for (int i = 1; i <= 13; i++)
                {
                    insert.Append((i > 1 ? "," : "") + "('I" + i.ToString("00") + "', 'Item " + i.ToString() + "', 'BR', 'PCS', 'Piece', " + (i == 13 ? "0" : "1") + ")");
                }
                Assert.Equal("", frameWork._queryInsertOrUpdate(db, insert.ToString()));
                Assert.Equal("", frameWork._queryInsertOrUpdate(db, "insert into ic_brand (code, name_1) values ('BR', 'Brand One')"));
                Assert.Equal("", frameWork._queryInsertOrUpdate(db, "insert into ic_description (ic_code, description) values ('I02', 'Second item')"));
                byte[] picture = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
                // I01 and I13 both get the same picture, so the image assertions can show which
                // one is skipped.
                Assert.Equal("", frameWork._queryByteData(db, "insert into images (guid_code, image_id, image_file) values ('G1', 'I01', ?), ('G13', 'I13', ?)", new object[] { picture, picture }));

                using (EorderServer server = new EorderServer())
                {
                    _myGlobal._fenbetoEorderUrl = server.Url;
                    _myGlobal._productCode = "p1";
                    _eorderProductSync sync = new _eorderProductSync();
                    string key = sync._getEorderAPIKey();
                    // The same key is written to the profile below, so the profile and the sync
                    // agree on it.
                    Assert.Equal(36, key.Length);

                    // E-order off in the profile: nothing is sent.
                    _g.g._companyProfileLoad(false);
                    // The profile still has e-order off, so no batch may reach the server.
                    sync._start();
                    Assert.Empty(server.Batches);

                    Assert.Equal("", frameWork._queryInsertOrUpdate(db, "update erp_company_profile set use_fenbeto_eorder=1, fenbeto_eorder_api_key='" + key + "'"));
                    _g.g._companyProfileLoad(false);
                    sync._start();

                    List<JArray> batches = server.Batches;
                    // The twelve shown items go out in batches of five: 5, 5, then the remaining
                    // 2.
                    Assert.Equal(new[] { 5, 5, 2 }, batches.Select(b => b.Count).ToArray());
                    // I02 checks the joined values: the brand name from ic_brand, the text from
                    // ic_description and the unit from unit_standard_name.
                    JObject second = (JObject)batches[0].First(item => (string)item["item_code"] == "I02");
                    Assert.Equal("Brand One", (string)second["item_brand"]);
                    Assert.Equal("Second item", (string)second["item_description"]);
                    Assert.Equal("Piece", (string)second["unit_name"]);
                    // Only I01's image arrives, even though I13 has one too, because I13 is not
                    // shown.
                    JObject image = server.Images.Single();
                    Assert.Equal("I01", (string)image["item_code"]);
                    Assert.Equal("G1", (string)image["image_guid"]);
                    Assert.Equal(picture, Convert.FromBase64String((string)image["image_file"]));
                }
            }
            finally
            {
                // The globals are restored whether the test passes or fails, since other tests
                // read them.
                _myGlobal._fenbetoEorderUrl = url;
                _myGlobal._productCode = productCode;
                _g.g._companyProfile = new _g.g._companyProfileClass();
                TestDb.Drop(db);
            }
        }
    }
}

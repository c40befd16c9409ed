/*
 * Integration tests that run _myFrameWork against two PostgreSQL databases, created once for the
 * class by FrameWorkDatabase and dropped after its last test. Batches are an XML header and a node
 * element wrapping statements escaped one by one with _convertTextToXmlForQuery. The write methods
 * answer "" on success and the database's message text otherwise. Reads come back as DataSets.
 * Every test makes its own table names because all tests share the fixture databases.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using System.Threading;
using MyLib;
using Xunit;

namespace Tests.MyLib
{
    /// <summary>
    /// xUnit builds this fixture once for FrameWorkTests and disposes it after the last test;
    /// Second is created first and dropped last.
    /// </summary>
    public class FrameWorkDatabase : IDisposable
    {
        public const string Name = "t_core_framework";
        public const string Second = "t_core_second";

        public FrameWorkDatabase()
        {
            TestDb.Create(Second);
            TestDb.Create(Name);
        }

        public void Dispose()
        {
            TestDb.Drop(Name);
            TestDb.Drop(Second);
        }
    }

    /// <summary>_myFrameWork against PostgreSQL, used the way the parts use it.</summary>
    public class FrameWorkTests : IClassFixture<FrameWorkDatabase>
    {
        const string _db = FrameWorkDatabase.Name;

        /// <summary>
        /// xUnit makes a new instance for every test, so the static database name is set again
        /// before each test, whatever another class left in it.
        /// </summary>
        public FrameWorkTests()
        {
            _myGlobal._databaseName = _db;
        }

        /// <summary>
        /// The pieces must already be escaped; they are joined with no separator inside the node
        /// element.
        /// </summary>
        static string _batch(params string[] pieces)
        {
            return _myGlobal._xmlHeader + "<node>" + string.Concat(pieces) + "</node>";
        }

        /// <summary>
        /// Reads the first table's first cell as text and parses it with _intPhase, so the query
        /// must return a single value.
        /// </summary>
        static int _count(string database, string sql)
        {
            return _myGlobal._intPhase(new _myFrameWork()._query(database, sql).Tables[0].Rows[0][0].ToString());
        }

        [Fact]
        public void BatchWriteIsReadBack()
        {
            _myFrameWork frameWork = new _myFrameWork();
            Assert.Equal("", frameWork._queryInsertOrUpdate(_db, "create table t_doc (doc_no varchar(20), doc_date date, amount numeric(18,2), remark varchar(100))"));
            StringBuilder query = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            // The remark is quoted for SQL by _convertStrToQuery and then escaped for XML with the
            // whole statement; the read below expects the apostrophe, angle brackets and ampersand
            // to survive both layers.
            query.Append(_myUtil._convertTextToXmlForQuery("insert into t_doc (doc_no, doc_date, amount, remark) values ('A1', '"
                + _myGlobal._convertDateToQuery(new DateTime(2024, 1, 31)) + "', 1234.50, '" + _myGlobal._convertStrToQuery("it's <a> & b") + "')"));
            // As 012 _cb_cash_balance does: the where text goes in unescaped through AppendFormat.
            query.AppendFormat(_myUtil._convertTextToXmlForQuery("update {0} set amount = amount + 1 {1}"), "t_doc", " where doc_no='A1' and amount < 2000");
            query.Append("</node>");
            Assert.Equal("", frameWork._queryList(_db, query.ToString()));

            // One DataSet comes back per select, in batch order, so data[0] holds the rows and
            // data[1] the count.
            ArrayList data = frameWork._queryListGetData(_db, _batch(
                _myUtil._convertTextToXmlForQuery("select doc_no, doc_date, amount, remark from t_doc"),
                _myUtil._convertTextToXmlForQuery("select count(*) from t_doc where amount > 1000")));
            Assert.Equal(2, data.Count);
            DataRow row = ((DataSet)data[0]).Tables[0].Rows[0];
            Assert.Equal("it's <a> & b", row["remark"].ToString());
            // The inserted 1234.50 plus 1 from the update gives 1235.50, showing the statements
            // ran in order and the unescaped where text matched.
            Assert.Equal(1235.50M, _myGlobal._decimalPhase(row["amount"].ToString()));
            Assert.Equal(new DateTime(2024, 1, 31), _myGlobal._convertDateFromQuery(row["doc_date"].ToString()));
            Assert.Equal("1", ((DataSet)data[1]).Tables[0].Rows[0][0].ToString());
        }

        [Fact]
        public void FailingBatchIsRolledBackWithItsError()
        {
            _myFrameWork frameWork = new _myFrameWork();
            Assert.Equal("", frameWork._queryInsertOrUpdate(_db, "create table t_fail (code varchar(10) primary key)"));
            // The first insert is valid and the second names an unknown table; the returned text
            // carries the database's message.
            string error = frameWork._queryList(_db, _batch(
                _myUtil._convertTextToXmlForQuery("insert into t_fail (code) values ('X1')"),
                _myUtil._convertTextToXmlForQuery("insert into t_no_such_table (code) values ('X2')")));
            Assert.Contains("t_no_such_table", error);
            // Zero rows show the valid first insert was undone along with the failing one, so a
            // batch is all or nothing.
            Assert.Equal(0, _count(_db, "select count(*) from t_fail"));

            // A failing statement alone and a failing select of a read batch.
            Assert.NotEqual("", frameWork._queryInsertOrUpdate(_db, "insert into t_fail (code) values (1, 2)"));
            // A read batch with one failing select yields an empty list, not the first select's
            // result.
            Assert.Empty(frameWork._queryListGetData(_db, _batch(
                _myUtil._convertTextToXmlForQuery("select code from t_fail"),
                _myUtil._convertTextToXmlForQuery("select code from t_no_such_table"))));
            // A failing single query gives a DataSet with no tables instead of throwing.
            Assert.Equal(0, frameWork._query(_db, "select code from t_no_such_table").Tables.Count);
        }

        [Fact]
        public void SecondServerAndDatabaseAreReachedByName()
        {
            // The address in the callers' data is a key of the settings, never dialled: without an
            // entry it is the PostgreSQL of the settings.
            _myFrameWork branch = new _myFrameWork("http://branch.example:8080/", "SMLConfigBRANCH.xml", _myGlobal._databaseType.MsSql);
            branch.databaseName = FrameWorkDatabase.Second;
            Assert.True(branch._testConnect());
            // Although MsSql was passed to the constructor, the database code reported is
            // PostgreSql.
            Assert.Equal(_myGlobal._databaseType.PostgreSql, branch._setDataBaseCode());
            Assert.Equal("", branch._queryInsertOrUpdate(FrameWorkDatabase.Second, "create table t_branch (code varchar(10))"));
            Assert.Equal("", branch._queryList(FrameWorkDatabase.Second, _batch(_myUtil._convertTextToXmlForQuery("insert into t_branch (code) values ('B1')"))));

            Assert.Equal(1, _count(FrameWorkDatabase.Second, "select count(*) from t_branch"));
            // _queryShort takes no database argument; zero tables show it did not reach Second,
            // the only database holding t_branch.
            Assert.Equal(0, new _myFrameWork()._queryShort("select code from t_branch").Tables.Count);
        }

        [Fact]
        public void SchemaTableAndByteDataFollowTheCallersRules()
        {
            _myFrameWork frameWork = new _myFrameWork();
            Assert.Equal("", frameWork._queryInsertOrUpdate(_db, "create table t_log (code char(4), n int4, amount numeric, day date, data bytea, note varchar(20))"));

            // 008 SyncRunner reads the types by PostgreSQL's names, "char" included.
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            // The table is asked for in upper case though it was created in lower case, and its
            // columns still come back.
            xml.LoadXml(frameWork._getSchemaTable(_db, "T_LOG"));
            StringBuilder types = new StringBuilder();
            foreach (System.Xml.XmlElement detail in xml.DocumentElement.GetElementsByTagName("detail"))
            {
                types.Append(detail.GetAttribute("column_name") + ":" + detail.GetAttribute("type") + " ");
            }
            // Each column adds name, colon, type and a space, hence the trailing space; the
            // columns come out in table order.
            Assert.Equal("code:char n:int4 amount:numeric day:date data:bytea note:varchar ", types.ToString());

            // A ? inside quotes is text, not a marker.
            byte[] bytes = new byte[] { 0, 1, 2, 255 };
            // The one ? outside quotes takes the byte array, and the bytes, 0 and 255 included,
            // are read back unchanged from the bytea column.
            Assert.Equal("", frameWork._queryByteData(_db, "insert into t_log (code, data, note) values ('L1', ?, 'why?')", new object[] { bytes }));
            DataRow row = frameWork._query(_db, "select data, note from t_log").Tables[0].Rows[0];
            Assert.Equal(bytes, (byte[])row["data"]);
            Assert.Equal("why?", row["note"].ToString());
        }

        [Fact]
        public void LoginChecksTheUserAndRecordsTheSession()
        {
            _myFrameWork frameWork = new _myFrameWork();
            // Login reads the user list from the main database global, so it is pointed at this
            // test's database.
            _myGlobal._mainDatabase = _db;
            Assert.Equal("", frameWork._queryInsertOrUpdate(_db, "insert into sml_user_list (user_code, user_name, user_password) values ('ADMIN', 'Admin', 'secret')"));

            // A wrong password gives "" instead of a session id; the lower-case user code still
            // finds the upper-case row.
            Assert.Equal("", frameWork._loginProcess("SMLConfigDATA.xml", _db, "admin", "wrong", "pc1", _db));
            string guid = frameWork._loginProcess("SMLConfigDATA.xml", _db, "admin", "secret", "pc1", _db);
            Assert.NotEqual("", guid);
            Assert.Equal(1, _count(_db, "select count(*) from sml_guid where user_code = 'ADMIN' and computer_name = 'pc1'"));

            frameWork._logoutProcess("SMLConfigDATA.xml", guid);
            // Logging out with the returned id leaves no session row at all.
            Assert.Equal(0, _count(_db, "select count(*) from sml_guid"));
        }

        /// <summary>
        /// The empty name is the invariant culture; th-TH formats dates with the Thai Buddhist
        /// calendar by default.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("en-US")]
        [InlineData("en-GB")]
        [InlineData("th-TH")]
        public void DateCellTextOfADataSetConvertsBack(string culture)
        {
            // The culture is restored in finally so later tests on the same thread keep theirs.
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                // The cells' ToString follows the current culture, so _convertDateFromQuery must
                // read back each culture's text, time of day included.
                DataRow row = new _myFrameWork()._query(_db, "select date '2024-01-31' as d, timestamp '2024-02-03 13:45:10' as t").Tables[0].Rows[0];
                Assert.Equal(new DateTime(2024, 1, 31), _myGlobal._convertDateFromQuery(row["d"].ToString()));
                Assert.Equal(new DateTime(2024, 2, 3, 13, 45, 10), _myGlobal._convertDateFromQuery(row["t"].ToString()));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}

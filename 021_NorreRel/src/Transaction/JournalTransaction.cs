/*
 * Represents a general-ledger journal document and moves it between DataTables and SQL text. A
 * document has a header, its line details and five further child lists. QueryLoadJournalPage
 * builds seven SELECTs, one per journal table, that return the rows of one page of documents.
 * DataJournal reads the caller's result list at the fixed offsets given by the static table
 * indices. Its getDocNo picks one document's rows from each table and hands them to setDetail to
 * rebuild the object. Insert goes the other way: it can first delete the document from all seven
 * tables, then emits one INSERT for the header and one for each child row.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace NorreRel.Transaction
{
    public class JournalTransaction : TransactionBase
    {
        /// <summary>
        /// These are offsets into the result list that DataJournal reads, counted from its
        /// startIndex. They follow the order of the SELECTs in QueryLoadJournalPage (journal,
        /// detail, allocate, job, project, department, side), so reordering either side breaks the
        /// pairing. The slot at startIndex itself is not read. They are static and writable, so
        /// changing one shifts the lookup for every DataJournal built afterwards.
        /// </summary>
        public static int journalTableIndex = 1;
        public static int journalDetailTableIndex = 2;
        public static int journalAllocateTableIndex = 3;
        public static int journalJobTableIndex = 4;
        public static int journalProjectTableIndex = 5;
        public static int journalDepartmentTableIndex = 6;
        public static int journalSideTableIndex = 7;
        public DateTime doc_date { get; set; }
        public string book_code { get; set; }
        public string doc_no { get; set; }
        public string ref_no { get; set; }
        public DateTime ref_date { get; set; }
        public string description { get; set; }
        public decimal debit { get; set; }
        public decimal credit { get; set; }
        public int period_number { get; set; }
        public int journal_type { get; set; }
        public string guid_code { get; set; }
        public string ap_ar_code { get; set; }
        public string ap_ar_originate_from { get; set; }
        public string doc_code { get; set; }
        public int trans_flag { get; set; }
        public int is_pass { get; set; }
        public string doc_format_code { get; set; }
        public int trans_direct { get; set; }
        public string branch_code { get; set; }
        public int account_year { get; set; }
        /// <summary>
        /// These child collections are left out of the header INSERT because CreateQueryInsert
        /// skips Object-typed properties. Insert writes each list to its own table and skips a null
        /// list. setDetail leaves a list null when its rows are null.
        /// </summary>
        public System.Collections.Generic.List<JournalTransactionDetail> details { get; set; }
        public System.Collections.Generic.List<JournalDetailJob> Detailjobs { get; set; }
        public System.Collections.Generic.List<JournalDetailDepart> DetailDepartments { get; set; }
        public System.Collections.Generic.List<JournalDetailSide> DetailSides { get; set; }
        public System.Collections.Generic.List<JournalDetailAlllocate> DetailAllocates { get; set; }
        public System.Collections.Generic.List<JournalDetailProject> DetailProjects { get; set; }
        /// <summary>
        /// Replaces details with one entry per row, in row order. The array must not be null,
        /// because foreach over null throws. setDetail does the same for all six lists but
        /// tolerates null arrays.
        /// </summary>
        public virtual void SetDataRowDetail(System.Data.DataRow[] rows)
        {
            details = new System.Collections.Generic.List<JournalTransactionDetail>();
            foreach (System.Data.DataRow row in rows)
            {
                JournalTransactionDetail b = new JournalTransactionDetail();
                b.LoadFromDataRow(row);
                this.details.Add(b);
            }
        }
        /// <summary>
        /// Returns all statements as one string, each passed through _convertTextToXmlForQuery.
        /// Children are written with their own doc_no and trans_flag values, and nothing here
        /// copies the header's values onto them.
        /// </summary>
        public override string Insert(bool deleteFirst = false)
        {
            System.Text.StringBuilder queryList = new StringBuilder();
            // With deleteFirst, the document is removed from the header table and all six child
            // tables by doc_no and trans_flag before anything is inserted. Saving the same
            // document again therefore replaces its rows instead of adding duplicates. A null
            // doc_no is matched as ''.
            if (deleteFirst == true)
            {
                string docNoQuery = MyLib._myGlobal._convertStrToQuery(this.doc_no ?? "");
                queryList.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM gl_journal WHERE doc_no = '" + docNoQuery + "' AND trans_flag = " + this.trans_flag.ToString() + " "));
                queryList.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM gl_journal_detail WHERE doc_no = '" + docNoQuery + "' AND trans_flag = " + this.trans_flag.ToString() + " "));
                queryList.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM gl_journal_side_list WHERE doc_no = '" + docNoQuery + "' AND trans_flag = " + this.trans_flag.ToString() + " "));
                queryList.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM gl_journal_depart_list WHERE doc_no = '" + docNoQuery + "' AND trans_flag = " + this.trans_flag.ToString() + " "));
                queryList.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM gl_journal_project_list WHERE doc_no = '" + docNoQuery + "' AND trans_flag = " + this.trans_flag.ToString() + " "));
                queryList.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM gl_journal_job_list WHERE doc_no = '" + docNoQuery + "' AND trans_flag = " + this.trans_flag.ToString() + " "));
                queryList.Append(MyLib._myUtil._convertTextToXmlForQuery("DELETE FROM gl_journal_allocate_list WHERE doc_no = '" + docNoQuery + "' AND trans_flag = " + this.trans_flag.ToString() + " "));
            }
            // The header comes first, then the lines, then the allocate, job, project, department
            // and side lists. Each list is written only when it is non-null.
            queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(this.CreateQueryInsert("gl_journal")));
            if (details != null)
            {
                foreach (JournalTransactionDetail d in details)
                {
                    queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(d.CreateQueryInsert("gl_journal_detail")));
                }
            }
            // Allocate
            if (DetailAllocates != null)
            {
                foreach (JournalDetailAlllocate j in DetailAllocates)
                {
                    queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(j.CreateQueryInsert("gl_journal_allocate_list")));
                }
            }
            if (Detailjobs != null)
            {
                foreach (JournalDetailJob j in Detailjobs)
                {
                    queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(j.CreateQueryInsert("gl_journal_job_list")));
                }
            }
            if (DetailProjects != null)
            {
                foreach (JournalDetailProject j in DetailProjects)
                {
                    queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(j.CreateQueryInsert("gl_journal_project_list")));
                }
            }
            if (DetailDepartments != null)
            {
                foreach (JournalDetailDepart j in DetailDepartments)
                {
                    queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(j.CreateQueryInsert("gl_journal_depart_list")));
                }
            }
            if (DetailSides != null)
            {
                foreach (JournalDetailSide j in DetailSides)
                {
                    queryList.Append(MyLib._myUtil._convertTextToXmlForQuery(j.CreateQueryInsert("gl_journal_side_list")));
                }
            }

            return queryList.ToString();
        }

        /// <summary>
        /// สร้าง Query ใบสำคัญ ประจำงวด
        /// </summary>
        public static string QueryLoadJournalPage(string tableTransName, string fromDate, string toDate, string filterOption, int transFlag, int limit, int offset)
        {
            // Converts transFlag to text and delegates with the form_code_5 filter turned off.
            return QueryLoadJournalPage(tableTransName, fromDate, toDate, filterOption, transFlag.ToString(), limit, offset);
        }
        /// <summary>
        /// Builds seven SELECTs that page over source documents in tableTransName and pull the
        /// matching rows from each journal table. transFlag is placed inside IN (...), so it may
        /// hold several comma-separated values. filterOption is appended raw after the date
        /// condition, so it must be empty or begin with AND. Only documents with last_status 0 and
        /// doc_date between fromDate and toDate, both ends included as BETWEEN does, are counted.
        /// </summary>
        public static string QueryLoadJournalPage(string tableTransName, string fromDate, string toDate, string filterOption, string transFlag, int limit, int offset, bool docTFilter = false, string docTCode = "T")
        {
            // When docTFilter is set, only documents whose format has an upper-cased form_code_5
            // equal to docTCode are paged. docTCode is compared as given, so a lower-case code
            // never matches.
            string docTFilterStr = (docTFilter) ? "  AND upper(erp_doc_format.form_code_5) = '" + MyLib._myGlobal._convertStrToQuery(docTCode ?? "") + "' " : "";
            // The join subquery selects doc_no and trans_flag for one page of source documents,
            // ordered by doc_date then doc_no, so that successive offsets walk the documents in
            // that order. The {0} and {1} placeholders are filled later with each journal table's
            // own key columns. Example: limit 50 with offset 100 selects the third page of 50
            // documents, and each of the seven queries returns only rows belonging to those 50.
            string leftJoinStr = " join  (select doc_no, trans_flag from " + tableTransName
                + "  join erp_doc_format on erp_doc_format.code = " + tableTransName + ".doc_format_code "
                + " where " + tableTransName + ".trans_flag in (" + transFlag + ") and " + tableTransName + ".last_status = 0 and " + tableTransName + ".doc_date between '" + MyLib._myGlobal._convertStrToQuery(fromDate ?? "") + "' and '" + MyLib._myGlobal._convertStrToQuery(toDate ?? "") + "' "
                + docTFilterStr
                + filterOption + "  order by doc_date, doc_no limit " + limit.ToString() + " offset " + offset.ToString() + " ) as " + tableTransName + "  on " + tableTransName + ".doc_no = {0} and " + tableTransName + ".trans_flag = {1} ";
            System.Text.StringBuilder query = new StringBuilder();
            // Queries are appended in the order the static table indices expect: journal, detail,
            // allocate, job, project, department, side.
            string _q = "select gl_journal.* from gl_journal " + string.Format(leftJoinStr, "gl_journal.doc_no", "gl_journal.trans_flag") + " order by doc_date, doc_no ";
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(_q));
            string _q1 = "select gl_journal_detail.* from gl_journal_detail " + string.Format(leftJoinStr, "gl_journal_detail.doc_no", "gl_journal_detail.trans_flag") + " order by doc_date, doc_no ";
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(_q1));
            string _q2 = "select gl_journal_allocate_list.* from gl_journal_allocate_list " + string.Format(leftJoinStr, "gl_journal_allocate_list.doc_no", "gl_journal_allocate_list.trans_flag") + " order by doc_date, doc_no ";
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(_q2));
            string _q3 = "select gl_journal_job_list.* from gl_journal_job_list " + string.Format(leftJoinStr, "gl_journal_job_list.doc_no", "gl_journal_job_list.trans_flag") + " order by doc_date, doc_no ";
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(_q3));
            string _q4 = "select gl_journal_project_list.* from gl_journal_project_list " + string.Format(leftJoinStr, "gl_journal_project_list.doc_no", "gl_journal_project_list.trans_flag") + " order by doc_date, doc_no ";
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(_q4));
            string _q5 = "select gl_journal_depart_list.* from gl_journal_depart_list " + string.Format(leftJoinStr, "gl_journal_depart_list.doc_no", "gl_journal_depart_list.trans_flag") + " order by doc_date, doc_no ";
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(_q5));
            string _q6 = "select gl_journal_side_list.* from gl_journal_side_list " + string.Format(leftJoinStr, "gl_journal_side_list.doc_no", "gl_journal_side_list.trans_flag") + " order by doc_date, doc_no ";
            query.Append(MyLib._myUtil._convertTextToXmlForQuery(_q6));
            return query.ToString();
        }
        /// <summary>
        /// Rebuilds each child list from its rows. A non-null array replaces the list, and an empty
        /// array gives an empty list; a null array leaves that list as it was. The parameter order
        /// (details, jobs, allocates, departments, sides, projects) differs from the table-index
        /// order, so arguments must be placed by parameter, not by table order.
        /// </summary>
        public void setDetail(System.Data.DataRow[] detailsData, System.Data.DataRow[] jobsData, System.Data.DataRow[] allocatesData, System.Data.DataRow[] departmentsData, System.Data.DataRow[] sidesData, System.Data.DataRow[] projectsData)
        {
            // รายละเอียด
            if (detailsData != null)
            {
                this.details = new System.Collections.Generic.List<JournalTransactionDetail>();
                foreach (System.Data.DataRow row in detailsData)
                {
                    JournalTransactionDetail d = new JournalTransactionDetail();
                    d.LoadFromDataRow(row);
                    this.details.Add(d);
                }
            }
            // jobs
            if (jobsData != null)
            {
                this.Detailjobs = new System.Collections.Generic.List<JournalDetailJob>();
                foreach (System.Data.DataRow row in jobsData)
                {
                    JournalDetailJob d = new JournalDetailJob();
                    d.LoadFromDataRow(row);
                    this.Detailjobs.Add(d);
                }
            }
            // Allocates
            if (allocatesData != null)
            {
                this.DetailAllocates = new System.Collections.Generic.List<JournalDetailAlllocate>();
                foreach (System.Data.DataRow row in allocatesData)
                {
                    JournalDetailAlllocate d = new JournalDetailAlllocate();
                    d.LoadFromDataRow(row);
                    this.DetailAllocates.Add(d);
                }
            }
            // Department
            if (departmentsData != null)
            {
                this.DetailDepartments = new System.Collections.Generic.List<JournalDetailDepart>();
                foreach (System.Data.DataRow row in departmentsData)
                {
                    JournalDetailDepart d = new JournalDetailDepart();
                    d.LoadFromDataRow(row);
                    this.DetailDepartments.Add(d);
                }
            }
            // Sides
            if (sidesData != null)
            {
                this.DetailSides = new System.Collections.Generic.List<JournalDetailSide>();
                foreach (System.Data.DataRow row in sidesData)
                {
                    JournalDetailSide d = new JournalDetailSide();
                    d.LoadFromDataRow(row);
                    this.DetailSides.Add(d);
                }
            }
            // Project
            if (projectsData != null)
            {
                this.DetailProjects = new System.Collections.Generic.List<JournalDetailProject>();
                foreach (System.Data.DataRow row in projectsData)
                {
                    JournalDetailProject d = new JournalDetailProject();
                    d.LoadFromDataRow(row);
                    this.DetailProjects.Add(d);
                }
            }

        }
        /// <summary>
        /// Returns the document number, while the line and list classes return an empty string.
        /// </summary>
        public override string DocNoFilter()
        {
            return doc_no;
        }
    }
    /// <summary>
    /// Wraps the seven DataTables of one loaded page and rebuilds single documents from them
    /// without another query.
    /// </summary>
    public class DataJournal
    {
        private System.Data.DataTable journalTable;
        private System.Data.DataTable journalDetailTable;
        private System.Data.DataTable journalAllocateTable;
        private System.Data.DataTable journalJobTable;
        private System.Data.DataTable journalProjectTable;
        private System.Data.DataTable journalDepartmentTable;
        private System.Data.DataTable journalSideTable;
        /// <summary>
        /// data holds DataSets in the order produced by QueryLoadJournalPage, starting one slot
        /// after startIndex. Each of those elements must be a DataSet with at least one table, and
        /// the list must reach index startIndex + 7; otherwise the casts or the indexing throw.
        /// </summary>
        public DataJournal(System.Collections.ArrayList data, int startIndex)
        {
            journalTable = ((System.Data.DataSet)data[startIndex + JournalTransaction.journalTableIndex]).Tables[0];
            journalDetailTable = ((System.Data.DataSet)data[startIndex + JournalTransaction.journalDetailTableIndex]).Tables[0];
            journalAllocateTable = ((System.Data.DataSet)data[startIndex + JournalTransaction.journalAllocateTableIndex]).Tables[0];
            journalJobTable = ((System.Data.DataSet)data[startIndex + JournalTransaction.journalJobTableIndex]).Tables[0];
            journalProjectTable = ((System.Data.DataSet)data[startIndex + JournalTransaction.journalProjectTableIndex]).Tables[0];
            journalDepartmentTable = ((System.Data.DataSet)data[startIndex + JournalTransaction.journalDepartmentTableIndex]).Tables[0];
            journalSideTable = ((System.Data.DataSet)data[startIndex + JournalTransaction.journalSideTableIndex]).Tables[0];
        }

        public JournalTransaction getDocNo(string docNo, int transflag)
        {
            // This filter uses DataTable.Select syntax. Single quotes in docNo are doubled, so a
            // number like O'1 still matches literally, and a null docNo searches for ''.
            string docNoFind = @"doc_no = '" + (docNo ?? "").Replace("'", "''") + "' and trans_flag = '" + transflag.ToString() + "' ";
            // An empty table gives null instead of an empty match. For a child table, that null
            // leaves the list null in setDetail, while a table that has rows but no match gives an
            // empty list. Insert treats both cases the same way.
            System.Data.DataRow[] rowTransArray = (this.journalTable.Rows.Count == 0) ? null : journalTable.Select(docNoFind);
            // With no header row there is no document, and null is returned even if child rows
            // exist. When several header rows match, only the first is used.
            if (rowTransArray != null && rowTransArray.Length > 0)
            {
                System.Data.DataRow[] detailsRowData = (this.journalDetailTable.Rows.Count == 0) ? null : journalDetailTable.Select(docNoFind);
                System.Data.DataRow[] allocatesRowData = (this.journalAllocateTable.Rows.Count == 0) ? null : journalAllocateTable.Select(docNoFind);
                System.Data.DataRow[] jobsRowData = (this.journalJobTable.Rows.Count == 0) ? null : journalJobTable.Select(docNoFind);
                System.Data.DataRow[] projectsRowData = (this.journalProjectTable.Rows.Count == 0) ? null : journalProjectTable.Select(docNoFind);
                System.Data.DataRow[] departmentsRowData = (this.journalDepartmentTable.Rows.Count == 0) ? null : journalDepartmentTable.Select(docNoFind);
                System.Data.DataRow[] sidesRowData = (this.journalSideTable.Rows.Count == 0) ? null : journalSideTable.Select(docNoFind);

                NorreRel.Transaction.JournalTransaction j = new NorreRel.Transaction.JournalTransaction();
                j.LoadFromDataRow(rowTransArray[0]);
                // Arguments follow setDetail's parameter order, not the table order.
                j.setDetail(detailsRowData, jobsRowData, allocatesRowData, departmentsRowData, sidesRowData, projectsRowData);
                return j;
            }
            return null;
        }
    }
}

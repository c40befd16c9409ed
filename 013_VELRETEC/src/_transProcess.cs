/*
 * Turns inventory transaction rows into general-ledger journal entries and writes them to the
 * database in batches. phaseTransData keeps only transactions whose document date falls in an
 * accounting period with status 0. It attaches their detail and share rows and collects every
 * referenced code into de-duplicated buffer lists: customers, suppliers, departments, projects,
 * allocations, sides, jobs, products, passbooks and document formats. _loadDataForProcess then
 * fetches the master records for those codes with one call per kind and copies supplier, customer
 * and dimension details onto each transaction. _process, which runs on the list phaseTransData
 * built, creates one journal structure per transaction and passes them to _saveToDatabase in
 * groups of up to 2000, where old journal rows are deleted and new ones inserted in one XML query
 * batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using MyLib;

namespace VELRETEC
{
    public partial class _transProcess
    {
        /// <summary>
        /// Document formats for the codes in findDocFormatBuffer; replaced on each
        /// _loadDataForProcess call.
        /// </summary>
        List<docFormat> docFormats;
        /// <summary>
        /// Whole chart of accounts, loaded without any filter in _loadDataForProcess and searched
        /// linearly by _findGlChartOfAccountEventArgs.
        /// </summary>
        List<glChartOfAccount> glChartOfAccounts;        
        /// <summary>
        /// Transactions kept by the last phaseTransData call, in source row order;
        /// _loadDataForProcess fills in their master data and _process turns each into one journal
        /// entry.
        /// </summary>
        List<_transDataStruct> _listTransDataStructs;
        
        /// <summary>
        /// Code lists built while parsing transactions. Each is created lazily by its add method
        /// and holds each code at most once. It stays null until some transaction refers to that
        /// kind of code, and _loadDataForProcess skips the lookup for a null buffer.
        /// </summary>
        List<string> findApListBuffer;
        List<string> findArListBuffer;
        List<string> findDocFormatBuffer;
        List<string> findDepartmentBuffer;
        List<string> findProjectBuffer;
        List<string> findAllocateBuffer;
        List<string> findSideBuffer;
        List<string> findJobBuffer;
        List<string> findInventoryBuffer;
        List<string> findPassBookBuffer;

        /// <summary>
        /// Products and passbooks fetched for the collected codes at the end of
        /// _loadDataForProcess; inventories is the list _findInventoryEventArgs searches, and each
        /// keeps its previous value when its buffer is null.
        /// </summary>
        List<Inventory> inventories;
        List<erpPassBook> passBooks;
        List<erpCreditType> creditTypes;
        List<erpBank> erpBanks;
        List<asset> assets;
        List<erpExpense> erpExpenses;
        List<erpIncome> erpIncomes;
        List<cbPettyCash> cbPettyCashes;
        List<erpWallet> erpWallets;

        /// <summary>
        /// Rebuilds _listTransDataStructs from the header table and the optional detail tables,
        /// then loads master data for the kept set. Each header row is handled in its own try
        /// block, so a row that throws is reported on the console and left out while the remaining
        /// rows go on. Any of the five share tables may be null, in which case the matching share
        /// list on the transaction is not set.
        /// </summary>
        public void phaseTransData(DataTable _icTrans, DataTable _icTransDetail, 
            DataTable _icTransDetailDepartment, DataTable _icTransDetailProject, DataTable _icTransDetailAllocate, 
            DataTable _icTransDetailSite, DataTable _icTransDetailJobs)
        {
            // A new list on each call means transactions from an earlier call are not carried into
            // the next _process run.
            _listTransDataStructs = new List<_transDataStruct>();
            for (int _row = 0; _row < _icTrans.Rows.Count; _row++)
            {
                try
                {
                    var _findRow = _icTrans.Rows[_row];                    
                    // The period is found from the document date; a row with no matching period,
                    // or whose period status is not 0, is skipped without any message.
                    _g.g._accountPeriodClass __accountPeriodClass = _g.g._accountPeriodClassFind(_myGlobal._convertDateFromQuery(_findRow[_g.d.ic_trans._doc_date].ToString()));
                    if(__accountPeriodClass != null && __accountPeriodClass._status == 0)
                    {
                        // The header row is parsed first because its docNo and transFlag drive the
                        // detail and share filters below.
                        _transDataStruct __transDataStruct = new _transDataStruct(_findRow);
                        // Detail rows are matched on both document number and trans_flag, so the
                        // same number under another flag is not mixed in; single quotes are
                        // doubled to keep the DataTable filter valid, e.g. A'B becomes A''B.
                        DataRow[] __detailRow = _icTransDetail.Select(" doc_no ='" + __transDataStruct.docNo.Replace("'", "''") + "' and trans_flag = '" + __transDataStruct.transFlag.ToString() + "' ");
                        __transDataStruct.phaseDataDetail(__detailRow);
                        if (_icTransDetailDepartment != null)
                        {
                            // getShareData returns null, not an empty list, when the table has no
                            // rows for this document.
                            __transDataStruct.shareDepartments = getShareData(_icTransDetailDepartment, __transDataStruct.docNo, __transDataStruct.transFlag);
                        }
                        if (_icTransDetailProject != null)
                        {
                            __transDataStruct.shareProjects = getShareData(_icTransDetailProject, __transDataStruct.docNo, __transDataStruct.transFlag);
                        }
                        if (_icTransDetailAllocate != null)
                        {
                            __transDataStruct.shareAllocates = getShareData(_icTransDetailAllocate, __transDataStruct.docNo, __transDataStruct.transFlag);
                        }
                        if (_icTransDetailSite != null)
                        {
                            __transDataStruct.shareSites = getShareData(_icTransDetailSite, __transDataStruct.docNo, __transDataStruct.transFlag);
                        }
                        if (_icTransDetailJobs != null)
                        {
                            __transDataStruct.shareJobs = getShareData(_icTransDetailJobs, __transDataStruct.docNo, __transDataStruct.transFlag);
                        }
                        // Codes are collected before the transaction joins the list, so the lookup
                        // in _loadDataForProcess covers every kept transaction.
                        _addBufferSearch(__transDataStruct);
                        _listTransDataStructs.Add(__transDataStruct);
                    }
                }
                catch (Exception ex)
                {
                    // The index reported is the position in _icTrans, not in the kept list, since
                    // skipped rows leave gaps.
                    System.Console.WriteLine("Error set Trans Struct " + _row.ToString() + " : " + ex.Message);
                }
            }
            // Master data is fetched once for the whole set rather than per row, using the buffers
            // filled in the loop.
            _loadDataForProcess();
        }
        /// <summary>
        /// Registers every code a transaction refers to in the matching lookup buffer. Customer and
        /// supplier lookups both use custCode and are gated by the transaction's own flags.
        /// Dimension codes are added only when non-empty, while the document format code is always
        /// added, even when empty.
        /// </summary>
        public void _addBufferSearch(_transDataStruct __transDataStruct)
        {
            // ถ้ามีการทะเบียนคุม AR กับ AP ให้ search รายการนั้นๆ
            if (__transDataStruct.GetCustomerBuffer)
            {
                addFindCustomerBuffer(__transDataStruct.custCode);
            }
            if (__transDataStruct.GetSupplierBuffer)
            {
                // The supplier lookup reuses custCode; a transaction with both flags set is looked
                // up in both registers.
                addFindSupplierBuffer(__transDataStruct.custCode);
            }
            // Product and passbook code arrays come from the transaction itself; a null array
            // still leaves each buffer created, just empty.
            addInventoryBuffer(__transDataStruct.getProductListForSearchBuffer());
            addPassBookBuffer(__transDataStruct.getPassBookFromChequeListForSearchBuffer());
            // Empty dimension codes are skipped so no blank code is looked up; Length is read
            // directly, so each code must be a non-null string.
            if (__transDataStruct.departmentCode.Length > 0)
                addFindDepartmentBuffer(__transDataStruct.departmentCode);
            if (__transDataStruct.projectCode.Length > 0)
                addFindProjectBuffer(__transDataStruct.projectCode);
            if (__transDataStruct.allocateCode.Length > 0)
                addFindAllocateBuffer(__transDataStruct.allocateCode);
            if (__transDataStruct.sideCode.Length > 0)
                addFindSideBuffer(__transDataStruct.sideCode);
            if (__transDataStruct.jobCode.Length > 0)
                addFindJobBuffer(__transDataStruct.jobCode);
            // Search สันงชุด
            addFindDocformatBuffer(__transDataStruct.docFormatCode);
        }

        /// <summary>
        /// Collects the share rows for one document from a department, project, allocate, site or
        /// job table. Each row supplies code, name, ratio, amount and line number. The filter
        /// compares doc_no and trans_flag as text, and a null docNo concatenates as no text, so it
        /// matches doc_no = ''. Fields are read through ToString, so a DBNull value reaches the
        /// parse helpers as an empty string.
        /// </summary>
        public List<_transDetailAllowcate> getShareData(DataTable table, string docNo, int transFlag)
        {
            if (table.Rows.Count > 0)
            {
                DataRow[] found = table.Select(" doc_no = '" + (docNo == null ? docNo : docNo.Replace("'", "''")) + "' and trans_flag = '" + transFlag.ToString() + "'");
                // With an empty table or no matching rows the method falls through to return null.
                if (found.Length > 0)
                {
                    List<_transDetailAllowcate> __shareList = new List<_transDetailAllowcate>();
                    foreach(DataRow __row in found)
                    {
                        string __code = __row["code"].ToString();
                        string __name = __row["name"].ToString();
                        decimal __ratio = _myGlobal._decimalPhase(__row["ratio"].ToString());
                        decimal __amount = _myGlobal._decimalPhase(__row["amount"].ToString());
                        int __doc_line_number = _myGlobal._intPhase(__row["doc_line_number"].ToString());
                        // One share entry per matching row, in the order Select returns them.
                        __shareList.Add(new _transDetailAllowcate(__code, __name, __ratio, __amount, __doc_line_number));
                    }
                    return __shareList;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds product codes to findInventoryBuffer without duplicates. The buffer is created even
        /// when codes is null, so after the first call it is not null and _loadDataForProcess
        /// queries products. Contains is a linear scan, so adding n distinct codes takes on the
        /// order of n squared comparisons.
        /// </summary>
        public void addInventoryBuffer(string[] codes)
        {
            // inventoy
            if (findInventoryBuffer == null)
            {
                findInventoryBuffer = new List<string>();
            }
            if (codes != null)
            {
                foreach (string __code in codes)
                {
                    if (!findInventoryBuffer.Contains(__code))
                    {
                        findInventoryBuffer.Add(__code);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as addInventoryBuffer, for passbook codes taken from cheque lines; creating
        /// the list even for null input makes _loadDataForProcess fetch passbooks afterwards.
        /// </summary>
        public void addPassBookBuffer(string[] codes)
        {
            if (findPassBookBuffer == null)
            {
                findPassBookBuffer = new List<string>();
            }
            if (codes != null)
            {
                foreach (string __code in codes)
                {
                    if (!findPassBookBuffer.Contains(__code))
                    {
                        findPassBookBuffer.Add(__code);
                    }
                }
            }
        }
        /// <summary>
        /// Adds one department code if it is not already present; a null code is stored like any
        /// other value, at most once.
        /// </summary>
        public void addFindDepartmentBuffer(string code)
        {
            if (findDepartmentBuffer == null)
            {
                findDepartmentBuffer = new List<string>();
            }
            if (!findDepartmentBuffer.Contains(code))
            {
                findDepartmentBuffer.Add(code);
            }
        }
        /// <summary>
        /// Same lazy-create and de-duplicate rule, for project codes.
        /// </summary>
        public void addFindProjectBuffer(string code)
        {
            if (findProjectBuffer == null)
            {
                findProjectBuffer = new List<string>();
            }
            if (!findProjectBuffer.Contains(code))
            {
                findProjectBuffer.Add(code);
            }
        }
        /// <summary>
        /// Same rule, for allocation codes.
        /// </summary>
        public void addFindAllocateBuffer(string code)
        {
            if (findAllocateBuffer == null)
            {
                findAllocateBuffer = new List<string>();
            }
            if (!findAllocateBuffer.Contains(code))
            {
                findAllocateBuffer.Add(code);
            }
        }
        /// <summary>
        /// Same rule, for side codes taken from the transaction's sideCode.
        /// </summary>
        public void addFindSideBuffer(string code)
        {
            if (findSideBuffer == null)
            {
                findSideBuffer = new List<string>();
            }
            if (!findSideBuffer.Contains(code))
            {
                findSideBuffer.Add(code);
            }
        }
        /// <summary>
        /// Same rule, for job codes.
        /// </summary>
        public void addFindJobBuffer(string code)
        {
            if (findJobBuffer == null)
            {
                findJobBuffer = new List<string>();
            }
            if (!findJobBuffer.Contains(code))
            {
                findJobBuffer.Add(code);
            }
        }        
        /// <summary>
        /// Supplier codes are later matched against apSupplier.code; keeping each code once gives a
        /// single lookup key per supplier even when many transactions share it.
        /// </summary>
        public void addFindSupplierBuffer(string code)
        {
            // ทะเบียนคุม AP
            if(findApListBuffer == null)
            {
                findApListBuffer = new List<string>();
            }
            if(!findApListBuffer.Contains(code))
            {
                findApListBuffer.Add(code);
            }
        }
        /// <summary>
        /// Customer codes are later matched against arCustomer.code, with the same
        /// one-entry-per-code rule as suppliers.
        /// </summary>
        public void addFindCustomerBuffer(string code)
        {
            // ทะเบียนคุม AR
            if (findArListBuffer == null)
            {
                findArListBuffer = new List<string>();
            }
            if (!findArListBuffer.Contains(code))
            {
                findArListBuffer.Add(code);
            }
        }
        /// <summary>
        /// Called for every kept transaction, so an empty format code is also stored once and
        /// passed to docFormat.List.
        /// </summary>
        public void addFindDocformatBuffer(string code)
        {
            // docformat
            if (findDocFormatBuffer == null)
            {
                findDocFormatBuffer = new List<string>();
            }
            if (!findDocFormatBuffer.Contains(code))
            {
                findDocFormatBuffer.Add(code);
            }
        }

        /// <summary>
        /// Fetches master data for the collected codes, copies supplier, customer and dimension
        /// details onto each transaction, then empties part of the buffers. It runs after
        /// phaseTransData has filled the buffers. Whenever a transaction has a non-empty code of
        /// some dimension, _addBufferSearch created that buffer, so the matching list below was
        /// requested before its Find is called.
        /// </summary>
        public void _loadDataForProcess()
        {
            // docFormat data (no buffer when every document was left out, e.g. all in closed periods)
            if (findDocFormatBuffer == null)
                findDocFormatBuffer = new List<string>();
            // docFormats is replaced on each call with the formats for the buffered codes.
            docFormats = docFormat.List(findDocFormatBuffer.ToArray());
            // The chart of accounts is loaded in full, with no buffer filter.
            glChartOfAccounts = glChartOfAccount.List();
            // ทะเบียนคุม ลูกหนี้/เจ้าหนี้
            List<apSupplier> apList = null;
            List<arCustomer> arList = null;
            List<shareMaster> __departmentList = null;
            List<shareMaster> __projectList = null;
            List<shareMaster> __allocateList = null;
            List<shareMaster> __sideList = null;
            List<shareMaster> __jobList = null;
            // A null buffer means no transaction asked for that kind of record, so its list stays
            // null and no query is made.
            if (findApListBuffer != null)
            {
                apList = apSupplier.findSupplier(findApListBuffer.ToArray());
            }
            if (findArListBuffer != null)
            {
                arList = arCustomer.findCustomer(findArListBuffer.ToArray());
            }
            if (findDepartmentBuffer != null)
            {
                // Departments, projects, allocations, sides and jobs all come back as shareMaster
                // and are matched the same way below.
                __departmentList = shareMaster.ListDepartments(findDepartmentBuffer.ToArray());
            }
            if (findProjectBuffer != null)
            {
                __projectList = shareMaster.ListProjects(findProjectBuffer.ToArray());
            }
            if (findAllocateBuffer != null)
            {
                __allocateList = shareMaster.ListAllocates(findAllocateBuffer.ToArray());
            }
            if (findSideBuffer != null)
            {
                __sideList = shareMaster.ListSides(findSideBuffer.ToArray());
            }
            if (findJobBuffer != null)
            {
                __jobList = shareMaster.ListJobs(findJobBuffer.ToArray());
            }
            // Transactions are matched to master records by exact code equality with a linear
            // Find, so each lookup scans the fetched list.
            for (int __row = 0;__row < _listTransDataStructs.Count; __row++)
            {
                _transDataStruct __transDataStruct = _listTransDataStructs[__row];
                // Supplier record
                if (__transDataStruct.GetSupplierBuffer && apList != null)
                {
                    // The supplier and its apStatus are copied together; when no supplier has this
                    // custCode both fields keep their earlier values.
                    apSupplier __apSupplier = apList.Find(delegate (apSupplier x)
                    {
                        return x.code == __transDataStruct.custCode;
                    });
                    if (__apSupplier != null)
                    {
                        _listTransDataStructs[__row].apSupplier = __apSupplier;
                        _listTransDataStructs[__row].apType = __apSupplier.apStatus;
                    }
                }
                // Customer record
                if (__transDataStruct.GetCustomerBuffer && arList != null)
                {
                    // Same as the supplier step, filling arCustomer and arType from the matched
                    // customer.
                    arCustomer __arCustomer = arList.Find(delegate (arCustomer x)
                    {
                        return x.code == __transDataStruct.custCode;
                    });
                    if (__arCustomer != null)
                    {
                        _listTransDataStructs[__row].arCustomer = __arCustomer;
                        _listTransDataStructs[__row].arType = __arCustomer.arStatus;
                    }
                }
                // shareMaster: a code missing from its master table leaves the name as it is.
                if (_listTransDataStructs[__row].departmentCode.Length > 0)
                {
                    // Only the name is taken from the master record; the transaction's code is
                    // left as it is.
                    shareMaster __departmentMaster = __departmentList.Find(delegate (shareMaster x)
                    {
                        return x.code == _listTransDataStructs[__row].departmentCode;
                    });
                    if (__departmentMaster != null)
                    {
                        _listTransDataStructs[__row].departmentName = __departmentMaster.name;
                    }
                }
                if (_listTransDataStructs[__row].projectCode.Length > 0)
                {
                    shareMaster __projectMaster = __projectList.Find(delegate (shareMaster x)
                    {
                        return x.code == _listTransDataStructs[__row].projectCode;
                    });
                    if (__projectMaster != null)
                    {
                        _listTransDataStructs[__row].projectName = __projectMaster.name;
                    }
                }
                if (_listTransDataStructs[__row].allocateCode.Length > 0)
                {
                    shareMaster __allocateMaster = __allocateList.Find(delegate (shareMaster x)
                    {
                        return x.code == _listTransDataStructs[__row].allocateCode;
                    });
                    if (__allocateMaster != null)
                    {
                        _listTransDataStructs[__row].allocateName = __allocateMaster.name;
                    }
                }
                if (_listTransDataStructs[__row].sideCode.Length > 0)
                {
                    shareMaster __sideMaster = __sideList.Find(delegate (shareMaster x)
                    {
                        return x.code == _listTransDataStructs[__row].sideCode;
                    });
                    if (__sideMaster != null)
                    {
                        _listTransDataStructs[__row].sideName = __sideMaster.name;
                    }
                }
                if (_listTransDataStructs[__row].jobCode.Length > 0)
                {
                    shareMaster __jobMaster = __jobList.Find(delegate (shareMaster x)
                    {
                        return x.code == _listTransDataStructs[__row].jobCode;
                    });
                    if (__jobMaster != null)
                    {
                        _listTransDataStructs[__row].jobName = __jobMaster.name;
                    }
                }
            }
            // clear ตัวแปร
            findDocFormatBuffer.Clear();
            // Only the document format, supplier, customer and department buffers are emptied
            // here. Clear leaves them created, so on a later call they are no longer null and
            // their lookups run even with no codes.
            if(findApListBuffer != null)
                findApListBuffer.Clear();
            if (findArListBuffer != null)
                findArListBuffer.Clear();
            if (findDepartmentBuffer != null)
                findDepartmentBuffer.Clear();
            // Clearing the local master lists happens after the names and statuses were copied;
            // the transactions still hold the supplier and customer objects themselves.
            if (apList != null)
                apList.Clear();
            if (arList != null)
                arList.Clear();
            if (__departmentList != null)
                __departmentList.Clear();
            if (__projectList != null)
                __projectList.Clear();
            if (__allocateList != null)
                __allocateList.Clear();
            if (__sideList != null)
                __sideList.Clear();
            if (__jobList != null)
                __jobList.Clear();
            // สินค้า
            if (findInventoryBuffer != null)
                inventories = Inventory.List(findInventoryBuffer.ToArray());
            // Products and passbooks are fetched last and kept in fields for later lookups such as
            // _findInventoryEventArgs; the loop above does not use them.
            if (findPassBookBuffer != null)
                passBooks = erpPassBook.List(findPassBookBuffer.ToArray());
        }

        /// <summary>
        /// Builds one journal structure per kept transaction and saves them in batches of 2000.
        /// __recNumber counts processed transactions and is passed as progress. E.g. with 4500
        /// transactions, saves happen at 2000, at 4000 and after the loop at 4500, reporting
        /// 2000/4500, 4000/4500 and 4500/4500.
        /// </summary>
        public void _process()
        {
            List<_glStruct> _tempGlStruct = new List<_glStruct>();
            int __recNumber = 0;
            foreach(_transDataStruct __transDataStruct in _listTransDataStructs)
            {
                __recNumber++;
                // One structure per transaction, so __recNumber always equals the number of
                // documents handed over so far.
                _glStruct __glStruct = processTransGLEntry(__transDataStruct);
                _tempGlStruct.Add(__glStruct);
                if(_tempGlStruct.Count >= 2000)
                {
                    _saveToDatabase(_tempGlStruct, __recNumber, _listTransDataStructs.Count);
                    // Clearing after the save lets the same list gather the next batch;
                    // _saveToDatabase has returned by then.
                    _tempGlStruct.Clear();
                }
            }
            // The final partial batch; with an empty transaction list nothing is saved and no
            // progress message is sent.
            if(_tempGlStruct.Count > 0)
            {
                _saveToDatabase(_tempGlStruct, __recNumber, _listTransDataStructs.Count);
                _tempGlStruct.Clear();
            }
        }
        public event _transProcess.ProcessMessage onProcessMessageEventArgs;
        /// <summary>
        /// Writes one batch of journal structures in a single call. For each document it deletes
        /// existing journal, detail and enabled dimension rows, then inserts the header, its sorted
        /// detail lines and enabled dimension lines. Because of this delete-then-insert order, a
        /// rerun replaces a document's entries instead of adding a second copy. Any non-empty
        /// result text is passed on as a message, followed by a countRecord/maxRecord progress
        /// line.
        /// </summary>
        public void _saveToDatabase(List<_glStruct> source, int countRecord, int maxRecord)
        {
            // The default framework connection is used unless the company profile sets a report
            // web service URL; then a connection through that URL is built with the LocalMySql
            // database type and the current database name.
            _myFrameWork _myFrameWorkQuery = new _myFrameWork();
            if (_g.g._companyProfile._report_webservice_url.Length > 0)
            {
                _myFrameWorkQuery = new _myFrameWork(_g.g._companyProfile._report_webservice_url, _myGlobal._databaseConfig, _myGlobal._databaseType.LocalMySql);
                _myFrameWorkQuery.databaseName = _myGlobal._databaseName;
                _myFrameWorkQuery._findDatabaseType();
            }
            // Each statement is turned into an XML element by _convertTextToXmlForQuery and
            // appended inside one <node> element.
            StringBuilder __queryString = new StringBuilder(_myGlobal._xmlHeader + "<node>");
            for (int __row = 0; __row < source.Count; __row++)
            {
                _glStruct __glStruct = source[__row];
                int __glDetailCount = __glStruct._glDetail.Count;
                // Quoted document number reused by every insert for this document.
                string __docNoQuery = _myGlobal._convertStrToQuery(__glStruct._docNo);
                // Deletes match the upper-cased document number and both this document's
                // trans_flag and flag 0.
                __queryString.Append(_myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal._table + " where " + _g.d.gl_journal._doc_no + "='" + _myGlobal._convertStrToQuery(source[__row]._docNo.ToUpper()) + "' and " + _g.d.gl_journal._trans_flag + " in ( " + __glStruct._transFlag.ToString() + ",0)"));
                // Detail rows are deleted with the same document and flag match as the header row.
                __queryString.Append(_myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal_detail._table + " where " + _g.d.gl_journal_detail._doc_no + "='" + _myGlobal._convertStrToQuery(source[__row]._docNo.ToUpper()) + "' and " + _g.d.gl_journal_detail._trans_flag + " in ( " + __glStruct._transFlag.ToString() + ",0)"));
                // Dimension tables are touched only when the company profile flag equals 1. The
                // same flags gate the inserts below, so a disabled dimension keeps whatever rows
                // it already had.
                if (_g.g._companyProfile._use_department == 1)
                {
                    __queryString.Append(_myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal_depart_list._table + " where " + _g.d.gl_journal_depart_list._doc_no + "='" + _myGlobal._convertStrToQuery(source[__row]._docNo.ToUpper()) + "' and " + _g.d.gl_journal_depart_list._trans_flag + " in ( " + __glStruct._transFlag.ToString() + ",0)"));
                }
                if (_g.g._companyProfile._use_project == 1)
                {
                    __queryString.Append(_myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal_project_list._table + " where " + _g.d.gl_journal_project_list._doc_no + "='" + _myGlobal._convertStrToQuery(source[__row]._docNo.ToUpper()) + "' and " + _g.d.gl_journal_project_list._trans_flag + " in ( " + __glStruct._transFlag.ToString() + ",0)"));
                }
                if (_g.g._companyProfile._use_allocate == 1)
                {
                    __queryString.Append(_myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal_allocate_list._table + " where " + _g.d.gl_journal_allocate_list._doc_no + "='" + _myGlobal._convertStrToQuery(source[__row]._docNo.ToUpper()) + "' and " + _g.d.gl_journal_allocate_list._trans_flag + " in ( " + __glStruct._transFlag.ToString() + ",0)"));
                }
                if (_g.g._companyProfile._use_unit == 1)
                {
                    __queryString.Append(_myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal_side_list._table + " where " + _g.d.gl_journal_side_list._doc_no + "='" + _myGlobal._convertStrToQuery(source[__row]._docNo.ToUpper()) + "' and " + _g.d.gl_journal_side_list._trans_flag + " in ( " + __glStruct._transFlag.ToString() + ",0)"));
                }
                if (_g.g._companyProfile._use_job == 1)
                {
                    __queryString.Append(_myUtil._convertTextToXmlForQuery("delete from " + _g.d.gl_journal_job_list._table + " where " + _g.d.gl_journal_job_list._doc_no + "='" + _myGlobal._convertStrToQuery(source[__row]._docNo.ToUpper()) + "' and " + _g.d.gl_journal_job_list._trans_flag + " in ( " + __glStruct._transFlag.ToString() + ",0)"));
                }

                // The header row carries book, document code, totals, branch, account year and
                // period from the journal structure; numbers are written unquoted through
                // ToString.
                __queryString.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.gl_journal._table + " (" + _myGlobal._fieldAndComma(new string[] {
                    _g.d.gl_journal._book_code, _g.d.gl_journal._doc_no, _g.d.gl_journal._doc_date, _g.d.gl_journal._description, _g.d.gl_journal._debit, _g.d.gl_journal._credit, 
                    _g.d.gl_journal._doc_code, _g.d.gl_journal._trans_flag, 
                    _g.d.gl_journal._branch_code, _g.d.gl_journal._account_year, _g.d.gl_journal._period_number
                }) + ")  values (" + _myGlobal._fieldAndComma(new string[] { 
                    "'" + _myGlobal._convertStrToQuery(__glStruct._bookCode) + "'", "'" + __docNoQuery + "'", "'" + _myGlobal._convertDateToQuery(__glStruct._docDate) + "'", "'" + _myGlobal._convertStrToQuery(__glStruct._description) + "'", __glStruct._debit.ToString(), __glStruct._credit.ToString(), 
                    "'" + _myGlobal._convertStrToQuery(__glStruct._docCode) + "'", __glStruct._transFlag.ToString(),
                    "'" + _myGlobal._convertStrToQuery(__glStruct._branchCode) + "'", __glStruct._account_year.ToString(), __glStruct._account_period.ToString()
                }) + ")"));
                // Sorting by _sortStr changes only the order in which detail inserts are emitted
                // and the order of the list inside the structure; stored line numbers come from
                // each detail's own _lineNumber. String CompareTo is culture-sensitive.
                __glStruct._glDetail.Sort(delegate (_glDetailStruct x, _glDetailStruct y) 
                {
                    return x._sortStr.CompareTo(y._sortStr);
                });
                for (int __glRow = 0; __glRow < __glStruct._glDetail.Count; __glRow++)
                {
                    _glDetailStruct __glDetail = __glStruct._glDetail[__glRow];
                    // Detail lines use their own branch code when it is non-empty and the header's
                    // branch otherwise; journal_type is always written as 0.
                    __queryString.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.gl_journal_detail._table + " (" + _myGlobal._fieldAndComma(new string[] { 
                        _g.d.gl_journal_detail._book_code, _g.d.gl_journal_detail._doc_no, _g.d.gl_journal_detail._doc_date, _g.d.gl_journal_detail._line_number,
                        _g.d.gl_journal_detail._account_code, _g.d.gl_journal_detail._account_name, _g.d.gl_journal_detail._description,
                        _g.d.gl_journal_detail._debit_or_credit, _g.d.gl_journal_detail._debit, _g.d.gl_journal_detail._credit, _g.d.gl_journal_detail._trans_flag,
                        _g.d.gl_journal_detail._journal_type, 
                        _g.d.gl_journal_detail._branch_code, _g.d.gl_journal_detail._account_year, _g.d.gl_journal_detail._period_number
                        }) + ") values (" + _myGlobal._fieldAndComma(new string[] { 
                        "'" + _myGlobal._convertStrToQuery(__glStruct._bookCode) + "'", "'" + __docNoQuery + "'", "'" + _myGlobal._convertDateToQuery(__glStruct._docDate) + "'", __glDetail._lineNumber.ToString(),
                        "'" + _myGlobal._convertStrToQuery(__glDetail._accountCode) + "'","'" +  _myGlobal._convertStrToQuery(__glDetail._accountName) + "'", "'" + _myGlobal._convertStrToQuery(__glDetail._accountDescription) + "'", 
                        __glDetail._debitOrCredit.ToString(), __glDetail._debit.ToString(), __glDetail._credit.ToString(), __glStruct._transFlag.ToString(),
                        "0", 
                        "'" + _myGlobal._convertStrToQuery(__glDetail._branchCodeDetail.Length > 0 ? __glDetail._branchCodeDetail : __glStruct._branchCode) + "'", __glStruct._account_year.ToString(), __glStruct._account_period.ToString()
                        }) + ")"));
                }
                // Each dimension line points to a detail line through _lineNumber and
                // _lineNumberDetail and stores the code, name, percent and amount of its share.
                if (_g.g._companyProfile._use_department == 1)
                {
                    // department
                    for (int __line = 0; __line < __glStruct._glDepartmentDetail.Count; __line++)
                    {
                        _glDetailOtherStruct __other = __glStruct._glDepartmentDetail[__line];
                        __queryString.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.gl_journal_depart_list._table + " (" + _myGlobal._fieldAndComma(new string[] { 
                            _g.d.gl_journal_depart_list._book_code, _g.d.gl_journal_depart_list._doc_no, _g.d.gl_journal_depart_list._doc_date, _g.d.gl_journal_depart_list._line_number, _g.d.gl_journal_depart_list._line_number_detail,
                            _g.d.gl_journal_depart_list._account_code, _g.d.gl_journal_depart_list._account_name, 
                            _g.d.gl_journal_depart_list._department_code, _g.d.gl_journal_depart_list._department_name, 
                            _g.d.gl_journal_depart_list._allocate_persent, _g.d.gl_journal_depart_list._allocate_amount,
                            _g.d.gl_journal_depart_list._trans_flag,
                            _g.d.gl_journal_depart_list._journal_type, 
                            _g.d.gl_journal_depart_list._account_year, _g.d.gl_journal_depart_list._period_number}) + ") values (" + _myGlobal._fieldAndComma(new string[] { 
                            "'" + _myGlobal._convertStrToQuery(__glStruct._bookCode) + "'", "'" + __docNoQuery + "'", "'" + _myGlobal._convertDateToQuery(__glStruct._docDate) + "'", __other._lineNumber.ToString(), __other._lineNumberDetail.ToString(),
                            "'" + _myGlobal._convertStrToQuery(__other._accountCode) + "'","'" +  _myGlobal._convertStrToQuery(__other._accountName) + "'",
                            "'" + _myGlobal._convertStrToQuery(__other._code) + "'", "'" + _myGlobal._convertStrToQuery(__other._name_1) + "'", 
                            __other._percent.ToString(), __other._amount.ToString(), 
                            __glStruct._transFlag.ToString(),
                            "0", __glStruct._account_year.ToString(),
                            __glStruct._account_period.ToString()}) + ")"));
                    }
                }
                // Project lines use the same column layout as department lines, with project code
                // and name.
                if (_g.g._companyProfile._use_project == 1)
                {
                    // project
                    for (int __line = 0; __line < __glStruct._glProjectDetail.Count; __line++)
                    {
                        _glDetailOtherStruct __other = __glStruct._glProjectDetail[__line];
                        __queryString.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.gl_journal_project_list._table + " (" + _myGlobal._fieldAndComma(new string[] { 
                            _g.d.gl_journal_project_list._book_code, _g.d.gl_journal_project_list._doc_no, _g.d.gl_journal_project_list._doc_date, _g.d.gl_journal_project_list._line_number, _g.d.gl_journal_project_list._line_number_detail,
                            _g.d.gl_journal_project_list._account_code, _g.d.gl_journal_project_list._account_name, 
                            _g.d.gl_journal_project_list._project_code, _g.d.gl_journal_project_list._project_name, 
                            _g.d.gl_journal_project_list._allocate_persent, _g.d.gl_journal_project_list._allocate_amount,
                            _g.d.gl_journal_project_list._trans_flag,
                            _g.d.gl_journal_project_list._journal_type, 
                            _g.d.gl_journal_project_list._account_year, _g.d.gl_journal_project_list._period_number}) + ") values (" + _myGlobal._fieldAndComma(new string[] { 
                            "'" + _myGlobal._convertStrToQuery(__glStruct._bookCode) + "'", "'" + __docNoQuery + "'", "'" + _myGlobal._convertDateToQuery(__glStruct._docDate) + "'", __other._lineNumber.ToString(), __other._lineNumberDetail.ToString(),
                            "'" + _myGlobal._convertStrToQuery(__other._accountCode) + "'","'" +  _myGlobal._convertStrToQuery(__other._accountName) + "'",
                            "'" + _myGlobal._convertStrToQuery(__other._code) + "'", "'" + _myGlobal._convertStrToQuery(__other._name_1) + "'", 
                            __other._percent.ToString(), __other._amount.ToString(), 
                            __glStruct._transFlag.ToString(),
                            "0", __glStruct._account_year.ToString(),
                            __glStruct._account_period.ToString()}) + ")"));
                    }
                }
                // Allocation lines use the same layout, with allocate code and name.
                if (_g.g._companyProfile._use_allocate == 1)
                {
                    // Allocate
                    for (int __line = 0; __line < __glStruct._glAllocateDetail.Count; __line++)
                    {
                        _glDetailOtherStruct __other = __glStruct._glAllocateDetail[__line];
                        __queryString.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.gl_journal_allocate_list._table + " (" + _myGlobal._fieldAndComma(new string[] { 
                            _g.d.gl_journal_allocate_list._book_code, _g.d.gl_journal_allocate_list._doc_no, _g.d.gl_journal_allocate_list._doc_date, _g.d.gl_journal_allocate_list._line_number, _g.d.gl_journal_allocate_list._line_number_detail,
                            _g.d.gl_journal_allocate_list._account_code, _g.d.gl_journal_allocate_list._account_name, 
                            _g.d.gl_journal_allocate_list._allocate_code, _g.d.gl_journal_allocate_list._allocate_name, 
                            _g.d.gl_journal_allocate_list._allocate_persent, _g.d.gl_journal_allocate_list._allocate_amount,
                            _g.d.gl_journal_allocate_list._trans_flag,
                            _g.d.gl_journal_allocate_list._journal_type, 
                            _g.d.gl_journal_allocate_list._account_year, _g.d.gl_journal_allocate_list._period_number}) + ") values (" + _myGlobal._fieldAndComma(new string[] { 
                            "'" + _myGlobal._convertStrToQuery(__glStruct._bookCode) + "'", "'" + __docNoQuery + "'", "'" + _myGlobal._convertDateToQuery(__glStruct._docDate) + "'", __other._lineNumber.ToString(), __other._lineNumberDetail.ToString(),
                            "'" + _myGlobal._convertStrToQuery(__other._accountCode) + "'","'" +  _myGlobal._convertStrToQuery(__other._accountName) + "'",
                            "'" + _myGlobal._convertStrToQuery(__other._code) + "'", "'" + _myGlobal._convertStrToQuery(__other._name_1) + "'", 
                            __other._percent.ToString(), __other._amount.ToString(), 
                            __glStruct._transFlag.ToString(),
                            "0", __glStruct._account_year.ToString(),
                            __glStruct._account_period.ToString()}) + ")"));
                    }
                }
                    // Site lines go to the side list table and are gated by the unit flag, the
                    // same flag used for their delete above.
                    if (_g.g._companyProfile._use_unit == 1)
                    {
                        // Site
                        for (int __line = 0; __line < __glStruct._glSideDetail.Count; __line++)
                        {
                            _glDetailOtherStruct __other = __glStruct._glSideDetail[__line];
                            __queryString.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.gl_journal_side_list._table + " (" + _myGlobal._fieldAndComma(new string[] { 
                            _g.d.gl_journal_side_list._book_code, _g.d.gl_journal_side_list._doc_no, _g.d.gl_journal_side_list._doc_date, _g.d.gl_journal_side_list._line_number, _g.d.gl_journal_side_list._line_number_detail,
                            _g.d.gl_journal_side_list._account_code, _g.d.gl_journal_side_list._account_name, 
                            _g.d.gl_journal_side_list._side_code, _g.d.gl_journal_side_list._side_name, 
                            _g.d.gl_journal_side_list._allocate_persent, _g.d.gl_journal_side_list._allocate_amount,
                            _g.d.gl_journal_side_list._trans_flag,
                            _g.d.gl_journal_side_list._journal_type, 
                            _g.d.gl_journal_side_list._account_year, _g.d.gl_journal_side_list._period_number}) + ") values (" + _myGlobal._fieldAndComma(new string[] { 
                            "'" + _myGlobal._convertStrToQuery(__glStruct._bookCode) + "'", "'" + __docNoQuery + "'", "'" + _myGlobal._convertDateToQuery(__glStruct._docDate) + "'", __other._lineNumber.ToString(), __other._lineNumberDetail.ToString(),
                            "'" + _myGlobal._convertStrToQuery(__other._accountCode) + "'","'" +  _myGlobal._convertStrToQuery(__other._accountName) + "'",
                            "'" + _myGlobal._convertStrToQuery(__other._code) + "'", "'" + _myGlobal._convertStrToQuery(__other._name_1) + "'", 
                            __other._percent.ToString(), __other._amount.ToString(), 
                            __glStruct._transFlag.ToString(),
                            "0", __glStruct._account_year.ToString(),
                            __glStruct._account_period.ToString()}) + ")"));
                        }
                    }

                    // Job lines, gated by the job flag, in the same layout as the other
                    // dimensions.
                    if (_g.g._companyProfile._use_job == 1)
                    {
                        // ใบสั่งงาน
                        for (int __line = 0; __line < __glStruct._glJobDetail.Count; __line++)
                        {
                            _glDetailOtherStruct __other = __glStruct._glJobDetail[__line];
                            __queryString.Append(_myUtil._convertTextToXmlForQuery("insert into " + _g.d.gl_journal_job_list._table + " (" + _myGlobal._fieldAndComma(new string[] { 
                            _g.d.gl_journal_job_list._book_code, _g.d.gl_journal_job_list._doc_no, _g.d.gl_journal_job_list._doc_date, _g.d.gl_journal_job_list._line_number, _g.d.gl_journal_job_list._line_number_detail,
                            _g.d.gl_journal_job_list._account_code, _g.d.gl_journal_job_list._account_name, 
                            _g.d.gl_journal_job_list._job_code, _g.d.gl_journal_job_list._job_name, 
                            _g.d.gl_journal_job_list._allocate_persent, _g.d.gl_journal_job_list._allocate_amount,
                            _g.d.gl_journal_job_list._trans_flag,
                            _g.d.gl_journal_job_list._journal_type, 
                            _g.d.gl_journal_job_list._account_year, _g.d.gl_journal_job_list._period_number}) + ") values (" + _myGlobal._fieldAndComma(new string[] { 
                            "'" + _myGlobal._convertStrToQuery(__glStruct._bookCode) + "'", "'" + __docNoQuery + "'", "'" + _myGlobal._convertDateToQuery(__glStruct._docDate) + "'", __other._lineNumber.ToString(), __other._lineNumberDetail.ToString(),
                            "'" + _myGlobal._convertStrToQuery(__other._accountCode) + "'","'" +  _myGlobal._convertStrToQuery(__other._accountName) + "'",
                            "'" + _myGlobal._convertStrToQuery(__other._code) + "'", "'" + _myGlobal._convertStrToQuery(__other._name_1) + "'", 
                            __other._percent.ToString(), __other._amount.ToString(), 
                            __glStruct._transFlag.ToString(),
                            "0", __glStruct._account_year.ToString(),
                            __glStruct._account_period.ToString()}) + ")"));
                        }
                    }
            }
            // The batch is sent only after every document has been appended, so one call carries
            // all deletes and inserts for the whole batch.
            __queryString.Append("</node>");
            string __queryResult = __queryString.ToString();
            string __result = _myFrameWorkQuery._queryList(_myGlobal._databaseName, __queryResult);
            // A non-empty result from _queryList is reported as a message; an empty result
            // triggers no extra message.
            if (__result.Length > 0)
            {
                _updateProcessMessage(__result, false);
            }
            _updateProcessMessage("Save (" + countRecord.ToString() + "/" + maxRecord.ToString() + ") Records", false);
        }
        /// <summary>
        /// Linear search of the full chart of accounts by exact code; returns null when the chart
        /// is not loaded yet or no account matches.
        /// </summary>
        glChartOfAccount _findGlChartOfAccountEventArgs(string code)
        {
            if (glChartOfAccounts != null)
            {
                return glChartOfAccounts.Find(delegate (glChartOfAccount x) { return x.code == code; });
            }
            return null;
        }
        /// <summary>
        /// Looks up a product among those fetched for the collected codes; returns null before
        /// _loadDataForProcess has loaded them or when the code was never buffered.
        /// </summary>
        Inventory _findInventoryEventArgs(string code)
        {
            if (inventories != null)
            {
                return inventories.Find(delegate (Inventory x) { return x.code == code; });
            }
            return null;
        }
    }
}

/*
 * Loads transaction headers, detail lines and one detail table per enabled cost dimension
 * (department, project, allocation, site, job), either for one document or for a date range, and
 * passes them on to processWithData. The loaders and processDist share the same class fields
 * (_icTrans, _icTransDetail and the _icTransDetail* dimension tables), and both are gated by the
 * same company-profile flags. So a dimension table is filled only when its flag is 1, and
 * processDist only distributes to dimensions whose flag is 1. _getSum totals one column of a
 * detail table for a given transaction flag and document number. isCancelDocScreen classifies a
 * numeric transaction flag against a fixed set of enum members.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using MyLib;

namespace VELRETEC
{
    public partial class _transProcessUserControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Runs _processByDist once for each enabled dimension, in a fixed order: department,
        /// project, allocation, site, job. A dimension is processed when its detail table has rows
        /// or its header-level code string is non-empty, so a document with no per-line split but a
        /// header code still gets distributed. Because of short-circuiting, the code string is only
        /// read when the table is null or empty; in that case it must not be null or Length throws.
        /// A disabled dimension is skipped even if its table holds rows.
        /// </summary>
        public void processDist(string docNo, string accountCode, _g.g._transControlTypeEnum transFlagCompare, string __item_code, int __line_number, _glStruct glTemp, _glDetailStruct __glDetailTemp, decimal __amount, Boolean isDebit, string extraWhere)
        {
            if (_g.g._companyProfile._use_department == 1)
            {
                if ((_icTransDetailDepartment != null && _icTransDetailDepartment.Rows.Count > 0) || (_departmentCode.Length > 0))
                {
                    _processByDist(_accountDistType.แผนก, _icTransDetailDepartment, docNo, accountCode, transFlagCompare, __item_code, __line_number, glTemp, __glDetailTemp, __amount, isDebit, "");
                }
            }
            if (_g.g._companyProfile._use_project == 1)
            {
                if ((_icTransDetailProject != null && _icTransDetailProject.Rows.Count > 0) || (_projectCode.Length > 0))
                {
                    _processByDist(_accountDistType.โครงการ, _icTransDetailProject, docNo, accountCode, transFlagCompare, __item_code, __line_number, glTemp, __glDetailTemp, __amount, isDebit, "");
                }
            }
            if (_g.g._companyProfile._use_allocate == 1)
            {
                if ((_icTransDetailAllocate != null && _icTransDetailAllocate.Rows.Count > 0) || (_allocateCode.Length > 0))
                {
                    _processByDist(_accountDistType.การจัดสรร, _icTransDetailAllocate, docNo, accountCode, transFlagCompare, __item_code, __line_number, glTemp, __glDetailTemp, __amount, isDebit, "");
                }
            }
            if (_g.g._companyProfile._use_unit == 1)
            {
                if ((_icTransDetailSite != null && _icTransDetailSite.Rows.Count > 0) || (_siteCode.Length > 0))
                {
                    _processByDist(_accountDistType.หน่วยงาน, _icTransDetailSite, docNo, accountCode, transFlagCompare, __item_code, __line_number, glTemp, __glDetailTemp, __amount, isDebit, "");
                }
            }
            if (_g.g._companyProfile._use_job == 1)
            {
                if ((_icTransDetailJobs != null && _icTransDetailJobs.Rows.Count > 0) || (_jobCode.Length > 0))
                {
                    _processByDist(_accountDistType.งาน, _icTransDetailJobs, docNo, accountCode, transFlagCompare, __item_code, __line_number, glTemp, __glDetailTemp, __amount, isDebit, "");
                }
            }
        }

        /// <summary>
        /// Sums fieldName over the rows whose transaction flag and document number match, plus any
        /// extra filter. Each cell is converted with ToString and parsed by _decimalPhase, so the
        /// column can hold any type. For example, two matching rows holding 100 and 50.25 give
        /// 150.25. An empty table returns 0 without running Select.
        /// </summary>
        private decimal _getSum(DataTable icTransDetail, _g.g._transControlTypeEnum transFlagCompare, string docNo, string fieldName, string extraWhere)
        {
            decimal _totalAmount = 0M;
            if (icTransDetail.Rows.Count > 0)
            {
                DataRow[] __worksheetRow;
                // The DataTable.Select expression is "flag = N and doc_no = 'quoted' " followed by
                // extraWhere. Any non-empty extraWhere must therefore start with its own connector
                // such as "and ...". The numeric flag comes from mapping transFlagCompare through
                // _transFlagGlobal.
                __worksheetRow = icTransDetail.Select(_g.d.ic_trans_detail._trans_flag + " = " + _g.g._transFlagGlobal._transFlag(transFlagCompare).ToString() + " and " + _g.d.ic_trans_detail._doc_no + " = " + _quoteLiteral(docNo) + " " + extraWhere);
                if (__worksheetRow.Length > 0)
                {
                    for (int __row = 0; __row < __worksheetRow.Length; __row++)
                    {
                        // Row values are added in the order Select returns them. A value that
                        // _decimalPhase cannot parse contributes whatever that helper returns for
                        // it.
                        _totalAmount = _totalAmount + MyLib._myGlobal._decimalPhase(__worksheetRow[__row][fieldName].ToString());
                    }
                }
            }
            return _totalAmount;
        }

        /// <summary>
        /// Wraps a value in single quotes and doubles any embedded quote, so O'Neil becomes
        /// 'O''Neil'. Null becomes ''. The same quoting feeds both DataTable.Select filters and the
        /// date and document arguments passed to _processQuery.
        /// </summary>
        private static string _quoteLiteral(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Same as the five-argument overload, with no extra filter.
        /// </summary>
        private decimal _getSum(DataTable icTransDetail, _g.g._transControlTypeEnum transFlagCompare, string docNo, string fieldName)
        {
            return _getSum(icTransDetail, transFlagCompare, docNo, fieldName, "");
        }

        /// <summary>
        /// Delegates to the four-argument _getSum, so it behaves exactly like it.
        /// </summary>
        private decimal _getSumMain(DataTable icTransDetail, _g.g._transControlTypeEnum transFlagCompare, string docNo, string fieldName)
        {
            return _getSum(icTransDetail, transFlagCompare, docNo, fieldName);
        }

        /// <summary>
        /// Date-range load that always passes isSave = true to processWithData.
        /// </summary>
        void _processByDate(string dateBegin, string dateEnd)
        {
            _processByDate(dateBegin, dateEnd, true);
        }

        /// <summary>
        /// Exposes the _glTransTemp list itself, not a copy. Changes a caller makes through the
        /// getter are visible to this control, and the setter replaces the list the control holds.
        /// </summary>
        public List<_glStruct> getGLTrans
        {
            get
            {
                return _glTransTemp;
            }
            set
            {
                _glTransTemp = value;
            }
        }

        /// <summary>
        /// Loads a single document: the same date is used as both range ends, and the document
        /// format code and number narrow it further. It then runs processWithData with isSave =
        /// true.
        /// </summary>
        void _processByDoc(string docDate, string docNo, string doc_format_code)
        {
            // The default framework object is replaced only when a report web-service URL is
            // configured. In that case the connection is built against that URL as PostgreSql,
            // with the current database name set before _findDatabaseType is called.
            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
            if (_g.g._companyProfile._report_webservice_url.Length > 0)
            {
                _myFrameWork = new _myFrameWork(_g.g._companyProfile._report_webservice_url, MyLib._myGlobal._databaseConfig, MyLib._myGlobal._databaseType.PostgreSql);
                _myFrameWork.databaseName = MyLib._myGlobal._databaseName;
                _myFrameWork._findDatabaseType();
            }
            // คิวรี่ข้อมูลทั้งหมด
            System.Text.StringBuilder __query = new System.Text.StringBuilder();
            // The returned array holds the header query at index 0, the detail query at index 1,
            // and the dimension queries at the _trans*TableIdx indices.
            string[] __queryDocList = _processQuery(_quoteLiteral(docDate), _quoteLiteral(docDate), doc_format_code, docNo);
            // All queries are wrapped as XML under one <node> root so _queryListGetData runs them
            // in one batch. Each query is converted to XML-safe text first.
            __query.Append(_myGlobal._xmlHeader + "<node>");
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[0]));
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[1]));
            // A dimension's query is added only when its profile flag is 1, in the same order that
            // processDist later uses.
            if (_g.g._companyProfile._use_department == 1)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[_transDepartmentTableIdx]));
            }
            if (_g.g._companyProfile._use_project == 1)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[_transProjectTableIdx]));
            }
            if (_g.g._companyProfile._use_allocate == 1)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[_transAllocateTableIdx]));
            }
            if (_g.g._companyProfile._use_unit == 1)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[_transSiteTableIdx]));
            }
            if (_g.g._companyProfile._use_job == 1)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[_transJobsTableIdx]));
            }
            __query.Append("</node>");
            string ___query = __query.ToString();
            // The result list is read back with the same index constants used to pick the queries.
            // Each constant must therefore equal the position its query actually takes in the
            // batch for the current set of enabled flags.
            _getData = _myFrameWork._queryListGetData(MyLib._myGlobal._databaseName, ___query);
            // Each result entry is a DataSet whose first table holds that query's rows. Index 0 is
            // the headers and index 1 is the detail lines.
            _icTrans = ((DataSet)_getData[0]).Tables[0];
            _icTransDetail = ((DataSet)_getData[1]).Tables[0];
            // A disabled dimension's table field is not touched here, so it keeps whatever value
            // it already had.
            if (_g.g._companyProfile._use_department == 1)
            {
                _icTransDetailDepartment = ((DataSet)_getData[_transDepartmentTableIdx]).Tables[0];
            }
            if (_g.g._companyProfile._use_project == 1)
            {
                _icTransDetailProject = ((DataSet)_getData[_transProjectTableIdx]).Tables[0];
            }
            if (_g.g._companyProfile._use_allocate == 1)
            {
                _icTransDetailAllocate = ((DataSet)_getData[_transAllocateTableIdx]).Tables[0];
            }
            if (_g.g._companyProfile._use_unit == 1)
            {
                _icTransDetailSite = ((DataSet)_getData[_transSiteTableIdx]).Tables[0];
            }
            if (_g.g._companyProfile._use_job == 1)
            {
                _icTransDetailJobs = ((DataSet)_getData[_transJobsTableIdx]).Tables[0];
            }
            // Hands the freshly loaded tables to processWithData with saving on.
            processWithData(true);
        }

        /// <summary>
        /// Same load as _processByDoc but over dateBegin to dateEnd with no document filter. isSave
        /// is passed straight through to processWithData, which lets callers run the processing
        /// without saving.
        /// </summary>
        void _processByDate(string dateBegin, string dateEnd, bool isSave)
        {
            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork();
            if (_g.g._companyProfile._report_webservice_url.Length > 0)
            {
                _myFrameWork = new _myFrameWork(_g.g._companyProfile._report_webservice_url, MyLib._myGlobal._databaseConfig, MyLib._myGlobal._databaseType.PostgreSql);
                _myFrameWork.databaseName = MyLib._myGlobal._databaseName;
                _myFrameWork._findDatabaseType();
            }
            // คิวรี่ข้อมูลทั้งหมด
            System.Text.StringBuilder __query = new System.Text.StringBuilder();
            // Both dates are quoted as SQL string literals before _processQuery builds the queries
            // from them.
            string[] __queryDocList = _processQuery(_quoteLiteral(dateBegin), _quoteLiteral(dateEnd));
            __query.Append(_myGlobal._xmlHeader + "<node>");
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[0]));
            __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[1]));
            if (_g.g._companyProfile._use_department == 1)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[_transDepartmentTableIdx]));
            }
            if (_g.g._companyProfile._use_project == 1)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[_transProjectTableIdx]));
            }
            if (_g.g._companyProfile._use_allocate == 1)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[_transAllocateTableIdx]));
            }
            if (_g.g._companyProfile._use_unit == 1)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[_transSiteTableIdx]));
            }
            if (_g.g._companyProfile._use_job == 1)
            {
                __query.Append(MyLib._myUtil._convertTextToXmlForQuery(__queryDocList[_transJobsTableIdx]));
            }
            __query.Append("</node>");
            string ___query = __query.ToString();
            // Replaces _getData and every table field below on each call, so data from an earlier
            // load is overwritten, except for disabled dimensions.
            _getData = _myFrameWork._queryListGetData(MyLib._myGlobal._databaseName, ___query);
            _icTrans = ((DataSet)_getData[0]).Tables[0];
            _icTransDetail = ((DataSet)_getData[1]).Tables[0];
            if (_g.g._companyProfile._use_department == 1)
            {
                _icTransDetailDepartment = ((DataSet)_getData[_transDepartmentTableIdx]).Tables[0];
            }
            if (_g.g._companyProfile._use_project == 1)
            {
                _icTransDetailProject = ((DataSet)_getData[_transProjectTableIdx]).Tables[0];
            }
            if (_g.g._companyProfile._use_allocate == 1)
            {
                _icTransDetailAllocate = ((DataSet)_getData[_transAllocateTableIdx]).Tables[0];
            }
            if (_g.g._companyProfile._use_unit == 1)
            {
                _icTransDetailSite = ((DataSet)_getData[_transSiteTableIdx]).Tables[0];
            }
            if (_g.g._companyProfile._use_job == 1)
            {
                _icTransDetailJobs = ((DataSet)_getData[_transJobsTableIdx]).Tables[0];
            }
            // Processing runs only after all enabled tables are assigned, since it reads them from
            // the shared fields.
            processWithData(isSave);
        }

        /// <summary>
        /// Forwards a progress message and its clear flag unchanged to _updateProcessMessage.
        /// </summary>
        void TransprocessGLEntry_onProcessMessageEventArgs(string mesage, bool clear)
        {
            _updateProcessMessage(mesage, clear);
        }

        /// <summary>
        /// Maps the numeric flag to an enum member with _transFlagByNumber and checks it against
        /// the listed members. Any member not in the list makes the method return false.
        /// </summary>
        bool isCancelDocScreen(int transFlag)
        {
            _g.g._transControlTypeEnum returnFlag = _g.g._transFlagGlobal._transFlagByNumber(transFlag);
            if (returnFlag == _g.g._transControlTypeEnum.ลดสินค้าคงเหลือ
                || returnFlag == _g.g._transControlTypeEnum.ลดวัตถุดิบ
                || returnFlag == _g.g._transControlTypeEnum.ลดสินทรัพย์
                || returnFlag == _g.g._transControlTypeEnum.ลดค่าใช้จ่ายอื่นๆ
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกเพิ่มสินค้าคงเหลือ
                || returnFlag == _g.g._transControlTypeEnum.ซื้อสินค้า
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกซื้อสินค้า
                || returnFlag == _g.g._transControlTypeEnum.ซื้อสินค้าและชำระเงิน
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกซื้อสินค้าแบบชำระเงินทันที
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกลดสินค้าคงเหลือ
                || returnFlag == _g.g._transControlTypeEnum.ลดราคาสินค้าซื้อ
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกลดราคาสินค้าซื้อ
                || returnFlag == _g.g._transControlTypeEnum.ลดหนี้สินค้าคงเหลือ
                || returnFlag == _g.g._transControlTypeEnum.ซื้อสินทรัพย์
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกซื้อสินทรัพย์
                || returnFlag == _g.g._transControlTypeEnum.ซื้อ_บริการหรือค่าใช้จ่าย
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกซื้อ_บริการหรือค่าใช้จ่าย
                || returnFlag == _g.g._transControlTypeEnum.ลดราคาสินทรัพย์
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกลดราคาสินทรัพย์
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกลดราคา_บริการหรือค่าใช้จ่าย
                || returnFlag == _g.g._transControlTypeEnum.เพิ่มภาษี
                || returnFlag == _g.g._transControlTypeEnum.ลดหนี้เจ้าหนี้
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกลดหนี้เจ้าหนี้
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกลดค่าใช้จ่าย
                || returnFlag == _g.g._transControlTypeEnum.รับชำระหนี้
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกรับชำระหนี้
                || returnFlag == _g.g._transControlTypeEnum.รับชำระหนี้โดยไม่อ้างอิงใบกำกับ
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกรับชำระหนี้โดยไม่อ้างอิงใบกำกับ
                || returnFlag == _g.g._transControlTypeEnum.รับชำระ_บริการหรือค่าใช้จ่าย
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกชำระ_บริการหรือค่าใช้จ่าย
                || returnFlag == _g.g._transControlTypeEnum.รับชำระหนี้แบบเงินสด
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกรับชำระหนี้แบบเงินสด
                || returnFlag == _g.g._transControlTypeEnum.ขายสินค้าและรับชำระเงิน
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกขายสินค้าแบบรับชำระเงินทันที
                || returnFlag == _g.g._transControlTypeEnum.เพิ่มหนี้สินค้าคงเหลือ
                || returnFlag == _g.g._transControlTypeEnum.ลดหนี้ลูกหนี้
                || returnFlag == _g.g._transControlTypeEnum.ขายสินค้า
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกขายสินค้า
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกเพิ่มหนี้สินค้า
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกลดหนี้ลูกหนี้
                || returnFlag == _g.g._transControlTypeEnum.ลดราคาสินค้าขาย
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกลดราคาสินค้าขาย
                || returnFlag == _g.g._transControlTypeEnum.ขายสินทรัพย์
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกขายสินทรัพย์
                || returnFlag == _g.g._transControlTypeEnum.ลดราคาสินทรัพย์ออกจากบัญชี
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกลดราคาสินทรัพย์ออกจากบัญชี
                || returnFlag == _g.g._transControlTypeEnum.ลดราคาสินค้าคงเหลือ
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกลดราคา_สินค้าคงเหลือ
                || returnFlag == _g.g._transControlTypeEnum.ขายบริการหรือค่าใช้จ่าย
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกขาย_บริการหรือค่าใช้จ่าย
                || returnFlag == _g.g._transControlTypeEnum.ปรับราคาสินค้าคงเหลือ
                || returnFlag == _g.g._transControlTypeEnum.ยกเลิกปรับราคาสินค้าคงเหลือ
            )
            {
                // Reached only when the mapped flag equals one of the members listed above.
                return true;
            }
            else
            {
                // Any flag outside the list, for example one mapped to a member not named here,
                // ends here.
                return false;
            }
        }
    }
}

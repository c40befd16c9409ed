/*
 * Resolves the screen layout (view template) for a screen code by first querying two configurable
 * database tables for a custom layout and, failing that, by reading an XML template through
 * XmlSerializer. FindViewTemplate ties the two sources together and wraps the chosen _erpViewTable
 * in a FindViewTemplateResult that records which source won. The database path rebuilds the same
 * _erpViewTable/_erpViewColumn shape that the XML path deserializes, so callers can treat both
 * alike. The load methods give several ways to read the same XML schema: stream, string, file, or
 * the data stream named by _myGlobal._dataViewTemplateXmlFileName.
 */
namespace MyLib
{
    /// <summary>
    /// One screen's layout: header settings held as XML attributes of a screen element, plus its
    /// columns in detail.
    /// </summary>
    public class _erpViewTable
    {
        [System.Xml.Serialization.XmlAttributeAttribute("screen_code")]
        public string screen_code {get;set;}
        [System.Xml.Serialization.XmlAttributeAttribute("name_1")]
        public string name_1{get;set;}
        [System.Xml.Serialization.XmlAttributeAttribute("name_2")]
        public string name_2{get; set;}
        [System.Xml.Serialization.XmlAttributeAttribute("table_name")]
        public string table_name{get; set;}
        [System.Xml.Serialization.XmlAttributeAttribute("table_list")]
        public string table_list{get; set;} 
        [System.Xml.Serialization.XmlAttributeAttribute("sort")]
        public string sort{get;set;}
        [System.Xml.Serialization.XmlAttributeAttribute("filter")]
        public string filter{get; set;}
        [System.Xml.Serialization.XmlAttributeAttribute("width_by_persent")]
        public bool width_by_persent{get;set;} = false;
        /// <summary>
        /// Has no attribute mapping, so XmlSerializer treats it as a child element named sort_mode
        /// rather than an attribute; the database path sets it to 1 only for a stored "1",
        /// otherwise 0.
        /// </summary>
        public int sort_mode{get;set;} = 0;
        [System.Xml.Serialization.XmlElement(ElementName="detail")]
        public System.Collections.Generic.List<_erpViewColumn> detail{get;set;}
    }
    /// <summary>
    /// Root element "node" holding every screen element of the XML template.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(ElementName="node")]
    public class _erpViewTemplate
    {        [System.Xml.Serialization.XmlElement(ElementName="screen")]
        public System.Collections.Generic.List<_erpViewTable> screen{get; set;}
    }

    /// <summary>
    /// Read-only pair of a layout and whether it came from the custom database tables (true) or the
    /// XML template (false).
    /// </summary>
    public class FindViewTemplateResult
    {
        private bool _isCustomViewTemplate = false;
        private _erpViewTable _viewTableResult;

        public bool IsCustomViewTemplate
        {
            get { return _isCustomViewTemplate; }
        }
        public _erpViewTable ViewTable
        {
            get { return _viewTableResult; }
        }

        public FindViewTemplateResult(bool isCustomViewTemplate, _erpViewTable viewTable)
        {
            this._isCustomViewTemplate = isCustomViewTemplate;
            this._viewTableResult = viewTable;
        }
    
    }
    public class _smlViewTemplate
    {
        /// <summary>
        /// Connection name is copied from _myGlobal._databaseName when the object is built, so a
        /// later change to the global does not affect an existing instance unless this field is
        /// reassigned.
        /// </summary>
        _myFrameWork _myFrameWork = new _myFrameWork();
        public string _connectDatabaseName = "";
        public _smlViewTemplate()
        {
            _connectDatabaseName = _myGlobal._databaseName;
        }

        /// <summary>
        /// Custom layouts take priority; the XML lookup runs only when the database gives null. The
        /// ViewTable can still be null if neither source has the screen, with IsCustomViewTemplate
        /// false.
        /// </summary>
        public FindViewTemplateResult FindViewTemplate(string screenCode, int groupCode)
        {
            _erpViewTable viewTable = FindViewTemplateCustom(screenCode, groupCode);
            bool isCustomViewTemplate = false;
            if (viewTable != null)
            {
                isCustomViewTemplate = true;
            }
            else
            {
                viewTable = FindViewTemplateSystem(screenCode);
            }
            var result = new FindViewTemplateResult(isCustomViewTemplate, viewTable);
            return result;
        }

        //find in xml
        public _erpViewTable FindViewTemplateSystem(string screenCode)
        {
            _erpViewTable viewTable = null;
            _erpViewTemplate tempTemplate = LoadTemplate();
            // Matching ignores case by upper-casing both sides; the first matching screen element
            // is returned, or null when none matches.
            viewTable = tempTemplate.screen.Find(x => x.screen_code.ToUpper() == screenCode.ToUpper());
            return viewTable;
        }

        /// <summary>
        /// Maps a numeric type code to a column type name by position in the list below, e.g. "2"
        /// gives "int" and "6" gives "date"; a code of 9 or more gives "".
        /// </summary>
        public string convertColumnTypeNumberFromWebServiceToDataType(string numberTypeStr)
        {
            int numberType = _myGlobal._intPhase(numberTypeStr);
            System.Collections.Generic.List<string> ColumnType = new System.Collections.Generic.List<string>
            {
                "varchar","currency","int","tinyint","smallint","float","date","image","text"
            };
            if (ColumnType.Count > numberType)
            {
                return ColumnType[numberType];
            }
            return "";
        }

        //find in server
        public _erpViewTable FindViewTemplateCustom(string screenCode, int groupCode)
        {
            _erpViewTable viewTable = null;
            if (_myGlobal._tableCustomNameView != null && _myGlobal._tableCustomNameViewColumn != null
                && _myGlobal._tableCustomNameView.Length > 0 && _myGlobal._tableCustomNameViewColumn.Length > 0)
            {
                // screenCode is upper-cased and its single quotes are doubled so it stays inside
                // the quoted literal; groupCode is an int and is appended as is. Rows for the
                // shared group 1 and for the caller's group are fetched together, ordered by
                // column_number.
                string sql = "select * from " + _myGlobal._tableCustomNameView + "," + _myGlobal._tableCustomNameViewColumn + " where "
                    + _myGlobal._addUpper(_myGlobal._tableCustomNameView + ".screen_code") + @"='" + screenCode.ToUpper().Replace("'", "''") + @"' "
                    + " and (screen_group=1 or screen_group=" + groupCode + ") "
                    + " and (" + _myGlobal._addUpper(_myGlobal._tableCustomNameView + ".screen_code") + "=" + _myGlobal._addUpper(_myGlobal._tableCustomNameViewColumn + ".screen_code") + ") "
                    + " order by column_number";
                System.Data.DataSet tempData = _myFrameWork._query(_connectDatabaseName, sql.ToString());
                if (tempData.Tables.Count > 0 && tempData.Tables[0].Rows.Count > 0)
                {
                    
                    // A group-specific layout wins outright over group 1, and rows are never
                    // mixed. With groupCode 5 and rows for groups 1 and 5, only the group 5 rows
                    // are used; if only group 1 rows exist, those are used.
                    System.Data.DataRow[] dr = tempData.Tables[0].Select("screen_group=" + groupCode);
                    if (dr.Length == 0)
                    {
                        dr = tempData.Tables[0].Select("screen_group=1");
                    }
                    if (dr.Length>0)
                    {
                        
                        // have column
                        var _name_1 = dr[0]["name_1"].ToString();
                        // Header values come from the first selected row only, because the join
                        // repeats them on every column row.
                        var _name_2 = dr[0]["name_2"].ToString();
                        var _table_name = dr[0]["table_name"].ToString();
                        var _table_list = dr[0]["table_list"].ToString();
                        bool _width_by_persent = dr[0]["width_persent"].ToString().Equals("1");
                        var _sort = dr[0]["sort"].ToString(); ;
                        int _sort_mode = dr[0]["sort_mode"].ToString().Equals("1") ? 1 : 0;
                        var _filter = dr[0]["filter"].ToString();
                        // column_field_search is optional in the table; -1 marks it absent so each
                        // column then gets an empty search field.
                        var columnNoSearchOrdinal = tempData.Tables[0].Columns.Contains("column_field_search") ? tempData.Tables[0].Columns["column_field_search"].Ordinal : -1;

                        // screen_code is not set on a layout built here.
                        viewTable = new _erpViewTable();
                        viewTable.name_1 = _name_1;
                        viewTable.name_2 = _name_2;
                        viewTable.table_name = _table_name;
                        viewTable.table_list = _table_list;
                        viewTable.sort = _sort;
                        viewTable.filter = _filter;
                        viewTable.width_by_persent = _width_by_persent;
                        viewTable.sort_mode = _sort_mode;
                        viewTable.detail = new System.Collections.Generic.List<_erpViewColumn>();

                        // Each selected row becomes one column, in the order the rows come back
                        // from Select.
                        for (int i = 0; i < dr.Length; i++)
                        {
                            var _column_name = dr[i]["column_name"].ToString();
                            var _column_name_2 = dr[i]["column_name_2"].ToString();
                            var _column_field_name = dr[i]["column_field_name"].ToString(); ;
                            var _column_field_sort = dr[i]["column_field_sort"].ToString(); ;
                            // column_type is stored as a number and turned into a type name; codes
                            // outside the list give "".
                            var _column_type = convertColumnTypeNumberFromWebServiceToDataType(dr[i]["column_type"].ToString());
                            var _column_format = dr[i]["column_format"].ToString();
                            var _column_resource = dr[i]["column_resource"].ToString();
                            
                            string _column_field_search = "";
                            if (columnNoSearchOrdinal != -1)
                            {
                                _column_field_search = dr[i].ItemArray[columnNoSearchOrdinal].ToString();
                            }
                            int _column_width = _myGlobal._intPhase(dr[i]["column_width"].ToString());
                            // Only a stored "1" turns off searching for the column; any other
                            // value gives 0.
                            int _column_no_search = dr[i]["column_no_search"].ToString().Equals("1") ? 1 : 0;
                            viewTable.detail.Add(new _erpViewColumn()
                            {
                                column_name = _column_name,
                                column_name_2 = _column_name_2,
                                column_field_name = _column_field_name,
                                column_field_sort = _column_field_sort,
                                column_width = _column_width,
                                column_type = _column_type,
                                column_align = 0,
                                column_format = _column_format,
                                column_resource = _column_resource,
                                column_field_search = _column_field_search,
                                column_no_search = _column_no_search
                            }
                            );
                        }


                    }
                }

            }
            return viewTable;
        }


        /// <summary>
        /// Any exception from deserializing is caught and null is returned, so callers must check
        /// for null.
        /// </summary>
        public _erpViewTemplate LoadTemplateStream(System.IO.StreamReader sr)
        {
            _erpViewTemplate xmlxx = null;

            try
            {
                System.Xml.Serialization.XmlSerializer objXmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(_erpViewTemplate));
                xmlxx = ((_erpViewTemplate)(objXmlSerializer.Deserialize(sr)));
            }
            catch
            {

            }

            return xmlxx;
        }

        /// <summary>
        /// Unlike LoadTemplateStream, exceptions from malformed text are not caught and reach the
        /// caller.
        /// </summary>
        public _erpViewTemplate LoadTemplateText(string data)
        {
            _erpViewTemplate xmlxx = null;
            System.Xml.Serialization.XmlSerializer objXmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(_erpViewTemplate));
            using (System.IO.TextReader reader = new System.IO.StringReader(data))
            {
                xmlxx = ((_erpViewTemplate)(objXmlSerializer.Deserialize(reader)));
            }
            return xmlxx;
        }

        public _erpViewTemplate LoadTemplate()
        {
            _erpViewTemplate xmlxx = null;
            // The reader returned by _getStream._getDataStream is disposed once deserializing
            // finishes.
            using (System.IO.StreamReader sr = _getStream._getDataStream(_myGlobal._dataViewTemplateXmlFileName))
            {
                xmlxx = LoadTemplateStream(sr);
            }
            return xmlxx;
        }
        public _erpViewTemplate LoadFromFile(string fileName)
        {
            _erpViewTemplate xmlxx = null;
            // The file is opened through StreamReader, so a missing file throws here rather than
            // inside LoadTemplateStream's catch.
            using (System.IO.StreamReader sr = new System.IO.StreamReader(fileName))
            {
                xmlxx = LoadTemplateStream(sr);
            }
            return xmlxx;
        }


        /// <summary>
        /// Lists every XML screen as a row of screen_code, name_1 and name_2; if the template fails
        /// to load the table keeps its three columns but has no rows.
        /// </summary>
        public System.Data.DataTable _viewTemplateTable()
        {
            System.Data.DataTable _viewTemplateTable = new System.Data.DataTable();

            _viewTemplateTable.Columns.Add("screen_code", typeof(string));
            _viewTemplateTable.Columns.Add("name_1", typeof(string));
            _viewTemplateTable.Columns.Add("name_2", typeof(string));
            _erpViewTemplate xmlview = LoadTemplate();
            if (xmlview != null)
            {
                foreach (_erpViewTable a in xmlview.screen)
                {
                    _viewTemplateTable.Rows.Add(new object[] { a.screen_code, a.name_1, a.name_2 });
                }
            }
            return _viewTemplateTable;
        }

    }
}

/*
 * Describes one document type for the transfer screen: a name and a group, a handler that builds
 * its IDataProcess from a filter string, and a list of field filters that are combined into one
 * SQL condition.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NorreRel.DataTransfer
{
    public class ProcessDocType
    {
        /// <summary>
        /// กระบวนการนำเข้าข้อมูล Transfer
        /// </summary>
        /// <param name="transferFilter">ตัวกรองข้อมูลการ transfer</param>
        /// <returns>class สำหรับ sender ดึงข้อมูล</returns>
        public delegate IDataProcess DataProcessGetEventargs(string transferFilter);
        public event DataProcessGetEventargs getDataProcess;

        public string DocTypeName { get; set; }
        public string DocTypeGroup { get; set; }

        /// <summary>
        /// Returns null when no handler is subscribed. With several subscribers, the result of the
        /// last one invoked is returned.
        /// </summary>
        public IDataProcess getDocProcess(string filter)
        {
            if (getDataProcess != null)
            {
                return getDataProcess(filter);
            }
            return null;
        }

        public delegate void FilterDocumentDelegate();
        /// <summary>
        /// เมื่อกดปุ่่ม ปรับแต่งเอกสาร จำเป็นต้องมีห้กำนดเอง
        /// </summary>
        public event FilterDocumentDelegate FilterDocumentHandler;

        public System.Collections.Generic.List<DataTransferFilter> DataFilters = new System.Collections.Generic.List<DataTransferFilter>();

        /// <summary>
        /// A null array is ignored. Filters are appended, so duplicates stay.
        /// </summary>
        public void SetDataFilter(DataTransferFilter[] filters)
        {
            if (filters != null)
            {
                this.DataFilters.AddRange(filters);
            }
        }

        /// <summary>
        /// Skips filters with an empty value or an empty built condition, and joins the rest in
        /// parentheses with AND, for example (a) AND (b). With nothing to add it returns an empty
        /// string, and no leading AND is added.
        /// </summary>
        public string GetDocumentFilterSpecial()
        {
            System.Text.StringBuilder _query = new System.Text.StringBuilder();
            foreach (DataTransferFilter _item in this.DataFilters)
            {
                if (_item.FilterValue != null && _item.FilterValue.Length > 0)
                {
                    string _queryCondition = MyLib._myGlobal.BuildQueryConditionFilter(_item.FilterFieldName, _item.FilterValue);
                    if (_queryCondition.Length > 0)
                    {
                        if (_query.Length > 0)
                        {
                            _query.Append(" AND ");
                        }
                        _query.Append("(" + _queryCondition + ")");
                    }
                }
            }
            return _query.ToString();
        }

    }
}
